/*
 * Builds WWWForm requests for the cloud-save actions and sends them through requestFunction to
 * "cloud?action=" plus the action name. Every reply reaches the caller's callback unchanged.
 * OkData pulls out the payload only when the status is OK. GetConfiguration and UpdateSaveData
 * first copy that payload into conf or gamearchiving, so these fields hold the last successful
 * reply. SaveForm sends the whole local save as JSON, together with the bound account, archive id
 * and this device.
 */
using System;
using LitJson;
using UnityEngine;

/// <summary>
/// Cloud-save requests. Every callback gets the raw reply JSON or "Error".
/// </summary>
public class ServerSaveData
{
	private static ServerSaveData _instance;
	public ServerSaveConf conf = new ServerSaveConf();
	public GameArchiving gamearchiving = new GameArchiving();

	public static ServerSaveData GetInstance()
	{
		if (_instance == null)
		{
			_instance = new ServerSaveData();
		}
		return _instance;
	}

	private void Cloud(string action, WWWForm form, Action<string> callback)
	{
		// The form data goes with the request, and the raw text comes back to the callback.
		requestFunction.GetInstance().HttpGetString("cloud?action=" + action, form, callback);
	}

	private WWWForm AccountForm(string account)
	{
		WWWForm form = new WWWForm();
		form.AddField("account", account);
		return form;
	}

	/// <summary>
	/// The bound archive's id and account, this device, and the current save.
	/// </summary>
	private WWWForm SaveForm()
	{
		AccountSave account = DataManager.GetInstance().catsavedata.account;
		WWWForm form = AccountForm(account.saveaccount);
		form.AddField("id", account.saveid);
		form.AddField("device", GameManager.deviceID);
		form.AddField("name", account.housename);
		// The whole catsavedata is serialised, so every saved field is uploaded.
		form.AddField("data", JsonMapper.ToJson(DataManager.GetInstance().catsavedata));
		return form;
	}

	private static JsonData OkData(string result)
	{
		// The transport's "Error" text is never parsed.
		if (result == "Error")
		{
			return null;
		}
		JsonData reply = JsonMapper.ToObject(result);
		// A reply with any status other than OK gives null, so callers skip the state update but
		// still forward the raw text.
		return (int)reply["status"] == (int)GameDataCloudRequestStatus.OK ? reply["data"] : null;
	}

	public void GetConfiguration(string account, Action<string> callback)
	{
		Cloud("conf", AccountForm(account), delegate(string result)
		{
			JsonData data = OkData(result);
			if (data != null)
			{
				// Both restore limits are stored only from a successful reply; a failure leaves
				// the old values.
				conf.SameDeviceAccessTimesThreshold = (int)data["samedeviceaccesstimesthreshold"];
				conf.DifferentDeviceAccessTimesThreshold = (int)data["differentdeviceaccesstimesthreshold"];
			}
			callback(result);
		});
	}

	public void LoadList(string account, Action<string> callback)
	{
		Cloud("list", AccountForm(account), callback);
	}

	public void LoadSaveData(GameArchiving ga, Action<string> callback)
	{
		WWWForm form = AccountForm(ga.Account);
		// The archive id is sent as text.
		form.AddField("id", ga.ID.ToString());
		Cloud("load", form, callback);
	}

	/// <summary>
	/// Counts a restore of the archive from this device.
	/// </summary>
	public void Mark(GameArchiving ga, Action<string> callback)
	{
		WWWForm form = AccountForm(ga.Account);
		form.AddField("id", ga.ID.ToString());
		form.AddField("device", GameManager.deviceID);
		Cloud("mark", form, callback);
	}

	public void UpdateSaveData(Action<string> callback)
	{
		Cloud("update", SaveForm(), delegate(string result)
		{
			// The loading panel is hidden before parsing, so it goes away on failure too.
			HttpLoadingPanel.GetInstance().Show(false);
			JsonData data = OkData(result);
			if (data != null)
			{
				// A successful update refreshes gamearchiving from the reply payload. AddSaveData
				// does not.
				gamearchiving.ToGameArchiving(data);
			}
			callback(result);
		});
	}

	public void AddSaveData(Action<string> callback)
	{
		Cloud("add", SaveForm(), callback);
	}

	public string GetNoticeByStatus(int status)
	{
		switch ((GameDataCloudRequestStatus)status)
		{
			case GameDataCloudRequestStatus.OK: return "成功";
			case GameDataCloudRequestStatus.InternalError: return "服务器错误，请稍后再试";
			case GameDataCloudRequestStatus.InvalidAction: return "无效的请求";
			case GameDataCloudRequestStatus.InvalidToken: return "登录信息无效，请重新登录";
			case GameDataCloudRequestStatus.TokenExpired: return "登录已过期，请重新登录";
			case GameDataCloudRequestStatus.NotFoundParam: return "请求缺少参数";
			case GameDataCloudRequestStatus.EmptyParam: return "请求参数不能为空";
			case GameDataCloudRequestStatus.NotFoundResource: return "找不到存档";
			case GameDataCloudRequestStatus.NotAvailable: return "服务暂不可用";
			case GameDataCloudRequestStatus.DeviceError: return "此存档已在其他设备绑定";
			case GameDataCloudRequestStatus.AccessTimesLimit: return "今日找回次数已用完";
		}
		// Any status not listed gets the generic text with its number appended, e.g. status 99
		// gives "未知错误：99".
		return "未知错误：" + status;
	}
}
