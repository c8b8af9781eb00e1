/*
 * Binds the game's save to a cloud account and uploads it, showing one of four states: unbound,
 * bound, bound with a network error, or bound on another device. Show(true) runs Refresh, which
 * picks the state from DataManager's save account and save ID, then either uploads at once or
 * shows the server archive's last write time. Login and CreateAccount bind a new account and then
 * upload, UpdateBtn uploads on demand, and GetListBtn opens SaveListPanel for the logged-in
 * account. Each state change also hands the TV controller a matching button list.
 */
using System.Collections.Generic;
using GSDKUnityLib;
using GSDKUnityLib.Account.WXLogin;
using LitJson;
using UnityEngine;

public class SaveSettingPanel : PanelBase
{
	private static SaveSettingPanel _instance;
	private ControlUITV control;
	/// <summary>
	/// Starts at -10 so the first update click passes the 10-second throttle even right after
	/// startup.
	/// </summary>
	private int lastClickUpdateTime = -10;
	/// <summary>
	/// Last write-time text that was shown, reused when a later upload fails.
	/// </summary>
	private string lastWriteTime;
	private bool broken;

    /// <summary>
    /// Button sets for TV navigation: btns0 for the unbound state, btns1 for the bound and
    /// network-error states, btns2 for the other-device state.
    /// </summary>
    private List<TVBtn> btns0 = new List<TVBtn>();
    private List<TVBtn> btns1 = new List<TVBtn>();
    private List<TVBtn> btns2 = new List<TVBtn>();

    public static SaveSettingPanel GetInstance()
	{
		if (_instance == null)
		{
			_instance = new SaveSettingPanel();
		}
		return _instance;
	}

	public void Init(Transform t)
	{
		transform = t;
		control = t.GetComponent<ControlUITV>();
		t.FindChild("closebtn").GetComponent<UIButton>().onClick.Add(new EventDelegate(() => { Show(false); }));

        // The lists are cleared first so a second Init does not append duplicate buttons.
        btns0.Clear();
        btns1.Clear();
        btns2.Clear();
        btns0.Add(t.FindChild("SetAccountBtn").GetComponent<TVBtn>());
		btns0.Add(t.FindChild("desBtn").GetComponent<TVBtn>());
		btns1.Add(t.FindChild("updateBtn").GetComponent<TVBtn>());
		btns1.Add(t.FindChild("desBtn").GetComponent<TVBtn>());
		btns2.Add(t.FindChild("findBackBtn").GetComponent<TVBtn>());
		t.FindChild("SetAccountBtn").GetComponent<UIButton>().onClick.Add(new EventDelegate(Login));
		t.FindChild("updateBtn").GetComponent<UIButton>().onClick.Add(new EventDelegate(UpdateBtn));
		t.FindChild("findBackBtn").GetComponent<UIButton>().onClick.Add(new EventDelegate(GetListBtn));
		t.FindChild("desBtn").GetComponent<UIButton>().onClick.Add(new EventDelegate(DesBtn));
	}

	private void Update()
	{
	}

	/// <summary>
	/// Hides every managed widget, then shows the set for index 0 unbound, 1 bound, 2 bound with a
	/// network error, or 3 bound on another device; any other index leaves everything hidden.
	/// </summary>
	private void SetControllerState(string controller, int index)
	{
		Transform setAccountBtn = transform.FindChild("SetAccountBtn");
		Transform desBtn = transform.FindChild("desBtn");
		Transform note1 = transform.FindChild("note1");
		Transform accountname = transform.FindChild("accountname");
		Transform savetime = transform.FindChild("savetime");
		Transform updateBtn = transform.FindChild("updateBtn");
		Transform findBackBtn = transform.FindChild("findBackBtn");
		Transform error = transform.FindChild("error");
		setAccountBtn.gameObject.SetActive(false);
		desBtn.gameObject.SetActive(false);
		note1.gameObject.SetActive(false);
		accountname.gameObject.SetActive(false);
		savetime.gameObject.SetActive(false);
		updateBtn.gameObject.SetActive(false);
		findBackBtn.gameObject.SetActive(false);
		error.gameObject.SetActive(false);
		switch (index)
		{
			case 0:
				setAccountBtn.gameObject.SetActive(true);
				desBtn.gameObject.SetActive(true);
				note1.gameObject.SetActive(true);
				break;
			case 1:
				accountname.gameObject.SetActive(true);
				savetime.gameObject.SetActive(true);
				desBtn.gameObject.SetActive(true);
				updateBtn.gameObject.SetActive(true);
				break;
			case 2:
				accountname.gameObject.SetActive(true);
				savetime.gameObject.SetActive(true);
				desBtn.gameObject.SetActive(true);
				updateBtn.gameObject.SetActive(true);
				error.gameObject.SetActive(true);
				error.FindChild("note2").GetComponent<UILabel>().text = "网络异常\n请查看网络连接状态";
				break;
			case 3:
				accountname.gameObject.SetActive(true);
				savetime.gameObject.SetActive(true);
				findBackBtn.gameObject.SetActive(true);
				error.gameObject.SetActive(true);
				error.FindChild("note2").GetComponent<UILabel>().text = "此存档已在其他设备绑定\n无法继续使用存档功能";
				break;
		}
	}

