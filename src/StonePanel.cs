/*
 * Rock-paper-scissors panel. Its frame comes from the GamePanel prefab, and a StonePanel view is
 * made inside it. Every show rebuilds the cat chooser from the saved cats with lv > 0 and lists
 * the rows, then CloseBtn, for the remote. Clicking a row shows that cat's details, starts the
 * StoneScissors game with it and pushes the game's three buttons on the focus stack.
 */
using System.Collections.Generic;
using UnityEngine;

public class StonePanel : PlainPanel
{
	private static StonePanel _instance;

	private Transform view;

	private List<GameObject> rows = new List<GameObject> ();

	public StonePanel() : base ("GamePanel")
	{
	}

	public static StonePanel GetInstance()
	{
		if (_instance == null) {
			_instance = new StonePanel ();
		}
		return _instance;
	}

	public override void Init()
	{
		// The check keeps a second call from making another StonePanel view, because base.Init
		// returning early would not stop the code below.
		if (hasInit) {
			return;
		}
		base.Init ();
		GameObject stonePanel = GameObject.Instantiate (Resources.Load ("Prefabs/UI/GamePanel/StonePanel") as GameObject, transform) as GameObject;
		stonePanel.transform.localPosition = Vector3.zero;
		stonePanel.transform.localScale = Vector3.one;
		view = stonePanel.transform;
		// The row template stays hidden so only clones show. The detail box stays hidden until a
		// cat is picked.
		view.FindChild ("ChooseCat/cat").gameObject.SetActive (false);
		view.FindChild ("detail").gameObject.SetActive (false);
	}

	public override void Show(bool b)
	{
		base.Show (b);
		if (b) {
			showChooseCat (true);
		}
	}

	public void RefreshCatDetail(CatInfo cat)
	{
		Transform detail = view.FindChild ("detail");
		detail.gameObject.SetActive (true);
		detail.FindChild ("headicon").GetComponent<UISprite> ().spriteName = cat.image;
		detail.FindChild ("name").GetComponent<UILabel> ().text = cat.catname;
		// The level and win count come from the cat's save, and the name and icon from its config.
		CatSave cs = DataManager.GetInstance ().GetCatSave (cat.id);
		detail.FindChild ("lv").GetComponent<UILabel> ().text = "Lv." + cs.lv;
		detail.FindChild ("totalwin").GetComponent<UILabel> ().text = "胜场:" + cs.totalwin;
	}

	// One row per owned cat, cloned from the hidden "cat" template and named "cat" + id.
	public void showChooseCat(bool b)
	{
		Transform chooser = view.FindChild ("ChooseCat");
		chooser.gameObject.SetActive (b);
		if (!b) {
			return;
		}
		// Rows from the last show are destroyed first, so cats are never listed twice.
		foreach (GameObject row in rows) {
			Object.Destroy (row);
		}
		rows.Clear ();
		List<TVBtn> btns = new List<TVBtn> ();
		foreach (CatSave cs in DataManager.GetInstance ().catsavedata.catssave) {
			// A cat counts as owned when its saved level is above 0.
			if (cs.lv > 0) {
				CatInfo cat = DataManager.GetInstance ().GetCat (cs.id);
				GameObject row = Object.Instantiate (chooser.FindChild ("cat").gameObject, chooser.FindChild ("list")) as GameObject;
				row.name = "cat" + cat.id;
				row.SetActive (true);
				row.transform.FindChild ("headicon").GetComponent<UISprite> ().spriteName = cat.image;
				row.transform.FindChild ("name").GetComponent<UILabel> ().text = cat.catname;
				row.GetComponent<UIEventListener> ().onClick += OnClick;
				rows.Add (row);
				btns.Add (row.GetComponent<TVBtn> ());
			}
		}
		// CloseBtn comes last, so three owned cats give a table of four buttons.
		btns.Add (transform.FindChild ("CloseBtn").GetComponent<TVBtn> ());
		transform.GetComponent<ControlUITV> ().refreshButtonsTable (btns.ToArray (), btns.Count, btns.Count, 1, 0, 0);
	}

	protected override void OnClick(GameObject obj)
	{
		// The base handles CloseBtn.
		base.OnClick (obj);
		if (obj.name.StartsWith ("cat")) {
			// The id is the text after "cat", e.g. "cat12" gives 12, so any clicked object whose
			// name starts with "cat" must end in a number.
			CatInfo cat = DataManager.GetInstance ().GetCat (int.Parse (obj.name.Substring (3)));
			RefreshCatDetail (cat);
			StoneScissors.GetInstance ().StartGame (cat);
			Transform gaming = StoneScissors.GetInstance ().transform;
			// The game's buttons under "caozuo" are listed in the order stone, scissors, cloth,
			// and then pushed above this panel.
			gaming.GetComponent<ControlUITV> ().refreshButtonsTable (3, "caozuo/StoneBtn", "caozuo/ScissorsBtn", "caozuo/ClothBtn");
			UIControl.GetInstance ().AddPanelUITV (gaming.gameObject);
		}
	}
}
