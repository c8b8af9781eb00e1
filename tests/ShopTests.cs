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
		return DataManager.GetInstance().catsavedata.mysterysave;
	}

	[Fact]
	public void ABoughtOfferIsPaidGrantedAndStaysHiddenAfterReopening()
	{
		StartMain();
		Player.Click(Hud + "/MagicShopBtn");
		Assert.Equal(9, Saved().Count);
		for (int i = 1; i <= 9; i++)
			Assert.True(Player.Find(Slot + i).activeSelf);
		// Offer 3 gives 1000 silverfish for 10 goldfish.
		int slot = Saved().FindIndex(s => s.id == 3) + 1;
		Assert.Equal("银鱼干", Text(Slot + slot + "/name"));
		Assert.Equal("x1000", Text(Slot + slot + "/count"));
		Assert.Equal("10", Text(Slot + slot + "/cost/Label"));

		// The quality 1 cat offer costs 3000 silverfish; a new save has 2000.
		int cat = Saved().FindIndex(s => s.id == 15) + 1;
		Player.Click(Slot + cat);
		Assert.Equal("银鱼干不足", Text("UI Root/NoticePanel/Notice01(Clone)/Label"));
		Assert.True(Player.Find(Slot + cat).activeSelf);

		Player.Click(Slot + slot);
		AccountSave a = DataManager.GetInstance().catsavedata.account;
		Assert.Equal(490, a.goldfish);
		Assert.Equal(3000, a.silverfish);
		Assert.Equal("490", Text(Panel + "/goldfish/Label"));
		Assert.False(Player.Find(Slot + slot).activeSelf);

		Restart();
		StartMain();
		Player.Click(Hud + "/MagicShopBtn");
		Assert.Equal(490, DataManager.GetInstance().catsavedata.account.goldfish);
		for (int i = 1; i <= 9; i++)
			Assert.Equal(i != slot, Player.Find(Slot + i).activeSelf);
	}

	[Fact]
	public void RefreshesAreFreeForVipThenCostATicketThenTenGoldfishAndAreRefusedWhenShort()
	{
		StartMain();
		AccountSave a = DataManager.GetInstance().catsavedata.account;
		a.refreshticket = 1;
		a.goldfish = 10;
		a.vip = 1;
		Player.Click(Hud + "/MagicShopBtn");
		Assert.Equal("1", Text(Panel + "/mianfei1"));
		// The remote goes down from the first offer to the refresh button below the grid.
		for (int i = 0; i < 3; i++)
			Player.Tap(KeyCode.DownArrow);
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
		Player.Tap(KeyCode.Return);
		Player.Tap(KeyCode.Return);
		Assert.Contains(first, Saved());
		Assert.Equal(0, a.goldfish);
	}

	[Fact]
	public void EveryRollSavesNineDistinctOffersWithTargetsOfTheirQuality()
	{
		DataManager data = DataManager.GetInstance();
		data.InitLocalDB(null);
		data.InitSaveData(null);
		List<int> all = new List<int>();
		for (int seed = 0; seed < 30; seed++)
		{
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