	private void Refresh()
	{
		// The save counts as unbound when the account is "0" or the save ID is 0.
		if (DataManager.GetInstance().catsavedata.account.saveaccount == "0" ||
			DataManager.GetInstance().catsavedata.account.saveid == 0)
		{
			SetControllerState("c1", 0);
            control.refreshButtonsTable(btns0.ToArray(), btns0.Count, btns0.Count, 0, 0, 0);
		}
		else
		{
			SetControllerState("c1", 1);
            control.refreshButtonsTable(btns1.ToArray(), btns1.Count, btns1.Count, 0, 0, 0);
			transform.FindChild("accountname").GetComponent<UILabel>().text = "账号ID：" +
																			  DataManager.GetInstance().catsavedata.account.saveaccount;
			// Placeholder until the write time is known.
			transform.FindChild("savetime").GetComponent<UILabel>().text = "???";
			// With no server archive ID, an upload runs first and its OK reply calls Refresh
			// again; otherwise the cached archive's write time is shown.
			if (ServerSaveData.GetInstance().gamearchiving.ID == 0L)
			{
				UpdateSave(false);
			}
			else
			{
				RefreshLastWriteTime(true);
			}
		}
	}

	private void DesBtn()
	{
		SettingDesPanel.GetInstance().Show(true);
	}

	private void UpdateBtn()
	{
		// Allows one upload per 10 seconds; the stored time is truncated to whole seconds, so
		// after a click at 12.7 s the next click passes at 22.0 s.
		if (Time.realtimeSinceStartup - lastClickUpdateTime >= 10f)
		{
			lastClickUpdateTime = (int) Time.realtimeSinceStartup;
			UpdateSave(true);
		}
		else
		{
			NoticePanel.GetInstance().Notice01("点太快拉，请稍后再试");
		}
	}

	public void GetListBtn()
	{
		// In the Windows editor a fixed test account is used instead of the WX login.
		if (Application.platform == RuntimePlatform.WindowsEditor)
		{
			SaveListPanel.GetInstance().Refresh("test_player");
			return;
		}
		GSDK.Instance.ChangeWXLoginUUID();
		GSDK.Instance.StartWXLoginWithGUI(delegate(WXLoginResultInfo result)
		{
			switch (result.Status)
			{
				case EWXLoginResultStatus.EWXLoginResult_Success:
					// Cloud accounts are named "wx_" plus the login's account ID, the same form
					// CreateAccount binds.
					SaveListPanel.GetInstance().Refresh("wx_" + result.wxAccountInfo.AccountID);
					break;
				// A cancelled login does nothing.
				case EWXLoginResultStatus.EWXLoginResult_Canceled:
					break;
				default:
					GameManager.NoticeNoInternet("微信登录错误。result.Status:" + result.Status + "  =  " + (int) result.Status);
					break;
			}
		});
	}

	/// <summary>
	/// On success the time is read from the server archive and cached; on failure the cached text
	/// is shown if an earlier success set it, otherwise the label is hidden.
	/// </summary>
	private void RefreshLastWriteTime(bool success)
	{
		if (success)
		{
			transform.FindChild("savetime").GetComponent<UILabel>().enabled = true;
			System.DateTime lastWriteTime = ServerSaveData.GetInstance().gamearchiving.LastWriteTime;
			this.lastWriteTime = lastWriteTime.ToShortDateString() + " " + lastWriteTime.ToShortTimeString();
			transform.FindChild("savetime").GetComponent<UILabel>().text = "最后保存时间：" + this.lastWriteTime;
		}
		else if (lastWriteTime != null)
		{
			transform.FindChild("savetime").GetComponent<UILabel>().enabled = true;
			transform.FindChild("savetime").GetComponent<UILabel>().text = "最后保存时间：" + lastWriteTime;
		}
		else
		{
			transform.FindChild("savetime").GetComponent<UILabel>().enabled = false;
		}
	}

