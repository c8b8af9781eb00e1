using LitJson;
using UnityEngine;

public class RequestForPHP
{
	private static RequestForPHP _instance;

	public static RequestForPHP GetInstance()
	{
		if (_instance == null)
		{
			_instance = new RequestForPHP();
		}
		return _instance;
	}

	/// <summary>
	/// The PHPRequest object runs the request queue, so it outlives the start scene.
	/// </summary>
	public void Init(Transform t)
	{
		Object.DontDestroyOnLoad(t.gameObject);
	}

	/// <summary>
	/// Debug command: shows the server's data for a user id.
	/// </summary>
	public void GetDataForPHP(int userid)
	{
		requestFunction.GetInstance().HttpGetString("php/userdata?id=" + userid, null, delegate(string result)
		{
			Debug.Log("getphpdata:" + result);
			if (result == "Error")
			{
				GameManager.NoticeNoInternet();
				return;
			}
			JsonData jd = JsonMapper.ToObject(result);
			if ((int)jd["status"] == 0)
			{
				NoticePanel.GetInstance().Notice01("账号：" + jd["data"]["account"] + "\n角色名：" + jd["data"]["name"] + "\n最后更新时间：" + jd["data"]["lastwritetime"]);
			}
			else
			{
				NoticePanel.GetInstance().Notice01(ServerSaveData.GetInstance().GetNoticeByStatus((int)jd["status"]));
			}
		});
	}
}
