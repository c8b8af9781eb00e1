/*
 * Singleton operation bar for house mode. Init registers ten buttons with the OperationPanel base
 * and binds the menu tween's finish to the menu's finished handler. OnClick handles three buttons
 * itself and passes every other name to the base. PutCatBtn opens and refreshes the placement
 * panel, and SetRedPointPutCat sets that button's red point from save data.
 */
using UnityEngine;

public class HouseOperationPanel : OperationPanel
{
	private static HouseOperationPanel _instance;

	public MovementMenu menu;

	public static HouseOperationPanel GetInstance()
	{
		if (_instance == null) {
			_instance = new HouseOperationPanel ();
		}
		return _instance;
	}

	public void Clear()
	{
		_instance = new HouseOperationPanel ();
	}

	/// <summary>
	/// The menu sits two levels down, as MovementMenu takes its parent's parent's ControlUITV for this bar's.
	/// </summary>
	public void Init(Transform t)
	{
		InitBtns (t, "PutCatBtn", "FurnitureBtn", "EggBtn", "MagicShopBtn", "GameBtn", "CatBtn", "ChooseCatBtn", "MatchBtn", "TopMatchBtn", "OutSideBtn");
		menu = t.FindChild ("Anchor/Menu").GetComponent<MovementMenu> ();
		EventDelegate.Add (menu.GetComponent<TweenPosition> ().onFinished, menu.finished);
	}

	protected override void OnClick(GameObject obj)
	{
		switch (obj.name) {
		case "PutCatBtn": PutCatBtn (); break;
		case "FurnitureBtn": FurnitureBtn (); break;
		case "OutSideBtn": OutSideBtn (); break;
		default: base.OnClick (obj); break;
		}
	}

	public void PutCatBtn()
	{
		PutCatPanel.GetInstance ().Show (true);
		// Order matters: the panel is shown first, then its cats are reset and refreshed. Only
		// then is its scroll view's ControlUITV handed to UIControl so the remote can move through
		// it.
		PutCatPanel.GetInstance ().ResetCats ();
		PutCatPanel.GetInstance ().refreshInfo ();
		UIControl.GetInstance ().AddPanelUITV (PutCatPanel.GetInstance ().gameObject, PutCatPanel.GetInstance ().transform.FindChild ("Scroll View").GetComponent<ControlUITV> ());
	}

	public void FurnitureBtn()
	{
		BuyFurniturePanel.GetInstance ().Show (true);
	}

	public void OutSideBtn()
	{
		GameManager.application.resetGamePanel (GameMode.OUTSIDE);
	}

	/// <summary>
	/// Red while an adopted cat waits outside and the furniture leaves room for it.
	/// </summary>
	public void SetRedPointPutCat()
	{
		// Does nothing while the panel has no transform.
		if (transform == null) {
			return;
		}
		bool waiting = false;
		// Any cat with lv above zero that has not been put in a scene counts as waiting.
		foreach (CatSave cs in DataManager.GetInstance ().catsavedata.catssave) {
			if (cs.lv > 0 && !cs.putinscene) {
				waiting = true;
			}
		}
		// There is room while the placed-cat count stays below the limit GetNum gives for the
		// furniture count. For example, three placed cats against a limit of 3 leave the red point
		// off.
		bool room = DataManager.GetInstance ().GetHouseCatCount () < PutCatPanel.GetInstance ().GetNum (House.GetInstance ().FunCount ());
		transform.FindChild ("PutCatBtn/redpoint").gameObject.SetActive (waiting && room);
	}
}
