/*
 * Daily-mission reward panel built on PlainPanel. Init creates one item per entry in
 * catdata.dailymissions. Show resets each item from its mission and builds the remote-control
 * button table from the close button plus the claimable items. RefRedInfo scans saved daily
 * progress and lights the outside bar's reward-button red point when any mission is complete but
 * not yet taken.
 */
using System.Collections.Generic;

/// <summary>
/// One JiangliItem row per daily mission under Grid/item{n}.
/// </summary>
public class JiangliPanel : PlainPanel
{
	private static JiangliPanel _instance;

	public bool activityRedPoint;

	private List<JiangliItem> items = new List<JiangliItem> ();

	public JiangliPanel() : base ("JiangliPanel")
	{
	}

	public static JiangliPanel GetInstance()
	{
		if (_instance == null) {
			_instance = new JiangliPanel ();
		}
		return _instance;
	}

	public void Clear()
	{
		_instance = new JiangliPanel ();
	}

	public override void Init()
	{
		base.Init ();
		// Index i binds to item{i+1}, so the scene needs one numbered child per mission; three
		// missions, for example, use item1 to item3.
		for (int i = 0; i < DataManager.GetInstance ().catdata.dailymissions.Count; i++) {
			JiangliItem item = new JiangliItem ();
			item.transform = transform.FindChild ("Grid/item" + (i + 1));
			item.Init ();
			items.Add (item);
		}
	}

	public override void Show(bool b)
	{
		base.Show (b);
		if (b) {
			List<TVBtn> btns = new List<TVBtn> ();
			btns.Add (transform.FindChild ("CloseBtn").GetComponent<TVBtn> ());
			for (int i = 0; i < items.Count; i++) {
				// Items and dailymissions share indices, so the mission list must keep its length
				// after Init.
				items [i].Reset (DataManager.GetInstance ().catdata.dailymissions [i]);
				items [i].SetJindu ();
				// Only claimable items join the remote's button table, so the close button is
				// always reachable and other rows are skipped.
				if (items [i].iscan) {
					btns.Add (items [i].btn.GetComponent<TVBtn> ());
				}
			}
			transform.GetComponent<ControlUITV> ().refreshButtonsTable (btns.ToArray (), btns.Count, 1, btns.Count, 0, 0);
		}
	}

	public void RefRedInfo()
	{
		bool red = false;
		foreach (DailyBagSave item in DataManager.GetInstance ().catsavedata.dailybagssave) {
			// A mission counts when taken is 0 and currentcount has reached its targetcount. For
			// example, 5 of 5 lights the point, while 4 of 5 does not.
			if (item.taken == 0 && item.currentcount >= DataManager.GetInstance ().GetDailyMission (item.id).targetcount) {
				red = true;
			}
		}
		// The point is left untouched until the outside bar has a transform.
		if (OutSideOperationPanel.GetInstance ().transform != null) {
			OutSideOperationPanel.GetInstance ().transform.FindChild ("JiangliPanelBtn/redpoint").gameObject.SetActive (red);
		}
	}
}
