/*
 * Tests the outside HUD's side panels by remote: the settings sound switches, the head-icon
 * chooser, the month-card claim, the paged learning book and gift codes. After each close, the
 * remote must return to the HUD's ControlUITV. Gift codes are checked against catdata.giftcodes
 * while IsInternalNetworkPlatform is on, and otherwise through the server started by StartServer.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;
using Xunit;

public class SettingTests : GameTest
{
	const string Hud = "UI Root/OutSideOperationPanel";
	const string Setting = "UI Root/Common/SettingPanel(Clone)/move";
	const string Learn = "UI Root/Common/LearnPanel(Clone)";
	const string Vip = "UI Root/VIPRewardPanel";

	[Fact]
	public void SoundSwitchIsSavedAndStillOffAfterARestart()
	{
		StartMain();
		Player.Click(Hud + "/SettingPanelBtn");
		// Focus opens on SoundBtn. Each Return switches the focused item off, and the static
		// SoundManager flag changes at once.
		Player.Tap(KeyCode.Return);
		Assert.Equal("已关闭", Text(Setting + "/SoundBtn/Label"));
		Assert.False(SoundManager.openBackgroundMusic);
		Player.Tap(KeyCode.RightArrow);
		Player.Tap(KeyCode.Return);
		Assert.Equal("已关闭", Text(Setting + "/MusicBtn/Label"));
		Assert.False(SoundManager.openGameSound);

		// Restart rebuilds the game from what was saved, so the switch must still read off.
		Restart();
		StartMain();
		Player.Click(Hud + "/SettingPanelBtn");
		Assert.Equal("已关闭", Text(Setting + "/SoundBtn/Label"));
		Assert.False(SoundManager.openBackgroundMusic);
	}

	[Fact]
	public void HeadChooserListsEveryCatAndTakesOnlyAdoptedOnes()
	{
		StartMain();
		List<CatSave> cats = DataManager.GetInstance().catsavedata.catssave;
		// A level above 0 marks the third save as adopted, while the chooser still lists every cat
		// in catdata.
		cats[2].lv = 1;
		Player.Click(Hud + "/SettingPanelBtn");
		Player.Tap(KeyCode.RightArrow);
		Player.Tap(KeyCode.RightArrow);
		Player.Tap(KeyCode.Return);
		string choose = "UI Root/Common/SettingPanel(Clone)/ChooseCat(Clone)";
		Assert.Equal(DataManager.GetInstance().catdata.catsinfo.Count, Player.Find(choose + "/Scroll View/UIGrid").transform.childCount);

		// Two Rights move from head01 to head03, and Return makes that cat's image the head icon.
		// Left then lands on an unadopted cat, which only shows a toast.
		Player.Tap(KeyCode.RightArrow);
		Player.Tap(KeyCode.RightArrow);
		Player.Tap(KeyCode.Return);
		Assert.Equal(DataManager.GetInstance().GetCat(cats[2].id).image, DataManager.GetInstance().catsavedata.account.headicon);
		Assert.True(Player.Find(choose + "/Scroll View/UIGrid/head03/duihao").activeSelf);
		Assert.False(Player.Find(choose + "/Scroll View/UIGrid/head01/duihao").activeSelf);
		Player.Tap(KeyCode.LeftArrow);
		Player.Tap(KeyCode.Return);
		Assert.Equal(new[] { "尚未领养" }, Toasts());
		Player.Tap(KeyCode.Escape);
		// Escape destroys the chooser clone, and a second Escape closes settings and hands focus
		// back to the HUD.
		Assert.Null(Player.Find(choose));
		Player.Tap(KeyCode.Escape);
		Assert.False(Shown(Setting));
		Assert.Same(Player.Find(Hud).GetComponent<ControlUITV>(), UIControl.NowShowControlUITV);
	}

	[Fact]
	public void OkPaysAnActiveMonthCardOnceAndUsesOneClaim()
	{
		StartMain();
		AccountSave a = DataManager.GetInstance().catsavedata.account;
		// Three days and one hour left is shown as three days, so the label counts whole days.
		a.monthcardtime = GetSeverTime.GetInstance().GetTime().AddDays(3).AddHours(1);
		a.monthcount = 3;
		int gold = a.goldfish;
		Player.Click(Hud + "/VIPRewardPanelBtn");
		Assert.Equal("剩余3天", Text(Vip + "/normal/lasttime"));
		Assert.Equal("未开通", Text(Vip + "/super/lasttime"));

		// One Return claims 10 goldfish, uses one of the three claims, closes the panel and opens
		// the reward notice.
		Player.Tap(KeyCode.Return);
		Assert.Equal(gold + 10, a.goldfish);
		Assert.Equal(2, a.monthcount);
		Assert.False(Player.Find(Vip).activeSelf);
		Assert.Equal("月卡特权", Text("UI Root/Common/NoticeRewardPanel(Clone)/title"));

		// With no close button, Back leaves the panel without claiming.
		Player.Tap(KeyCode.Escape);
		Player.Click(Hud + "/VIPRewardPanelBtn");
		Player.Tap(KeyCode.Escape);
		Assert.False(Player.Find(Vip).activeSelf);
		Assert.Equal(2, a.monthcount);
		Assert.Same(Player.Find(Hud).GetComponent<ControlUITV>(), UIControl.NowShowControlUITV);
	}

	[Fact]
	public void ArrowsChooseAChapterThenPageItWithinOneToTwentyAndBackShutsPageThenBook()
	{
		StartMain();
		Player.Click(Hud + "/LearnPanelBtn");
		// Arrows move along the chapters without opening any. Return opens the third.
		Player.Tap(KeyCode.RightArrow);
		Player.Tap(KeyCode.RightArrow);
		Assert.Null(Player.Find(Learn + "/Panels/Panel02(Clone)"));
		Player.Tap(KeyCode.Return);
		Assert.NotNull(Player.Find(Learn + "/Panels/Panel03(Clone)"));

		// From 3, three Lefts stop at 1, and from 1, twenty Rights stop at 20. Only the current
		// page exists at any time.
		for (int i = 0; i < 3; i++) Player.Tap(KeyCode.LeftArrow);
		Assert.NotNull(Player.Find(Learn + "/Panels/Panel01(Clone)"));
		for (int i = 0; i < 20; i++) Player.Tap(KeyCode.RightArrow);
		Assert.NotNull(Player.Find(Learn + "/Panels/Panel020(Clone)"));
		Assert.Null(Player.Find(Learn + "/Panels/Panel019(Clone)"));

		// Escape closes the open page first and the book only on the next press.
		Player.Tap(KeyCode.Escape);
		Assert.Null(Player.Find(Learn + "/Panels/Panel020(Clone)"));
		Assert.True(Player.Find(Learn).activeSelf);
		Player.Tap(KeyCode.Escape);
		Assert.False(Player.Find(Learn).activeSelf);
		Assert.Same(Player.Find(Hud).GetComponent<ControlUITV>(), UIControl.NowShowControlUITV);
	}

	[Fact]
	public void GiftCodesTypedByRemoteAreCheckedLocallyOrByTheServer()
	{
		StartServer();
		// The finally resets the static platform flag, which would otherwise remain set for later
		// tests.
		try
		{
			StartMain();
			new GameObject("PHPRequest").AddComponent<MonoComponent>();
			// Local codes are pairs of a code and a second field; the asserts below show what each
			// grants.
			DataManager.GetInstance().catdata.giftcodes.Add(new string[] { "CAT30", "4" });
			DataManager.GetInstance().catdata.giftcodes.Add(new string[] { "WEEK", "2" });
			AccountSave a = DataManager.GetInstance().catsavedata.account;
			int gold = a.goldfish;
			Player.Click(Hud + "/SettingPanelBtn");
			UIInput input = Player.Find(Setting + "/Jihuoma").GetComponent<UIInput>();
			// Down then Return focuses the input. The next Return leaves it with spaces and the
			// newline removed.
			Player.Tap(KeyCode.DownArrow);
			Player.Tap(KeyCode.Return);
			Assert.True(input.isSelected);
			input.value = " CAT 30\n";
			Player.Tap(KeyCode.Return);
			Assert.False(input.isSelected);
			Assert.Equal("CAT30", input.value);

			// With the internal network flag on, codes are looked up locally. The first submit
			// grants 30 goldfish and a reused code is refused without paying again. WEEK sets a
			// week card more than six days ahead, and an empty input only prompts.
			GameManager.IsInternalNetworkPlatform = true;
			Player.Tap(KeyCode.Return);
			Assert.Equal(gold + 30, a.goldfish);
			Assert.True(Player.Find("UI Root/Common/NoticeRewardPanel(Clone)").activeSelf);
			Player.Click(Setting + "/Btn");
			Assert.Equal(gold + 30, a.goldfish);
			input.value = "WEEK";
			Player.Click(Setting + "/Btn");
			Assert.True(a.weekcardtime > DateTime.Now.AddDays(6));
			Assert.Equal(new[] { "礼包码不正确", "获得了普通周卡" }, Toasts());
			input.value = "";
			Player.Click(Setting + "/Btn");
			Assert.Equal("请输入礼包码", Toasts()[2]);

			GameManager.IsInternalNetworkPlatform = false;
			// Run(3) lets the earlier toasts expire, so the list starts empty. The special code
			// paytestopen shows no toast.
			Player.Run(3);
			input.value = "paytestopen";
			Player.Click(Setting + "/Btn");
			Assert.Empty(Toasts());
			input.value = "NOSUCHCODE";
			Player.Click(Setting + "/Btn");
			input.value = "getphpdata#7";
			Player.Click(Setting + "/Btn");
			// Frames at about wall-clock pace, not Until: the first toast (2 s) must still be up when the second reply comes.
			for (int i = 0; i < 250 && Toasts().Count < 2; i++) { Player.Step(); Thread.Sleep(20); }
			Assert.Equal(new[] { "礼包码不正确", "找不到存档" }, Toasts());
		}
		finally
		{
			GameManager.IsInternalNetworkPlatform = false;
		}
	}
}
