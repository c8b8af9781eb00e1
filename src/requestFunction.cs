using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using LitJson;
using UnityEngine;

/// <summary>
/// Download queue of the game server's requests: one at a time on the PHPRequest object's MonoComponent,
/// each reply text (or "Error") handed to its callback on the main thread.
/// </summary>
public class requestFunction
{
	private static requestFunction _instance;
	public Transform transform;
	private Queue<HttpGetStringQueueInfo> queue = new Queue<HttpGetStringQueueInfo>();

	public static requestFunction GetInstance()
	{
		if (_instance == null)
		{
			_instance = new requestFunction();
		}
		return _instance;
	}

	public static string ServerUrl()
	{
		string url = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
		if (string.IsNullOrEmpty(url))
		{
			url = File.ReadAllText(Path.Combine(Application.streamingAssetsPath, "ServerUrl.txt")).Trim();
		}
		return url.TrimEnd('/') + "/";
	}

	/// <summary>
	/// form null sends a GET, else a POST of the form.
	/// </summary>
	public void HttpGetString(string path, WWWForm form, Action<string> action)
	{
		// GetSeverTime asks before StartMenu hands the transform in.
		if (transform == null)
		{
			transform = GameObject.Find("PHPRequest").transform;
		}
		HttpGetStringQueueInfo info = new HttpGetStringQueueInfo(WebRequest.Create(ServerUrl() + path), action);
		queue.Enqueue(info);
		transform.GetComponent<MonoComponent>().StartCoroutine(Download(info, form));
	}

	private IEnumerator Download(HttpGetStringQueueInfo info, WWWForm form)
	{
		while (queue.Peek().request != info.request)
		{
			yield return null;
		}
		string url = info.request.RequestUri.AbsoluteUri;
		WWW www = form == null ? new WWW(url) : new WWW(url, form);
		yield return www;
		queue.Dequeue();
		info.html = www.error == null ? www.text : "Error";
		info.action(info.html);
	}

	/// <summary>
	/// The callback gets the reply JSON, "" when there is no announcement, or "Error".
	/// </summary>
	public void GetAnnounce(Action<object> callback)
	{
		HttpGetString("php/announce", null, delegate(string result)
		{
			if (result != "Error")
			{
				JsonData jd = JsonMapper.ToObject(result);
				if ((int)jd["status"] != 0 || jd["data"].Count == 0)
				{
					result = string.Empty;
				}
			}
			callback(result);
		});
	}

	public void ExchangeCode(string code)
	{
		HttpGetString("php/exchange?code=" + Uri.EscapeDataString(code), null, delegate(string result)
		{
			if (result == "Error")
			{
				GameManager.NoticeNoInternet();
				return;
			}
			NoticePanel.GetInstance().Notice01(JsonMapper.ToObject(result)["data"].ToString());
		});
	}

	public void GetServerTime(Action<string> callback)
	{
		HttpGetString("php/time", null, callback);
	}
}
