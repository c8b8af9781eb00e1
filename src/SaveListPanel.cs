/*
 * Lists the cloud saves of an account and keeps the focused row scrolled into view. Refresh opens
 * the panel and checks the account's configuration. On status 0, RefreshList downloads the archive
 * list, builds one SaveListIcon row per entry from a hidden template, sorts the rows and registers
 * their buttons for TV navigation. chooseItem sets a scroll target that Update eases toward every
 * frame. Closing the panel destroys all rows, so they are rebuilt from the server on the next
 * Refresh.
 */
using System.Collections.Generic;
using GSDKUnityLib.Account.WXLogin;
using LitJson;
using UnityEngine;

public class SaveListPanel : PanelBase
{
	private ControlUITV control;

	private UIScrollView listui;

	private List<SaveListIcon> savelisticonlist = new List<SaveListIcon>();

	/// <summary>
	/// Index of the focused row; it starts at 0, so choosing row 0 first does not move the scroll
	/// target.
	/// </summary>
	private int current;

	private float targetscrollvalue;

	private static SaveListPanel _instance;

	public static SaveListPanel GetInstance()
	{
		if (_instance == null)
		{
			_instance = new SaveListPanel();
		}
		return _instance;
	}

	public void Init(Transform t)
	{
		transform = t;
		control = t.GetComponent<ControlUITV>();

		Transform closeBtn = t.FindChild("closebtn");
		closeBtn.GetComponent<UIButton>().onClick.Add(new EventDelegate(() => { Show(false); }));

		listui = t.FindChild("DragPanel-4").GetComponent<UIScrollView>();

		// Update runs through a per-frame callback on a MonoComponent added to the panel's object.
		t.gameObject.AddComponent<MonoComponent>().OnUpdate = delegate(float d)
		{
			Update(d);
		};
	}

	private void Update(float d)
	{
		// Moves a fraction of the remaining gap each frame, so scrolling slows as it nears the
		// target: with d about 0.0167 and a gap of 0.5, the step is about 0.033.
		float step = (targetscrollvalue - listui.verticalScrollBar.value) * d * 4;
		listui.verticalScrollBar.value += step;
	}

	public void chooseItem(int pos, bool anim)
	{
		if (current != pos)
		{
			current = pos;
			int row = pos;
			// The first three rows keep the list at the top; later rows map linearly onto the
			// scroll bar, e.g. row 5 of 11 gives 5 / 10 = 0.5.
			if (pos <= 2)
			{
				row = 0;
			}
			targetscrollvalue = row / (savelisticonlist.Count - 1f);
		}
	}

	public void Refresh(string saveaccount)
	{
		Show(true);
		transform.FindChild("accountname").GetComponent<UILabel>().text = "账户名:" + saveaccount;
		transform.FindChild("note").GetComponent<UILabel>().text = "...";
		// Any status other than 0, or a network error, closes the panel; only the network error
		// also shows a notice.
		ServerSaveData.GetInstance().GetConfiguration(saveaccount, delegate(string result)
		{
			if (!result.Equals("Error"))
			{
				JsonData jsonData = LitJson.JsonMapper.ToObject(result);
				if ((int)jsonData["status"] == 0)
				{
					RefreshList(saveaccount);
				}
				else
				{
					Show(false);
				}
			}
			else
			{
				Show(false);
				GameManager.NoticeNoInternet();
			}
		});
	}

	public void RefreshList(string saveaccount)
	{
		List<TVBtn> btns = new List<TVBtn>();
		ServerSaveData.GetInstance().LoadList(saveaccount, delegate(string result)
		{
			if (!result.Equals("Error"))
			{
				JsonData jsonData = LitJson.JsonMapper.ToObject(result);
				if ((int)jsonData["status"] == 0)
				{
					List<SaveListIcon> lists = new List<SaveListIcon>();
					if (jsonData["data"].Count == 0)
					{
						Debug.Log("帐号" + saveaccount + "没有存档");
						transform.FindChild("note2").gameObject.SetActive(true);
					}
					else
					{
						transform.FindChild("note2").gameObject.SetActive(false);
						for (int i = 0; i < jsonData["data"].Count; i++)
						{
							SaveListIcon saveListIcon = new SaveListIcon();
							lists.Add(saveListIcon);
							GameArchiving gameArchiving = new GameArchiving();
							gameArchiving.ToGameArchiving(jsonData["data"][i]);
							saveListIcon.gamearchiving = gameArchiving;
							// A save counts as same-device when its device field equals this
							// device's ID; this flag drives the sorting and decides which access
							// threshold the row shows.
							if (jsonData["data"][i]["device"].ToString() == GameManager.deviceID)
							{
								saveListIcon.isSameDevice = true;
							}
						}
						// Rows are sorted before they are built, so the index passed to Refresh
						// and later used by chooseItem follows the displayed order.
						lists.Sort(new SaveListIconComparor());
						GameObject template = transform.FindChild("save").gameObject;
						for (int j = 0; j < lists.Count; j++)
						{
							GameObject row = (GameObject)Object.Instantiate(template);
							row.SetActive(true);
							row.transform.parent = listui.transform.FindChild("list");
							row.transform.localPosition = Vector3.zero;
							row.transform.localScale = Vector3.one;
							lists[j].Init(row.transform);
							lists[j].Refresh(j);
							btns.Add(lists[j].tvbtn);
						}
					}
					// Enabling the grid lays out the new rows, which were all placed at the
					// origin.
					listui.transform.FindChild("list").GetComponent<UIGrid>().enabled = true;
					savelisticonlist = lists;
					transform.FindChild("note").GetComponent<UILabel>().text = "云存档数量:" + lists.Count;
				}
				else
				{
					Show(false);
				}
				// With no rows, the controller's button table is not refreshed.
				if (btns.Count > 0)
				{
					control.refreshButtonsTable(btns.ToArray(), btns.Count, 1, btns.Count, 0, 0);
					control.showChooseBtn(true);
				}
			}
			else
			{
				Show(false);
				GameManager.NoticeNoInternet();
			}
		});
	}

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
		else
		{
			if (StartMenu.GetInstance())
			{
				// On close under the start menu, TV focus returns to the start menu itself.
				StartMenu.GetInstance().ChangeTVControl(StartMenu.GetInstance().transform.gameObject);
			}
			else
			{
				UIControl.GetInstance().ClosePanelUITV(transform.gameObject);
			}
			
			

			for (int i = 0; i < savelisticonlist.Count; i++)
			{
				Object.Destroy(savelisticonlist[i].transform.gameObject);
			}
			savelisticonlist.Clear();
		}
	}
}
