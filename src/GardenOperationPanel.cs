/*
 * Singleton operation bar for garden mode. Init registers its two buttons with the OperationPanel
 * base, and OnClick routes each click by GameObject name. The tree button opens the tree panel,
 * and the outside button returns the game to outside mode.
 */
using UnityEngine;

public class GardenOperationPanel : OperationPanel
{
	private static GardenOperationPanel _instance;

	public static GardenOperationPanel GetInstance()
	{
		if (_instance == null) {
			_instance = new GardenOperationPanel ();
		}
		return _instance;
	}

	public void Clear()
	{
		_instance = new GardenOperationPanel ();
	}

	public void Init(Transform t)
	{
		InitBtns (t, "TreeBtn", "OutSideBtn");
	}

	protected override void OnClick(GameObject obj)
	{
		// Names not listed are ignored here, whereas the house bar passes unknown names on to the
		// base.
		switch (obj.name) {
		case "TreeBtn": TreeBtn (); break;
		case "OutSideBtn": OutSideBtn (); break;
		}
	}

	public void TreeBtn()
	{
		TreePanel.GetInstance ().Show (true);
	}

	public void OutSideBtn()
	{
		GameManager.application.resetGamePanel (GameMode.OUTSIDE);
	}
}
