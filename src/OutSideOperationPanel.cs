/*
 * Button bar of the outside mode. Init registers fifteen buttons, and that order is the remote's
 * button order. OnClick handles the bar's own names and hands the rest to OperationPanel.
 */
using UnityEngine;

public class OutSideOperationPanel : OperationPanel
{
	private static OutSideOperationPanel _instance;

	public static OutSideOperationPanel GetInstance()
	{
		if (_instance == null) {
			_instance = new OutSideOperationPanel ();
		}
		return _instance;
	}

	public void Init(Transform t)
	{
		InitBtns (t, "EggBtn", "MagicShopBtn", "GameBtn", "CatBtn", "ChooseCatBtn", "MatchBtn", "TopMatchBtn", "ToyBtn",
			"SettingPanelBtn", "SaveSettingPanelBtn", "LearnPanelBtn", "VIPRewardPanelBtn", "ActivityPanelBtn", "JiangliPanelBtn", "HouseBtn");
	}

	protected override void OnClick(GameObject obj)
	{
		switch (obj.name) {
		case "ToyBtn": ToyBtn (); break;
		case "SettingPanelBtn": SettingPanelBtn (); break;
		case "SaveSettingPanelBtn": SaveSettingPanelBtn (); break;
		case "LearnPanelBtn": LearnPanelBtn (); break;
		case "VIPRewardPanelBtn": VIPRewardPanelBtn (); break;
		case "ActivityPanelBtn": ActivityPanelBtn (); break;
		case "JiangliPanelBtn": JiangliPanelBtn (); break;
		case "HouseBtn": HouseBtn (); break;
		// Egg, shop, game, cat, team and match buttons fall through to the shared handlers.
		default: base.OnClick (obj); break;
		}
	}

	public void ToyBtn()
	{
		ToyPanel.GetInstance ().Show (true);
	}

	public void SettingPanelBtn()
	{
		Open (SettingPanel.GetInstance ());
	}

	public void SaveSettingPanelBtn()
	{
		SaveSettingPanel.GetInstance ().Show (true);
	}

	public void LearnPanelBtn()
	{
		// The learn panel is refreshed and then pushed with its own control, without calling its
		// Show.
		LearnPanel.GetInstance ().Refresh ();
		UIControl.GetInstance ().AddPanelUITV (LearnPanel.GetInstance ().gameObject, LearnPanel.GetInstance ().transform.GetComponent<ControlUITV> ());
	}

	public void VIPRewardPanelBtn()
	{
		Open (VIPRewardPanel.GetInstance ());
	}

	public void ActivityPanelBtn()
	{
		ActivityPanel.GetInstance ().Show (true);
	}

	public void JiangliPanelBtn()
	{
		JiangliPanel.GetInstance ().Show (true);
	}

	public void HouseBtn()
	{
		// Switches the whole game panel to the house mode.
		GameManager.application.resetGamePanel (GameMode.HOUSE);
	}

	public void refreshFirstMoney()
	{
	}

	public void refreshSend()
	{
	}

	public void refreshPK()
	{
	}

	public void refreshSave()
	{
	}
}
