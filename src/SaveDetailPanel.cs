/*
 * Shows one cloud save's summary and, after the user confirms, replaces the local save with it.
 * Refresh fetches the chosen archive and fills the labels only when the server answers OK. The
 * find-back button asks for confirmation; RestoreSaveConnect then fetches the same archive again,
 * and RestoreSave marks the restore on the server. If the server accepts, the data goes to
 * DataManager, and Reload clears a long list of panel and scene singletons before returning to the
 * main menu or reloading the main scene. The archive picked in Refresh is kept in a field and
 * reused by every later step, so Refresh must run before the button is used.
 */
using System;
using System.Collections.Generic;
using GSDKUnityLib.Account.WXLogin;
using LitJson;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SaveDetailPanel : PanelBase
{
	/// <summary>
	/// Created lazily by GetInstance with new; Init must still be called with the panel's transform
	/// before the panel is used.
	/// </summary>
	private static SaveDetailPanel Instance;

	/// <summary>
	/// Archive chosen by the last Refresh; the load and mark requests use it, and so do its device,
	/// account and ID.
	/// </summary>
	private GameArchiving gamearchiving;

	public static SaveDetailPanel GetInstance()
	{
		if (Instance == null)
		{
			Instance = new SaveDetailPanel();
		}
		return Instance;
	}

	public void Init(Transform t)
	{
		transform = t;
		ControlUITV tvControl = transform.GetComponent<ControlUITV>();
		Transform closeBtn = t.FindChild("closebtn");
		closeBtn.GetComponent<UIButton>().onClick.Add(new EventDelegate(() =>
		{
			Show(false);
		}));

		List<TVBtn> tvbtnlist = new List<TVBtn>();
		tvbtnlist.Add(t.FindChild("findBackBtn").GetComponent<TVBtn>());
		// The find-back button is the only TV-navigable button this panel registers.
		tvControl.refreshButtonsTable(tvbtnlist.ToArray(), tvbtnlist.Count, 1, tvbtnlist.Count, 0, 0);
		t.FindChild("findBackBtn").GetComponent<UIButton>().onClick.Add(new EventDelegate(OnClick));
	}

	public void Refresh(GameArchiving ga)
	{
		gamearchiving = ga;
		// The panel opens only on an OK status; any other status leaves it hidden with no notice,
		// and only the literal "Error" reply is treated as a network failure.
		ServerSaveData.GetInstance().LoadSaveData(gamearchiving, delegate(string result)
		{
			if (!result.Equals("Error"))
			{
				JsonData jsonData = LitJson.JsonMapper.ToObject(result);
				if ((int)jsonData["status"] == (int)GameDataCloudRequestStatus.OK)
				{
					Show(true);
					// The save body sits at data.data as JSON text, so it is parsed a second time
					// before DataManager turns it into a CatSaveData.
					JsonData payload = jsonData["data"]["data"];
					JsonData data = LitJson.JsonMapper.ToObject(payload.ToString());
					CatSaveData saveFromNet = DataManager.GetInstance().GetSaveFromNet(data);
					transform.FindChild("silverfish").GetComponent<UILabel>().text = string.Empty + saveFromNet.account.silverfish;
					transform.FindChild("goldfish/Label").GetComponent<UILabel>().text = string.Empty + saveFromNet.account.goldfish;
					transform.FindChild("headicon").GetComponent<UISprite>().spriteName = saveFromNet.account.headicon;
					transform.FindChild("vip/Label").GetComponent<UILabel>().text = string.Empty + saveFromNet.account.vip;
					transform.FindChild("nicknameLabel").GetComponent<UILabel>().text = saveFromNet.account.housename;
				}
			}
			else
			{
				GameManager.NoticeNoInternet();
			}
		});
	}

	/// <summary>
	/// Fetches the archive again instead of reusing what Refresh loaded, so the restore works from
	/// the server's current copy.
	/// </summary>
	private void RestoreSaveConnect()
	{
		ServerSaveData.GetInstance().LoadSaveData(gamearchiving, delegate(string result)
		{
			if (!result.Equals("Error"))
			{
				RestoreSave(result);
			}
			else
			{
				GameManager.NoticeNoInternet();
			}
		});
	}

	private void RestoreSave(string result)
	{
		// A status other than OK here ends the restore with no notice.
		JsonData json_result = LitJson.JsonMapper.ToObject(result);
		if ((int) json_result["status"] == (int)GameDataCloudRequestStatus.OK)
		{
			JsonData payload = json_result["data"]["data"];
			JsonData data = LitJson.JsonMapper.ToObject(payload.ToString());
			// The restore is marked on the server before the save is replaced. A rejected mark still
			// restores if the archive was saved from this device. Any other rejection, or a network
			// error, keeps the local save and tells why.
			ServerSaveData.GetInstance().Mark(gamearchiving, delegate(string markresult)
			{
				if (!markresult.Equals("Error"))
				{
					json_result = LitJson.JsonMapper.ToObject(markresult);
					if ((int) json_result["status"] == (int)GameDataCloudRequestStatus.OK || gamearchiving.Device == GameManager.deviceID)
					{
						// Save data, save account and save ID are all taken from the chosen
						// archive before Reload, so the reloaded game is bound to that cloud
						// archive.
						DataManager.GetInstance().RestoreSave(data);
						DataManager.GetInstance().SetSaveAccount(gamearchiving.Account);
						DataManager.GetInstance().SetSaveID((int) gamearchiving.ID);
						Reload();
					}
					else
					{
						NoticePanel.GetInstance().Notice01(ServerSaveData.GetInstance().GetNoticeByStatus((int) json_result["status"]));
					}
				}
				else
				{
					Debug.LogError("网络故障！增加回档次数失败！");
					GameManager.NoticeNoInternet();
				}
			});
		}
	}

	/// <summary>
	/// Clears each listed panel and scene singleton so none keeps state from the replaced save; if
	/// the start menu is alive the game returns to its main view and closes the save list,
	/// otherwise the main scene is loaded fresh.
	/// </summary>
	private void Reload()
	{
		Show(false);
		OutSide.GetInstance().Clear();
		House.GetInstance().Clear();
		HouseOperationPanel.GetInstance().Clear();
		ActivityPanel.GetInstance().Clear();
		CatListPanel.GetInstance().Clear();
		CatInfoPanel.GetInstance().Clear();
		CatTeamPanel.GetInstance().Clear();
		ToyPanel.GetInstance().Clear();
		TopPanel.GetInstance().Clear();
		SendPanel.GetInstance().Clear();
		PutCatPanel.GetInstance().Clear();
		JiangliPanel.GetInstance().Clear();
		FirstGiftPanel.GetInstance().Clear();
		NoticePanel.GetInstance().Clear();
		BuyFurniturePanel.GetInstance().Clear();
		DecorationPanel.GetInstance().Clear();
		Garden.GetInstance().Clear();
		ChangeScenePanel.GetInstance().Clear();
		GardenOperationPanel.GetInstance().Clear();
		WorkerPanel.GetInstance().Clear();
		PutTreePanel.GetInstance().Clear();
		TreePanel.GetInstance().Clear();
		PiecePanel.GetInstance().Clear();
		MatchPanel.GetInstance().Clear();
		VIPRewardPanel.GetInstance().Clear();
		DailyRewardPanel.GetInstance().Clear();
		NoticeRewardPanel.GetInstance().Clear();
		if (StartMenu.GetInstance() != null && StartMenu.GetInstance().transform != null)
		{
			StartMenu.GetInstance().gotomain();
			SaveListPanel.GetInstance().Show(false);
		}
		else
		{
			SceneManager.LoadScene("main");
		}
	}

	public void OnClick()
	{
		NoticePanel.GetInstance().Notice04(RestoreSaveConnect, null, "是否要恢复成这个存档,恢复后现有存档将被替换！");
	}

	/// <summary>
	/// Passes TV focus to this panel when it opens; when it closes under the start menu, focus goes
	/// back to the save list, which is where this panel is opened from.
	/// </summary>
	public override void Show(bool b)
	{
		base.Show(b);
		if (b)
		{
			if (StartMenu.GetInstance())
			{
				StartMenu.GetInstance().ChangeTVControl(transform.gameObject);
			}
			else
			{
				UIControl.GetInstance().AddPanelUITV(transform.gameObject, transform.GetComponent<ControlUITV>());
			}
		}
		else if (StartMenu.GetInstance())
		{
			StartMenu.GetInstance().ChangeTVControl(SaveListPanel.GetInstance().transform.gameObject);
		}
		else
		{
			UIControl.GetInstance().ClosePanelUITV(transform.gameObject);
		}
	}
}