	private void UpdateSave(bool shownotice)
	{
		HttpLoadingPanel.GetInstance().Show(true);
		ServerSaveData.GetInstance().UpdateSaveData(delegate(string result)
		{
			// Only the literal "Error" reply counts as a network failure; it switches to state 2
			// but keeps the bound buttons so the user can retry.
			if (result.Equals("Error"))
			{
				NoInternetRefresh();
				GameManager.NoticeNoInternet();
			}
			else
			{
				JsonData jsonData = LitJson.JsonMapper.ToObject(result);
				if ((int) jsonData["status"] == (int)GameDataCloudRequestStatus.OK)
				{
					Refresh();
					if (shownotice)
					{
						NoticePanel.GetInstance().Notice01("存档成功");
					}
				}
				else
				{
					int status = (int) jsonData["status"];
					// A device error means the archive is bound elsewhere, so state 3 leaves only
					// the find-back button.
					if (status == (int)GameDataCloudRequestStatus.DeviceError)
					{
						RefreshLastWriteTime(false);
						SetControllerState("c1", 3);
						control.refreshButtonsTable(btns2.ToArray(), btns2.Count, 1, 0, 0, 0);
					}
					// Other failing statuses change no widgets and show a notice only when the
					// upload came from the update button.
					if (shownotice)
					{
						NoticePanel.GetInstance().Notice01(ServerSaveData.GetInstance().GetNoticeByStatus((int) jsonData["status"]));
					}
				}
			}
		});
	}

	private void NoInternetRefresh()
	{
		Debug.Log("NoInternetRefresh");
		RefreshLastWriteTime(false);
		SetControllerState("c1", 2);
		control.refreshButtonsTable(btns1.ToArray(), btns1.Count, btns1.Count, 0, 0, 0);
	}

	private void Login()
	{
		// Fallback name used only in the Windows editor; a successful login replaces it.
		string accountname = "test_player";
		if (Application.platform == RuntimePlatform.WindowsEditor)
		{
			CreateAccount(accountname);
			return;
		}
		GSDK.Instance.ChangeWXLoginUUID();
		GSDK.Instance.StartWXLoginWithGUI(delegate(WXLoginResultInfo result)
		{
			switch (result.Status)
			{
				case EWXLoginResultStatus.EWXLoginResult_Success:
					accountname = "wx_" + result.wxAccountInfo.AccountID;
					CreateAccount(accountname);
					break;
				case EWXLoginResultStatus.EWXLoginResult_Canceled:
					break;
				default:
					NoticePanel.GetInstance().Notice01("登录发生错误" + (int) result.Status);
					break;
			}
		});
	}

	private void CreateAccount(string accountname)
	{
		DataManager.GetInstance().SetSaveAccount(accountname);
		// On OK, the returned archive fills ServerSaveData.gamearchiving and its ID becomes the
		// save ID, then a silent upload follows.
		ServerSaveData.GetInstance().AddSaveData(delegate(string result)
		{
			if (!result.Equals("Error"))
			{
				JsonData jsonData = LitJson.JsonMapper.ToObject(result);
				if ((int)jsonData["status"] == (int)GameDataCloudRequestStatus.OK)
				{
					Debug.Log("新建存档结果" + jsonData["data"].ToJson());
					ServerSaveData.GetInstance().gamearchiving.ToGameArchiving(jsonData["data"]);
					DataManager.GetInstance().SetSaveID((int)ServerSaveData.GetInstance().gamearchiving.ID);
					NoticePanel.GetInstance().Notice01("绑定成功！");
					UpdateSave(false);
				}
				else
				{
					NoticePanel.GetInstance().Notice01("绑定失败\n" + ServerSaveData.GetInstance().GetNoticeByStatus((int)jsonData["status"]));
				}
			}
			else
			{
				GameManager.NoticeNoInternet();
			}
		});
	}

	public override void Show(bool b)
	{
		base.Show(b);
		if (b)
		{
			// Refresh runs before TV control is registered, so the controller already holds the
			// button set for the current state.
			Refresh();
			UIControl.GetInstance().AddPanelUITV(transform.gameObject, transform.GetComponent<ControlUITV>());
		}
		else
		{
			UIControl.GetInstance().ClosePanelUITV(transform.gameObject);
		}
	}
}
