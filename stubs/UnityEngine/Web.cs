// Stands in for the Unity engine's API: WWW and WWWForm (a real HTTP request on a background task).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public sealed class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
	}

	public class WWW : CustomYieldInstruction, IDisposable
	{
		static readonly HttpClient client = new HttpClient();
		volatile bool done;
		string _text = "", _error;

		public WWW(string url) : this(url, null) { }
		public WWW(string url, WWWForm form)
		{
			this.url = url;
			Task.Run(async () =>
			{
				try
				{
					Uri u;
					if (Uri.TryCreate(url, UriKind.Absolute, out u) && u.IsFile) _text = File.ReadAllText(u.LocalPath);
					else
					{
						HttpResponseMessage r = form == null ? await client.GetAsync(url) : await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
						string body = await r.Content.ReadAsStringAsync();
						if (r.IsSuccessStatusCode) _text = body;
						else _error = (int)r.StatusCode + " " + r.ReasonPhrase;
					}
				}
				catch (Exception e) { _text = ""; _error = e.Message; }
				done = true;
			});
		}

		public string url { get; }
		public bool isDone { get { return done; } }
		/// <summary>
		/// Progress jumps from 0 to 1 here. Unity's WWW reports partial progress while downloading.
		/// </summary>
		public float progress { get { return done ? 1f : 0f; } }
		public string text { get { return done ? _text : ""; } }
		public string error { get { return done ? _error : null; } }
		public override bool keepWaiting { get { return !done; } }
		public void Dispose() { }
	}
}
