/*
 * Reward popup that is built on first refresh under UIControl's Common, so it needs the game
 * scene's UIControl. Each refresh replaces the item row with one item per reward, sets or hides
 * the title, shows the panel and pushes it on the focus stack. CloseBtn hides it and pops it.
 */
using System.Collections.Generic;
using UnityEngine;

public class NoticeRewardPanel : PanelBase
{
	private static NoticeRewardPanel _instance;
	private List<itemRewardPanel> items = new List<itemRewardPanel>();

	public static NoticeRewardPanel GetInstance()
	{
		if (_instance == null) {
			_instance = new NoticeRewardPanel();
		}
		return _instance;
	}

	public void Clear()
	{
		_instance = new NoticeRewardPanel();
	}

	void Init()
	{
		Transform trans = UIControl.GetInstance().transform.FindChild("Common");
		// A clone left from an earlier instance, e.g. after Clear, is destroyed, so only one popup
		// exists.
		if (trans.FindChild("NoticeRewardPanel(Clone)")) {
			Object.Destroy(trans.FindChild("NoticeRewardPanel(Clone)").gameObject);
		}
		GameObject panel = Object.Instantiate(Resources.Load("Prefabs/UI/NoticeRewardPanel/NoticeRewardPanel"), trans) as GameObject;
		panel.transform.localPosition = new Vector3(0, 0, -1500);
		panel.transform.localScale = new Vector3(1, 1, 1);
		transform = panel.transform;
		transform.FindChild("CloseBtn").GetComponent<UIEventListener>().onClick += OnClick;
		transform.GetComponent<ControlUITV>().refreshButtonsTable(1, "CloseBtn");
	}

	public void refresh(List<rewardInfo> rewards, string title = null)
	{
		if (transform == null) {
			Init();
		}
		// The items of the last refresh are destroyed before the new row is built.
		foreach (itemRewardPanel item in items) {
			Object.Destroy(item.transform.gameObject);
		}
		items.Clear();
		Transform grid = transform.FindChild("grid");
		for (int i = 0; i < rewards.Count; i++) {
			itemRewardPanel item = UIControl.GetInstance().InitRewardItem(grid, grid.position, rewards[i], 0);
			// Items are spaced 160 apart around the centre: three rewards sit at -160, 0 and 160,
			// and two at -80 and 80.
			item.transform.localPosition = new Vector3((i - (rewards.Count - 1) / 2f) * 160, 0, 0);
			items.Add(item);
		}
		UILabel titleLabel = transform.FindChild("title").GetComponent<UILabel>();
		titleLabel.text = title;
		// A null title hides the title label.
		titleLabel.gameObject.SetActive(title != null);
		Show(true);
		UIControl.GetInstance().AddPanelUITV(transform.gameObject, transform.GetComponent<ControlUITV>());
	}

	void OnClick(GameObject obj)
	{
		if (obj.name == "CloseBtn") {
			Show(false);
			UIControl.GetInstance().ClosePanelUITV(transform.gameObject);
		}
	}
}
