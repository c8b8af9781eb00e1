/*
 * Builds a minimal UI root in code and checks remote-control navigation and the notice dialogs.
 * Every test calls MainUi first, which loads the local data and save, adds the UIControl root,
 * registers a HUD panel with one button as the base focus and sets up NoticePanel under the root.
 * Tests then add panels under Common, press keys through Player and assert on clicks, visibility,
 * UIControl.NowShowControlUITV and label text.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class UiTests : GameTest
{
	/// <summary>
	/// Every panel and button in these tests is an empty GameObject made here under its parent.
	/// </summary>
	static Transform Child(Transform parent, string name)
	{
		GameObject obj = new GameObject(name);
		obj.transform.parent = parent;
		return obj.transform;
	}

	// The main scene's UI root, the save loaded and a base panel (as the HUD bar) holding the remote.
	static ControlUITV MainUi()
	{
		DataManager.GetInstance().InitLocalDB(null);
		DataManager.GetInstance().InitSaveData(null);
		GameObject root = new GameObject("UI Root");
		root.AddComponent<UIControl>();
		Transform hud = Child(root.transform, "Hud");
		ControlUITV control = hud.gameObject.AddComponent<ControlUITV>();
		control.refreshButtonsTable(new TVBtn[] { Child(hud, "EggBtn").gameObject.AddComponent<TVBtn>() }, 1, 1, 1, 0, 0);
		// Registered first, the HUD is where focus lands once every later panel has closed.
		UIControl.GetInstance().AddPanelUITV(hud.gameObject, control);
		// The transform must be set before Init, since notices are looked up under UI
		// Root/NoticePanel.
		NoticePanel.GetInstance().transform = Child(root.transform, "NoticePanel");
		NoticePanel.GetInstance().Init();
		return control;
	}

	[Fact]
	public void ArrowsMoveInATwoRowTableAndOkClicksTheChosenButton()
	{
		MainUi();
		Transform panel = Child(UIControl.GetInstance().Common, "Panel");
		ControlUITV control = panel.gameObject.AddComponent<ControlUITV>();
		List<string> clicked = new List<string>();
		TVBtn[] btns = new TVBtn[5];
		for (int i = 0; i < 5; i++) {
			btns[i] = Child(panel, "Btn" + i).gameObject.AddComponent<TVBtn>();
			btns[i].canEndToEnd = false;
			btns[i].GetComponent<UIEventListener>().onClick += o => clicked.Add(o.name);
		}
		// From Btn0, Right moves to Btn1 and Down to Btn4; the second Down leaves focus on Btn4
		// with canEndToEnd false, and Return clicks only Btn4.
		control.refreshButtonsTable(btns, 5, 3, 0, 0, 0);
		UIControl.GetInstance().AddPanelUITV(panel.gameObject);

		Player.Tap(KeyCode.RightArrow);
		Player.Tap(KeyCode.DownArrow);
		Player.Tap(KeyCode.DownArrow);
		Player.Tap(KeyCode.Return);

		// btnIndex counts from one, so Btn4 reports 5.
		Assert.Equal(5, control.nowBtn.btnIndex);
		Assert.Equal(new[] { "Btn4" }, clicked);
	}

	[Fact]
	public void BackClosesTheTopPanelAndFocusReturnsToThePanelBelow()
	{
		ControlUITV hud = MainUi();
		Transform saveSetting = Child(UIControl.GetInstance().Common, "SaveSettingPanel");
		SaveSettingPanel.GetInstance().Init(saveSetting);
		SaveSettingPanel.GetInstance().Show(true);
		Player.Tap(KeyCode.RightArrow);
		Player.Tap(KeyCode.Return);
		GameObject des = Player.Find("UI Root/Common/SettingDesPanel(Clone)");
		Assert.True(des.activeSelf);

		// Each Escape closes only the topmost panel, and focus steps back one panel at a time
		// until it reaches the HUD.
		Player.Tap(KeyCode.Escape);
		Assert.False(des.activeSelf);
		Assert.Same(saveSetting.GetComponent<ControlUITV>(), UIControl.NowShowControlUITV);

		Player.Tap(KeyCode.Escape);
		Assert.False(saveSetting.gameObject.activeSelf);
		Assert.Same(hud, UIControl.NowShowControlUITV);
	}

	[Fact]
	public void Notice04RunsTheChosenCallbackAndCanHideNo()
	{
		ControlUITV hud = MainUi();
		List<string> log = new List<string>();
		NoticePanel.GetInstance().Notice04(() => log.Add("yes"), () => log.Add("no"), "是否确认");
		// Right then Return presses No here, so only the no callback runs and the dialog closes
		// with focus back on the HUD.
		Player.Tap(KeyCode.RightArrow);
		Player.Tap(KeyCode.Return);
		Assert.Equal(new[] { "no" }, log);
		Assert.False(Player.Find("UI Root/NoticePanel/Notice04").activeSelf);
		Assert.Same(hud, UIControl.NowShowControlUITV);

		// With the last argument false the No button is hidden, and the same two taps now run the
		// yes callback.
		NoticePanel.GetInstance().Notice04(() => log.Add("yes"), null, "请先继续往下完成阅读", CostType.FREE, 0, false);
		Assert.False(Player.Find("UI Root/NoticePanel/Notice04/NoBtn").activeSelf);
		Player.Tap(KeyCode.RightArrow);
		Player.Tap(KeyCode.Return);
		Assert.Equal(new[] { "no", "yes" }, log);
	}

	[Fact]
	public void AToastLeavesTheScreenAfterItsTime()
	{
		MainUi();
		NoticePanel.GetInstance().Notice01("金鱼干不足");
		GameObject toast = Player.Find("UI Root/NoticePanel/Notice01(Clone)");
		Assert.Equal("金鱼干不足", toast.transform.FindChild("Label").GetComponent<UILabel>().text);
		// The toast is still shown at 1.9 seconds and gone by 2.1, so it lasts between the two.
		Player.Run(1.9f);
		Assert.True(toast.activeSelf);
		Player.Run(0.2f);
		Assert.False(toast.activeSelf);
	}

	[Fact]
	public void BalanceLabelsFollowTheBalance()
	{
		MainUi();
		EggPanel.GetInstance().Show(true);
		UILabel goldfish = Player.Find("UI Root/Common/EggPanel(Clone)/goldfish/Label").GetComponent<UILabel>();
		int before = DataManager.GetInstance().catsavedata.account.goldfish;
		Assert.Equal(before.ToString(), goldfish.text);

		// The label reflects the new balance at once, with no frame run in between.
		DataManager.GetInstance().AddGoldFish(100);
		Assert.Equal((before + 100).ToString(), goldfish.text);
	}
}
