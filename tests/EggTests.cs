/*
 * Drives the egg panel as a player would, through Player's remote keys and clicks, and reads
 * results back from Account and DataManager. The tests cover a paid break and its daily mission,
 * the eight-hour free break, auto mode's cap on gold eggs, and the first-break cat reward. Panel
 * is the root path of the cloned EggPanel under UI Root/Common.
 */
using UnityEngine;
using Xunit;

public class EggTests : GameTest
{
	const string Panel = "UI Root/Common/EggPanel(Clone)/";

	void OpenEggs()
	{
		// The Step lets the cloned panel appear before any path under Panel is looked up.
		Player.Click("UI Root/OutSideOperationPanel/EggBtn");
		Player.Step();
	}

	[Fact]
	public void PaidBreakByRemoteCostsGoldfishCountsTheMissionAndShowsTheReward()
	{
		StartMain();
		// Marking the free break as used just now makes the next break a paid one, confirmed
		// through Notice04.
		Account.lastfreeeggtime = GetSeverTime.GetInstance().GetTime();
		int goldfish = Account.goldfish;
		OpenEggs();
		Player.Tap(KeyCode.Return);
		Player.Click("UI Root/NoticePanel/Notice04/YesBtn");
		Player.Step();
		// RightArrow moves focus from the first egg to egg02, and Return breaks it after Run
		// leaves time for the hit animation.
		Player.Tap(KeyCode.RightArrow);
		Player.Tap(KeyCode.Return);
		Player.Run(1.1f);

		// 38 goldfish is the price of one paid break, and the break counts once toward daily
		// mission 1.
		Assert.Equal(goldfish - 38, Account.goldfish);
		Assert.Equal(1, DataManager.GetInstance().GetDailySave(1).currentcount);
		Assert.Equal("x10", Text(Panel + "ItemPanel/itemReward(Clone)/count"));
		Assert.Equal("hit", Player.Find(Panel + "eggs/egg02/Skeleton").GetComponent<SkeletonAnimation>().state.GetCurrentName(0));

		// Return dismisses the reward and relabels egg02 with the quality now stored in
		// eggList[1].
		Player.Tap(KeyCode.Return);
		Assert.True(Player.Find(Panel + "NoGame").activeSelf);
		Assert.Equal("品质" + Account.eggList[1], Text(Panel + "eggs/egg02/Label"));
		Assert.Null(Player.Find(Panel + "ItemPanel/itemReward(Clone)"));

		// Leaving the egg panel shows the daily reward panel, once a day.
		Player.Tap(KeyCode.Escape);
		Assert.True(Shown("UI Root/Common/DailyRewardPanel(Clone)"));
		Player.Tap(KeyCode.Escape);
		// Closing the daily reward panel sets takedailyreward, which is why leaving the eggs a
		// second time opens nothing.
		Assert.True(Account.takedailyreward);
		OpenEggs();
		Player.Tap(KeyCode.Escape);
		Assert.False(Shown("UI Root/Common/EggPanel(Clone)"));
		Assert.False(Shown("UI Root/Common/DailyRewardPanel(Clone)"));
	}

	[Fact]
	public void FreeBreakComesBackEightHoursAfterTheLastFreeOne()
	{
		StartMain();
		// With no egg tickets, the label and the red point reflect only the free break.
		Account.eggticket = 0;
		int goldfish = Account.goldfish;
		OpenEggs();
		Assert.Equal("免费", Text(Panel + "NoGame/Egg1Btn/Label"));
		Assert.False(Player.Find(Panel + "NoGame/timeLabel").activeSelf);
		Assert.True(Player.Find("UI Root/OutSideOperationPanel/EggBtn/redpoint").activeSelf);

		Player.Click(Panel + "NoGame/Egg1Btn");
		Player.Step();
		Assert.Equal(goldfish, Account.goldfish);
		Assert.Equal("砸1次", Text(Panel + "NoGame/Egg1Btn/Label"));
		// After a free break the countdown starts at eight hours; the prefix allows a few seconds
		// of elapsed time.
		Assert.StartsWith("07:59:5", Text(Panel + "NoGame/timeLabel"));
		Assert.True(Player.Find(Panel + "NoGame/Egg1Btn/cost").activeSelf);
		Assert.False(Player.Find("UI Root/OutSideOperationPanel/EggBtn/redpoint").activeSelf);

		// Moving the last free break eight hours back lets the panel's next frame offer a free
		// break again.
		Account.lastfreeeggtime = GetSeverTime.GetInstance().GetTime().AddHours(-8);
		Player.Step();
		Assert.Equal("免费", Text(Panel + "NoGame/Egg1Btn/Label"));
		Assert.False(Player.Find(Panel + "NoGame/timeLabel").activeSelf);
	}

	// Auto mode breaks all eight by itself; gold eggs stay within the VIP cap, and egg 8 is gold when none is left.
	[Fact]
	public void EightBreaksKeepGoldEggsWithinTheVipCap()
	{
		StartMain();
		Account.goldfish = 10000;
		OpenEggs();
		Player.Click(Panel + "auto");
		// The fixed seed makes the rolls repeatable. The loop stops after 12 rounds or once more
		// than one gold egg (quality 3) remains. Run(6) gives auto mode time to break all eight
		// eggs. With vip 0, each of the first three rounds must leave exactly one gold egg; vip 4
		// afterwards must allow more.
		UnityEngine.Random.InitState(1);
		int gold = 0;
		for (int round = 0; round < 12 && gold <= 1; round++) {
			Account.vip = round < 3 ? 0 : 4;
			Player.Click(Panel + "NoGame/Egg8Btn");
			Player.Click("UI Root/NoticePanel/Notice04/YesBtn");
			Player.Run(6);
			Player.Click(Panel + "InGame/OKBtn");
			Assert.True(Player.Find(Panel + "NoGame").activeSelf);
			gold = Account.eggList.FindAll(q => q == 3).Count;
			if (round < 3) Assert.Equal(1, gold);
		}
		Assert.True(gold > 1);
	}

	[Fact]
	public void OnlyThePlayersFirstBreakGivesTenOfACCat()
	{
		StartMain();
		OpenEggs();
		Player.Click(Panel + "auto");
		// Egg1Btn gives this new save its free first break, and auto mode plays it without a
		// confirm.
		Player.Click(Panel + "NoGame/Egg1Btn");
		Player.Run(1.1f);
		Assert.Equal("hit", Player.Find(Panel + "eggs/egg01/Skeleton").GetComponent<SkeletonAnimation>().state.GetCurrentName(0));
		Assert.Equal("x10", Text(Panel + "ItemPanel/itemReward(Clone)/count"));
		Assert.Equal(CatQuality.C, DataManager.GetInstance().catdata.catsinfo.Find(c => c.catname == Text(Panel + "ItemPanel/itemReward(Clone)/name")).quality);

		Player.Click(Panel + "InGame/OKBtn");
		// A ticket break uses one of the save's three tickets. Its reward must not be ten of a
		// C-quality cat, which only the first break gives.
		Player.Click(Panel + "NoGame/EggTicketBtn");
		Player.Click("UI Root/NoticePanel/Notice04/YesBtn");
		Player.Run(1.5f);
		Assert.Equal(2, Account.eggticket);
		CatInfo cat = DataManager.GetInstance().catdata.catsinfo.Find(c => c.catname == Text(Panel + "ItemPanel/itemReward(Clone)/name"));
		Assert.False(Text(Panel + "ItemPanel/itemReward(Clone)/count") == "x10" && cat != null && cat.quality == CatQuality.C);
	}
}
