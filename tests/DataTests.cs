/*
 * Tests DataManager directly, with no UI. Each test rebuilds the singleton through Load, changes
 * the account, eggs, shop offers, activities, rewards or daily missions, and often reloads to
 * check what reached the save file under dataPath. Load always calls InitLocalDB before
 * InitSaveData, the order every test here uses. The counts asserted against a new save (500
 * goldfish, 2000 silverfish, two refresh tickets) are the baseline the later arithmetic starts
 * from.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using Xunit;

public class DataTests : GameTest
{
	static DataManager Load()
	{
		// Clearing the private static _instance makes GetInstance build a new manager, so a second
		// Load reads back what was written to disk instead of the objects still in memory.
		typeof(DataManager).GetField("_instance", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).SetValue(null, null);
		DataManager dm = DataManager.GetInstance();
		dm.InitLocalDB(null);
		dm.InitSaveData(null);
		return dm;
	}

	[Fact]
	public void NewSaveAndChangesSurviveReopen()
	{
		DataManager dm = Load();
		Assert.Equal(1, dm.GetCatCount());
		Assert.Equal(500, dm.catsavedata.account.goldfish);
		Assert.Equal(8, dm.catsavedata.account.eggList.Count);
		dm.SetSoundOn();
		// The first argument is a 1-based slot: slot 2 is read back as eggList[1] holding quality
		// 3.
		dm.SetNewEgg(2, 3);
		// After the reload the third argument is the targetid of the first saved offer.
		dm.AddShop(5, 0, 3);
		dm = Load();
		Assert.Equal(0, dm.GetSoundOn());
		Assert.Equal(3, dm.catsavedata.account.eggList[1]);
		Assert.Equal(3, dm.catsavedata.mysterysave[0].targetid);
		Assert.True(System.IO.File.Exists(System.IO.Path.Combine(dataPath, "SaveData.db")));
	}

	/// <summary>
	/// Builds an activity with one condition and one NUT reward (target 19) whose count equals the
	/// condition, so a merged tier's conditions and reward counts can be matched against each
	/// other.
	/// </summary>
	static ActivityList Tier(int type, int id, int condition)
	{
		ActivityList a = new ActivityList();
		a.name = "tier";
		a.type = type;
		a.id = id;
		a.status = 1;
		a.conditions = new List<int> { condition };
		rewardInfo r = new rewardInfo();
		r.type = RewardType.NUT;
		r.targetid = 19;
		r.count = condition;
		a.rewardList = new List<List<rewardInfo>> { new List<rewardInfo> { r } };
		a.start_time = "2026-12-14 00:00:00";
		a.end_time = "2026-12-20 23:59:59";
		return a;
	}

	[Fact]
	public void LocalActivityTableCreateFillLoadDeleteDrop()
	{
		DataManager dm = Load();
		Dictionary<int, ActivityList> lists = new Dictionary<int, ActivityList>();
		Assert.False(dm.isHaveTableInTheSaveData("LocalActivity"));
		dm.CreatLocalActivityTable();
		Assert.True(dm.isHaveTableInTheSaveData("LocalActivity"));
		// lists is reused for every load; the Single assert after the delete shows that each load
		// replaces what an earlier load put there.
		Assert.False(dm.TryLoadLocalActivityTable(lists));
		dm.InsertLocalActivityTable(Tier(2, 1, 6));
		dm.InsertLocalActivityTable(Tier(3, 5, 20));
		dm.InsertLocalActivityTable(Tier(2, 2, 10));
		// Rows of the same type merge: the two type 2 rows become lists[0] with conditions 6 and
		// 10 in insert order, the id of the last row and a second reward tier of 10. The type 3
		// row becomes lists[1], so three rows give two entries keyed 0 and 1.
		Assert.True(dm.TryLoadLocalActivityTable(lists));
		Assert.Equal(2, lists.Count);
		Assert.Equal(new List<int> { 6, 10 }, lists[0].conditions);
		Assert.Equal(2, lists[0].id);
		Assert.Equal(10, lists[0].rewardList[1][0].count);
		Assert.Equal(RewardType.NUT, lists[0].rewardList[1][0].type);
		Assert.Equal("2026-12-20 23:59:59", lists[1].end_time);
		// The argument is matched against type, so both type 2 rows go and the type 3 entry moves
		// up to key 0.
		dm.DeleteLocalActivityTable(2);
		Assert.True(dm.TryLoadLocalActivityTable(lists));
		Assert.Single(lists);
		Assert.Equal(3, lists[0].type);
		dm.DeleteTableInTheSaveData("LocalActivity");
		Assert.False(dm.isHaveTableInTheSaveData("LocalActivity"));
		Assert.False(dm.TryLoadLocalActivityTable(lists));
	}

	[Fact]
	public void IsMoneyEnoughChecksPaysAndRefuses()
	{
		AccountSave a = Load().catsavedata.account;
		// With false the check does not pay (500 stays). The default call deducts 100 to leave
		// 400. A request for 401 is then refused without any charge, and the save's two refresh
		// tickets cannot cover 3. The final Load shows that the payment was saved.
		Assert.True(GameManager.IsMoneyEnough(CostType.GOLDFISH, 100, false));
		Assert.Equal(500, a.goldfish);
		Assert.True(GameManager.IsMoneyEnough(CostType.GOLDFISH, 100));
		Assert.Equal(400, a.goldfish);
		Assert.False(GameManager.IsMoneyEnough(CostType.GOLDFISH, 401));
		Assert.False(GameManager.IsMoneyEnough(CostType.REFRESHTICKET, 3, true));
		Assert.Equal(400, a.goldfish);
		Assert.Equal(2, a.refreshticket);
		Assert.Equal(400, Load().catsavedata.account.goldfish);
	}

	[Fact]
	public void GetRewardGrantsEveryKind()
	{
		DataManager dm = Load();
		AccountSave a = dm.catsavedata.account;
		dm.GetReward(RewardType.GOLDFISH, 0, 10);
		dm.GetReward(RewardType.SILVERFISH, 0, 10);
		dm.GetReward(RewardType.CAN, 0, 1);
		dm.GetReward(RewardType.ROPE, 0, 1);
		dm.GetReward(RewardType.EGGTICKET, 0, 1);
		dm.GetReward(RewardType.REFRESHTICKET, 0, 1);
		dm.GetReward(RewardType.LIVENESS, 0, 5);
		dm.GetReward(RewardType.ACOUNTTOYGROUP, 0, 2);
		dm.GetReward(RewardType.ACCOUNTTOY01, 0, 1);
		dm.GetReward(RewardType.NUT, 19, 3);
		dm.GetReward(RewardType.FURNITURE, 6, 1);
		// Each expected total minus its grant gives the new-save value: goldfish 500, silverfish
		// 2000, can 10, rope 5, eggticket 3, refreshticket 2. The toy group grant of 2 adds to all
		// three toys, and ACCOUNTTOY01 adds one more to toy01.
		Assert.Equal(new int[] { 510, 2010, 11, 6, 4, 3, 5, 3, 2, 2 }, new int[] { a.goldfish, a.silverfish, a.can, a.rope, a.eggticket, a.refreshticket, a.liveness, a.toy01, a.toy02, a.toy03 });
		Assert.Equal(3, dm.catsavedata.nutssave[19]);
		Assert.Equal(1, dm.catsavedata.furnituresave.Find(f => f.id == 6).lv);
		// Ten points adopt cat 2 at level 1. Another 25 give a total of 35, read back as level 3
		// with favor 5, which fits ten points per level.
		dm.GetReward(RewardType.CAT, 2, 10);
		Assert.Equal(1, dm.GetCatSave(2).lv);
		dm.GetReward(RewardType.CAT, 2, 25);
		Assert.Equal(new int[] { 3, 5 }, new int[] { dm.GetCatSave(2).lv, dm.GetCatSave(2).favor });
		// With the extra arguments true and 0, the grant leaves favor where it was.
		dm.GetReward(RewardType.CAT, 2, 10, true, 0);
		Assert.Equal(5, dm.GetCatSave(2).favor);
		dm.GetReward(RewardType.RANDOMCATA, 0, 1);
		// Three cats: the new-save cat, cat 2, and one A-quality cat adopted at level 1 by the
		// random grant.
		Assert.Equal(3, dm.GetCatCount());
		Assert.Contains(dm.catsavedata.catssave, c => c.lv == 1 && dm.GetCat(c.id).quality == CatQuality.A);
		rewardInfo egg = dm.randomLuckyItem(3);
		Assert.True(egg.count > 0);
	}

	[Fact]
	public void DailyMissionCountsUpAndIsTakenOnce()
	{
		DataManager dm = Load();
		Assert.Equal(7, dm.catsavedata.dailybagssave.Count);
		// Counting by 1 gives 1. Adding 8 then stops at 3 instead of 9, so the count is capped.
		// The second take changes nothing: taken stays 1 and liveness is granted once.
		dm.DailyCount(1);
		Assert.Equal(1, dm.GetDailySave(1).currentcount);
		dm.DailyCount(1, 8);
		Assert.Equal(3, dm.GetDailySave(1).currentcount);
		dm.DailyBagTaken(1);
		dm.DailyBagTaken(1);
		Assert.Equal(1, dm.GetDailySave(1).taken);
		Assert.Equal(10, dm.catsavedata.account.liveness);
		// Saving a past day makes the next load start a new day, which clears the taken flag.
		dm.catsavedata.account.day = "2000-01-01";
		dm.Save();
		dm = Load();
		Assert.Equal(0, dm.GetDailySave(1).taken);
	}

	[Fact]
	public void SaveJsonRoundTripsThroughGetSaveFromNet()
	{
		DataManager dm = Load();
		dm.SetSaveAccount("wx_10001");
		dm.SetWeekCardEndTime();
		dm.GetReward(RewardType.CAT, 3, 1);
		// The save goes through JSON as a cloud reply would. GetSaveFromNet must return a separate
		// object with identical JSON, and RestoreSave must write the copy to disk so a fresh Load
		// sees goldfish 1.
		JsonData cloud = JsonMapper.ToObject(JsonMapper.ToJson(dm.catsavedata));
		CatSaveData copy = dm.GetSaveFromNet(cloud);
		Assert.NotSame(dm.catsavedata, copy);
		Assert.Equal(JsonMapper.ToJson(dm.catsavedata), JsonMapper.ToJson(copy));
		copy.account.goldfish = 1;
		dm.RestoreSave(JsonMapper.ToObject(JsonMapper.ToJson(copy)));
		Assert.Equal(1, Load().catsavedata.account.goldfish);
	}
}
