/*
 * Tests the magic shop by remote: the offers in mysterysave, paying for and hiding bought offers,
 * and how focus skips hidden slots. It also covers refreshes that cost free uses, tickets or
 * goldfish, and what survives a restart. Slot numbers are 1-based, so Slot + 4 shows the fourth
 * saved offer. The last test rolls the shop for 30 seeds without the UI and checks every roll's
 * ids, order and target qualities.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ShopTests : GameTest
{
	const string Hud = "UI Root/OutSideOperationPanel";
	const string Panel = "UI Root/Common/MagicShopPanel(Clone)";
	const string Slot = Panel + "/ltemList/Scroll View/UIGrid/shopitem";
	const string Notice = "UI Root/NoticePanel/Notice04";

	static List<MysterySave> Saved()
	{
		// The live saved list: changes made here reach the panel on its next Ref.
		return DataManager.GetInstance().catsavedata.mysterysave;
	}

	[Fact]
	public void BoughtOffersArePaidGrantedCountedAndStayHiddenAndTheRemoteStepsOverThem()
	{
		StartMain();
		Player.Click(Hud + "/MagicShopBtn");
		// The first roll: the quality 1 cat offer first, then 2 1 / 3 8 5 / 7 11 12, the refresh button below.
		Assert.Equal(new[] { 15, 2, 1, 3, 8, 5, 7, 11, 12 }, Saved().ConvertAll(s => s.id));
		for (int i = 1; i <= 9; i++)
			Assert.True(Player.Find(Slot + i).activeSelf);
		// Offer 3 gives 1000 silverfish for 10 goldfish.
		Assert.Equal("银鱼干", Text(Slot + 4 + "/name"));
		Assert.Equal("x1000", Text(Slot + 4 + "/count"));
		Assert.Equal("10", Text(Slot + 4 + "/cost/Label"));
		// Ref redraws all nine slots from the saved offers.
		Saved()[8].id = 13;
		MagicShopPanel.GetInstance().Ref();
		Assert.Equal("15", Text(Slot + 9 + "/cost/Label"));

		// The cat offer costs 3000 silverfish; a new save has 2000.
		Player.Tap(KeyCode.Return);
		Assert.Equal("银鱼干不足", Text("UI Root/NoticePanel/Notice01(Clone)/Label"));
		Assert.True(Player.Find(Slot + 1).activeSelf);

		// Down moves from slot 1 to slot 4 in a grid three wide. Buying offer 3 takes 500 to 490
		// goldfish and 2000 to 3000 silverfish, and hides the slot.
		Player.Tap(KeyCode.DownArrow);
		Player.Tap(KeyCode.Return);
		AccountSave a = DataManager.GetInstance().catsavedata.account;
		Assert.Equal(490, a.goldfish);
		Assert.Equal(3000, a.silverfish);
		Assert.Equal("490", Text(Panel + "/goldfish/Label"));
		Assert.False(Player.Find(Slot + 4).activeSelf);
		// The shop mission (type 19) is done with the first purchase.
		Assert.Equal(1, DataManager.GetInstance().GetDailySave(4).currentcount);
		Assert.True(Player.Find(Hud + "/JiangliPanelBtn/redpoint").activeSelf);

		// Offer 8 costs 50, taking 490 to 440. Focus then rests on slot 6; Left finds only hidden
		// slots in that row, and Right finds nothing past it.
		Player.Tap(KeyCode.RightArrow);
		Player.Tap(KeyCode.Return);
		Assert.Equal(440, a.goldfish);
		Assert.False(Player.Find(Slot + 5).activeSelf);
		Player.Tap(KeyCode.LeftArrow);
		Assert.Equal("shopitem6", UIControl.NowShowControlUITV.nowBtn.name);
		Player.Tap(KeyCode.RightArrow);
		Assert.Equal("shopitem6", UIControl.NowShowControlUITV.nowBtn.name);

		// After a restart the paid goldfish and the hidden slots 4 and 5 come back from the save.
		Restart();
		StartMain();
		Player.Click(Hud + "/MagicShopBtn");
		Assert.Equal(440, DataManager.GetInstance().catsavedata.account.goldfish);
		for (int i = 1; i <= 9; i++)
			Assert.Equal(i != 4 && i != 5, Player.Find(Slot + i).activeSelf);
	}

	[Fact]
	public void RefreshesAreFreeForVipThenCostATicketThenTenGoldfishAndAreRefusedWhenShort()
	{
		StartMain();
		AccountSave a = DataManager.GetInstance().catsavedata.account;
		a.refreshticket = 1;
		a.goldfish = 10;
		// vip 1 gives one free refresh. Refreshes use the free one first, then the single ticket,
		// then 10 goldfish after a confirm.
		a.vip = 1;
		Player.Click(Hud + "/MagicShopBtn");
		Assert.Equal("1", Text(Panel + "/mianfei1"));
		// The remote goes down from the first offer to the refresh button below the grid.
		for (int i = 0; i < 3; i++)
			Player.Tap(KeyCode.DownArrow);
		// A refresh replaces the saved objects, so losing this reference shows that a new roll
		// happened.
		MysterySave first = Saved()[0];

		Player.Tap(KeyCode.Return);
		Assert.DoesNotContain(first, Saved());
		Assert.Equal(1, a.freemysterycount);
		Assert.Equal(1, a.refreshticket);
		Assert.Equal("0", Text(Panel + "/mianfei1"));

		first = Saved()[0];
		Player.Tap(KeyCode.Return);
		Assert.DoesNotContain(first, Saved());
		Assert.Equal(0, a.refreshticket);
		Assert.Equal("0", Text(Panel + "/refreshticket/Label"));

		first = Saved()[0];
		Player.Tap(KeyCode.Return);
		Assert.True(Player.Find(Notice).activeSelf);
		Assert.Equal("10", Text(Notice + "/cost/Label"));
		Assert.Contains(first, Saved());
		Player.Tap(KeyCode.Return);
		Assert.DoesNotContain(first, Saved());
		Assert.Equal(0, a.goldfish);

		first = Saved()[0];
		// With no goldfish left, the confirmed refresh is refused and the offers stay.
		Player.Tap(KeyCode.Return);
		Player.Tap(KeyCode.Return);
		Assert.Contains(first, Saved());
		Assert.Equal(0, a.goldfish);
	}

	[Fact]
	public void EveryRollSavesNineDistinctOffersWithTargetsOfTheirQuality()
	{
		DataManager data = DataManager.GetInstance();
		// The manager is prepared without the UI, because ResetShop reads offers and targets from
		// it.
		data.InitLocalDB(null);
		data.InitSaveData(null);
		List<int> all = new List<int>();
		for (int seed = 0; seed < 30; seed++)
		{
			// Each seed gives a repeatable roll. It must have nine distinct unbought offers in
			// non-decreasing BiaoQian, and cat and nut targets must match their offer's quality.
			UnityEngine.Random.InitState(seed);
			MagicShopPanel.GetInstance().ResetShop();
			List<int> ids = new List<int>();
			foreach (MysterySave s in Saved())
			{
				Mystery m = data.GetMystery(s.id);
				Assert.DoesNotContain(s.id, ids);
				Assert.Equal(0, s.hasBuy);
				if (ids.Count > 0)
					Assert.True(data.GetMystery(ids[ids.Count - 1]).BiaoQian <= m.BiaoQian);
				if (m.rewardtype == RewardType.CAT)
					Assert.Equal(m.quailty, (int)data.GetCat(s.targetid).quality);
				if (m.rewardtype == RewardType.NUT)
					Assert.Equal(m.quailty, (int)data.catdata.nutsinfo.Find(n => n.id == s.targetid).quality);
				ids.Add(s.id);
			}
			Assert.Equal(9, ids.Count);
			all.AddRange(ids);
		}
		// Every roll has a quality 1 cat offer; some have one of quality 2 or 3 beside it.
		Assert.Equal(30, all.FindAll(id => id == 15).Count);
		Assert.Contains(16, all);
		Assert.Contains(17, all);
	}
}
