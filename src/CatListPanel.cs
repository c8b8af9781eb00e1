/*
 * Shows every saved cat as an icon named Cat0{id} under chooseOperation and opens CatInfoPanel for
 * the icon clicked. Init hooks the icons and the info panel's close button once. Show relabels the
 * icons each time the panel opens. The UIControl panel stack gets the info panel when it opens and
 * loses it when it closes.
 */
using System.Collections.Generic;
using UnityEngine;

public class CatListPanel : PlainPanel
{
	private static CatListPanel _instance;

	public GameObject chooseOperation;

	public CatListPanel() : base ("CatListPanel")
	{
	}

	public static CatListPanel GetInstance()
	{
		if (_instance == null) {
			_instance = new CatListPanel ();
		}
		return _instance;
	}

	public void Clear()
	{
		_instance = new CatListPanel ();
	}

	public override void Init()
	{
		base.Init ();
		chooseOperation = transform.FindChild ("chooseOperation").gameObject;
		List<TVBtn> btns = new List<TVBtn> ();
		foreach (CatSave cs in DataManager.GetInstance ().catsavedata.catssave) {
			Transform cat = chooseOperation.transform.FindChild ("Cat0" + cs.id);
			cat.GetComponent<UIEventListener> ().onClick += OnClick;
			btns.Add (cat.GetComponent<TVBtn> ());
		}
		// Five icons per row, in save order, with the first one chosen.
		transform.GetComponent<ControlUITV> ().refreshButtonsTable (btns.ToArray (), btns.Count, 5, 0, 0, 0);
		Transform info = CatInfoPanel.GetInstance ().transform;
		info.FindChild ("CloseBtn").GetComponent<UIEventListener> ().onClick += CloseInfo;
		// The info panel's remote table holds only the rule button.
		info.GetComponent<ControlUITV> ().refreshButtonsTable (1, "rule/RuleBtn");
		GameObject rule = info.FindChild ("rulep/RulePanel").gameObject;
		// The rule page carries its own control, so Back closes it when it holds the remote.
		rule.GetComponent<ControlUITV> ();
		rule.SetActive (false);
	}

	public override void Show(bool b)
	{
		base.Show (b);
		if (b) {
			foreach (CatSave cs in DataManager.GetInstance ().catsavedata.catssave) {
				// A cat shows ??? until it is adopted or has appeared.
				chooseOperation.transform.FindChild ("Cat0" + cs.id + "/Label").GetComponent<UILabel> ().text = cs.lv > 0 || cs.appear ? cs.name : "???";
			}
		}
	}

	protected override void OnClick(GameObject obj)
	{
		base.OnClick (obj);
		if (obj.name.StartsWith ("Cat0")) {
			// The id follows the Cat0 prefix: Cat03 gives 3 and Cat012 gives 12.
			CatSave cs = DataManager.GetInstance ().GetCatSave (int.Parse (obj.name.Substring (4)));
			CatInfoPanel info = CatInfoPanel.GetInstance ();
			info.Show (true);
			info.RefreshCatDetailOnChoose (DataManager.GetInstance ().GetCat (cs.id), cs);
			UIControl.GetInstance ().AddPanelUITV (info.gameObject);
		}
	}

	void CloseInfo(GameObject obj)
	{
		CatInfoPanel.GetInstance ().Show (false);
		UIControl.GetInstance ().ClosePanelUITV (CatInfoPanel.GetInstance ().gameObject);
	}
}
