/*
 * Base for HUD button bars. InitBtns takes the bar's view, hooks each named child's click to
 * OnClick and lists the buttons for the remote in the given order. Every name must be an existing
 * child. OnClick dispatches by object name to the method of the same name. Subclasses add names
 * and pass the rest to the base. Open shows a panel and pushes it with its own control. The other
 * buttons call the panel's own Show, which handles focus itself.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A HUD bar: its view is handed in, each button is a child named like the method it runs.
/// </summary>
public class OperationPanel : PanelBase
{
	protected ControlUITV control;

	private List<GameObject> btns = new List<GameObject> ();

	protected void InitBtns(Transform t, params string[] names)
	{
		transform = t;
		control = t.GetComponent<ControlUITV> ();
		btns.Clear ();
		TVBtn[] tvbtns = new TVBtn[names.Length];
		for (int i = 0; i < names.Length; i++) {
			Transform btn = t.FindChild (names [i]);
			btn.GetComponent<UIEventListener> ().onClick += OnClick;
			btns.Add (btn.gameObject);
			tvbtns [i] = btn.GetComponent<TVBtn> ();
		}
		control.refreshButtonsTable (tvbtns, names.Length, names.Length, 1, 0, 0);
	}

	protected virtual void OnClick(GameObject obj)
	{
		switch (obj.name) {
		case "EggBtn": EggBtn (); break;
		case "MagicShopBtn": MagicShopBtn (); break;
		case "GameBtn": GameBtn (); break;
		case "CatBtn": CatBtn (); break;
		case "ChooseCatBtn": ChooseCatBtn (); break;
		case "MatchBtn": MatchBtn (); break;
		case "TopMatchBtn": TopMatchBtn (); break;
		}
	}

	/// <summary>
	/// The bar of the current mode is shown and holds the remote's focus under the panels opened from it.
	/// </summary>
	public override void Show(bool b)
	{
		// Does nothing until InitBtns has set the view.
		if (transform == null) {
			return;
		}
		base.Show (b);
		if (b) {
			// Buttons hidden through BtnShow(false) come back whenever the bar is shown.
			BtnShow (true);
			UIControl.GetInstance ().AddPanelUITV (gameObject, control);
		}
		else {
			UIControl.GetInstance ().ClosePanelUITV (gameObject);
		}
	}

	public void BtnShow(bool b)
	{
		foreach (GameObject btn in btns) {
			btn.SetActive (b);
		}
	}

	public void SetRedPointEgg(bool b)
	{
		if (transform != null) {
			transform.FindChild ("EggBtn/redpoint").gameObject.SetActive (b);
		}
	}

	protected void Open(PanelBase panel)
	{
		panel.Show (true);
		UIControl.GetInstance ().AddPanelUITV (panel.gameObject, panel.transform.GetComponent<ControlUITV> ());
	}

	public void EggBtn()
	{
		Open (EggPanel.GetInstance ());
	}

	public void MagicShopBtn()
	{
		Open (MagicShopPanel.GetInstance ());
	}

	public void GameBtn()
	{
		StonePanel.GetInstance ().Show (true);
	}

	public void CatBtn()
	{
		CatListPanel.GetInstance ().Show (true);
	}

	public void ChooseCatBtn()
	{
		CatTeamPanel.GetInstance ().Show (true);
	}

	public void MatchBtn()
	{
		MatchPanel.GetInstance ().Show (true);
	}

	public void TopMatchBtn()
	{
		// The top match opens at four cats; with three, only a notice appears.
		if (DataManager.GetInstance ().GetCatCount () < 4) {
			NoticePanel.GetInstance ().Notice01 ("拥有4只猫咪后开放");
			return;
		}
		TopPanel.GetInstance ().Show (true);
	}
}
