/*
 * Grid of adopted cats that opens InfoPanel for the cat clicked. Init hooks every saved cat's icon
 * once. Show hides cats at level 0 and rebuilds the remote table from the rest each time, because
 * adoptions change which icons are shown.
 */
using System.Collections.Generic;
using UnityEngine;

public class CatTeamPanel : PlainPanel
{
	private static CatTeamPanel _instance;

	public CatTeamPanel() : base ("CatTeamPanel")
	{
	}

	public static CatTeamPanel GetInstance()
	{
		if (_instance == null) {
			_instance = new CatTeamPanel ();
		}
		return _instance;
	}

	public void Clear()
	{
		_instance = new CatTeamPanel ();
	}

	public override void Init()
	{
		base.Init ();
		foreach (CatSave cs in DataManager.GetInstance ().catsavedata.catssave) {
			transform.FindChild ("Grid/Cat0" + cs.id).GetComponent<UIEventListener> ().onClick += OnClick;
		}
		InfoPanel.GetInstance ().transform.FindChild ("CloseBtn").GetComponent<UIEventListener> ().onClick += CloseInfo;
	}

	public override void Show(bool b)
	{
		base.Show (b);
		if (b) {
			List<TVBtn> btns = new List<TVBtn> ();
			foreach (CatSave cs in DataManager.GetInstance ().catsavedata.catssave) {
				Transform cat = transform.FindChild ("Grid/Cat0" + cs.id);
				// Hidden cats are left out of the table, so remote moves land only on shown icons.
				cat.gameObject.SetActive (cs.lv > 0);
				if (cs.lv > 0) {
					cat.FindChild ("Label").GetComponent<UILabel> ().text = cs.name;
					btns.Add (cat.GetComponent<TVBtn> ());
				}
			}
			transform.GetComponent<ControlUITV> ().refreshButtonsTable (btns.ToArray (), btns.Count, 5, 0, 0, 0);
		}
	}

	protected override void OnClick(GameObject obj)
	{
		base.OnClick (obj);
		if (obj.name.StartsWith ("Cat0")) {
			InfoPanel.GetInstance ().ShowInfo (DataManager.GetInstance ().GetCatSave (int.Parse (obj.name.Substring (4))));
			// InfoPanel's own control is handed over so that it takes the remote.
			UIControl.GetInstance ().AddPanelUITV (InfoPanel.GetInstance ().gameObject, InfoPanel.GetInstance ().transform.GetComponent<ControlUITV> ());
		}
	}

	void CloseInfo(GameObject obj)
	{
		// Closing only removes InfoPanel from the UIControl stack.
		UIControl.GetInstance ().ClosePanelUITV (InfoPanel.GetInstance ().gameObject);
	}
}
