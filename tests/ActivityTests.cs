/*
 * Drives the activity and reward panels through the stub player. Tests seed daily-mission counts
 * or stored promotion rows through DataManager, open panels by clicking HUD buttons, and move the
 * focus with taps of arrow keys and Return. They then check labels, active flags and account
 * balances. Store builds an ActivityList row whose end lies a given number of days from the server
 * time and inserts it into the local activity table. Two tests then call Restart and StartMain, so
 * the stored rows are read again as on the next start.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ActivityTests : GameTest
{
	/// <summary>
	/// Both prefixes end in '/', so a child path can be appended directly. Player.Find splits the
	/// whole string on '/' and matches each segment against child names from a root down.
	/// </summary>
	const string Hud = "UI Root/OutSideOperationPanel/";
	const string Act = "UI Root/Common/ActivityPanel(Clone)/";

	/// <summary>
	/// condition is used both as the row id and as its single threshold, and goldfish is the count
	/// of its single reward. Start is six days before end, so an endInDays of -1 stores a promotion
	/// that ended a day ago. Both times are written with DateTime.ToString(), so their text follows
	/// the current culture.
	/// </summary>
	static void Store(int type, int condition, int goldfish, int endInDays)
	{
		ActivityList a = new ActivityList();
		a.name = "累计充值";
		a.type = type;
		a.id = condition;
		a.conditions = new List<int> { condition };
		rewardInfo r = new rewardInfo();
		r.count = goldfish;
		a.rewardList = new List<List<rewardInfo>> { new List<rewardInfo> { r } };
		DateTime end = GetSeverTime.GetInstance().GetTime().AddDays(endInDays);
		a.start_time = end.AddDays(-6).ToString();
		a.end_time = end.ToString();
		DataManager.GetInstance().InsertLocalActivityTable(a);
	}

	[Fact]
	public void AFinishedMissionIsClaimedByRemoteAndShowsClaimedInTheRewardListToo()
	{
		DataManager.GetInstance().InitLocalDB(null);
		DataManager.GetInstance().InitSaveData(null);
		// Mission 1 then reads 3/3, as checked below, so its button offers the claim rather than
		// the go-to action.
		DataManager.GetInstance().DailyCount(1, 3);
		StartMain();
		int gold = Account.goldfish;
		Player.Click(Hud + "ActivityPanelBtn");
		Assert.Equal("领取", Text(Act + "daily/mission1/btn/Label"));
		Assert.Equal("3/3", Text(Act + "daily/mission1/jindu"));

		// Each Tap is a Press, a Step, a Release and another Step, so every key is seen as down
		// for exactly one frame before the next key.
		Player.Tap(KeyCode.DownArrow);
		Player.Tap(KeyCode.Return);
		Assert.Equal(gold + 20, Account.goldfish);
		Assert.Equal("x20", Text("UI Root/Common/NoticeRewardPanel(Clone)/grid/itemReward(Clone)/count"));
		Assert.True(Player.Find(Act + "daily/mission1/info").activeSelf);
		Assert.False(Player.Find(Act + "daily/mission1/btn").activeSelf);
		// The row for mission 1 now shows info instead of its button. The HUD red point is
		// expected off, because nothing else is left to claim yet.
		Assert.False(Player.Find(Hud + "JiangliPanelBtn/redpoint").activeSelf);

		// Mission 2 gets a count of 2 so the reward list has a row ready to claim. Row 1 must
		// already show as claimed, because the claim above is shared by both lists.
		DataManager.GetInstance().DailyCount(2, 2);
		Player.Click(Hud + "JiangliPanelBtn");
		string list = "UI Root/Common/JiangliPanel(Clone)/Grid/";
		Assert.True(Player.Find(list + "item1/info").activeSelf);
		Assert.False(Player.Find(list + "item1/btn").activeSelf);
		Assert.Equal("进度:0/1", Text(list + "item3/jindu"));

		// Claiming a row in the reward list pays the mission's reward (mission 2: 500 silverfish).
		int silver = Account.silverfish;
		Player.Tap(KeyCode.DownArrow);
		Player.Tap(KeyCode.Return);
		Assert.Equal(silver + 500, Account.silverfish);
		// The save record is checked as well as the balance, so the claim must be stored and not
		// only paid.
		Assert.Equal(1, DataManager.GetInstance().GetDailySave(2).taken);
		Assert.Equal("x500", Text("UI Root/Common/NoticeRewardPanel(Clone)/grid/itemReward(Clone)/count"));
	}

	[Fact]
	public void AnUnfinishedMissionsGoButtonLeavesThePanelForItsScreen()
	{
		StartMain();
		// No DailyCount call is made in this test, so mission 1 is unfinished and offers the go-to
		// text, while mission 5 shows no button at all.
		Account.takedailyreward = true;
		Assert.False(Player.Find(Hud + "JiangliPanelBtn/redpoint").activeSelf);
		Player.Click(Hud + "ActivityPanelBtn");
		Assert.Equal("前往", Text(Act + "daily/mission1/btn/Label"));
		Assert.False(Player.Find(Act + "daily/mission5/btn").activeSelf);

		Player.Tap(KeyCode.DownArrow);
		Player.Tap(KeyCode.Return);
		Assert.False(Player.Find("UI Root/Common/ActivityPanel(Clone)").activeSelf);
		Assert.True(Player.Find("UI Root/Common/EggPanel(Clone)").activeSelf);
		// EggPanel must be the top panel, so that Escape closes it and hands the focus back to the
		// outside HUD's ControlUITV.
		Assert.Equal("EggPanel(Clone)", UIControl.GetInstance().TopPanel().name);
		Player.Tap(KeyCode.Escape);
		Assert.Same(Player.Find("UI Root/OutSideOperationPanel").GetComponent<ControlUITV>(), UIControl.NowShowControlUITV);

		// The fruit mission (the last row) goes to the garden: its bar and tree screen; the bar leads back outside.
		Player.Click(Hud + "ActivityPanelBtn");
		Player.Tap(KeyCode.UpArrow);
		Player.Tap(KeyCode.Return);
		Assert.Equal(GameMode.GARDEN, GameManager.gamemode);
		Assert.True(Shown("UI Root/Common/TreePanel(Clone)"));
		Player.Tap(KeyCode.Escape);
		Assert.Same(Player.Find("UI Root/GardenOperationPanel").GetComponent<ControlUITV>(), UIControl.NowShowControlUITV);
		// Right then Return on the garden bar must switch the game mode back to outside and show
		// the HUD again.
		Player.Tap(KeyCode.RightArrow);
		Player.Tap(KeyCode.Return);
		Assert.Equal(GameMode.OUTSIDE, GameManager.gamemode);
		Assert.True(Shown(Hud + "EggBtn"));
	}

	[Fact]
	public void OnTheNextStartAnEndedPromotionIsRebuiltAndItsClaimsClearedWhileACurrentOneIsKept()
	{
		StartMain();
		DataManager.GetInstance().DeleteLocalActivityTable(2);
		DataManager.GetInstance().DeleteLocalActivityTable(3);
		// Promotion 2 (threshold 6, reward 1) ended a day ago. Promotion 3 (threshold 20, reward
		// 7) still has three days left.
		Store(2, 6, 1, -1);
		Store(3, 20, 7, 3);
		// cantakesingle goes with promotion 2 and actgiftbuy with promotion 3, as the checks after
		// the restart show by clearing one and keeping the other.
		Account.cantakesingle = "6";
		Account.actgiftbuy = "1,0";
		// The save is written before Restart so that the stored rows and account fields are what
		// the next start reads.
		DataManager.GetInstance().Save();

		Restart();
		StartMain();
		// Promotion 2 has been rebuilt: its tiers no longer carry the stored threshold 6 and
		// reward 1, none is reached, and its claim string is emptied.
		Assert.Equal("15元", Text(Act + "act2/tier3/condition"));
		Assert.Equal("x15", Text(Act + "act2/tier1/item1/count"));
		Assert.Equal("未达成", Text(Act + "act2/tier1/state"));
		Assert.Equal("", Account.cantakesingle);
		// Promotion 3 keeps its single stored tier, with reward x7 and no tier 2. It still shows
		// as claimed, with actgiftbuy unchanged.
		Assert.Equal("x7", Text(Act + "act3/tier1/item1/count"));
		Assert.Null(Player.Find(Act + "act3/tier2"));
		Assert.Equal("已领取", Text(Act + "act3/tier1/state"));
		Assert.Equal("1,0", Account.actgiftbuy);
	}

	[Fact]
	public void StoredTiersAreShownInThresholdOrderWithTheirOwnRewards()
	{
		StartMain();
		DataManager.GetInstance().DeleteLocalActivityTable(3);
		// The tiers are stored out of order, each paying as much as its threshold. This lets one
		// loop check both the shown order and each row's own reward.
		foreach (int c in new[] { 100, 20, 50 })
			Store(3, c, c, 3);

		Restart();
		StartMain();
		// Rows tier1 to tier3 must come in ascending threshold order, and each row's reward count
		// must equal its threshold.
		int[] order = { 20, 50, 100 };
		for (int i = 0; i < 3; i++)
		{
			Assert.Equal(order[i] + "元", Text(Act + "act3/tier" + (i + 1) + "/condition"));
			Assert.Equal("x" + order[i], Text(Act + "act3/tier" + (i + 1) + "/item1/count"));
		}
	}
}
