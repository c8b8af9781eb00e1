/*
 * Tests the panel that puts cats into the house scene. Furniture count sets how many cats may be
 * placed, and the remote ticks and unticks icons while the panel enforces the cap. The test reads
 * ticks, the counters, daily mission 3 and the red point. It checks that ticks survive closing the
 * panel and that new furniture raises the cap. The second test reads GetNum and GetNextNum
 * straight from the panel for a table of furniture counts.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class PutCatTests : GameTest
{
	const string Panel = "UI Root/PutCatPanel";
	const string Grid = Panel + "/Scroll View/UIGrid/";

	static bool Tick(string icon)
	{
		// A visible duihao child marks a cat that is placed in the scene.
		return Player.Find(Grid + icon + "/duihao").activeSelf;
	}

	[Fact]
	public void CatsArePlacedUpToTheFurnitureCapRemovedAndStillTickedAfterReopening()
	{
		StartMain();
		DataManager dm = DataManager.GetInstance();
		// Levels 5, 2 and 3 order the icons by quality, then by level, so Cat01 is cat 4 and Cat05
		// stays hidden.
		dm.GetCatSave(2).lv = 3;
		dm.GetCatSave(3).lv = 2;
		dm.GetCatSave(4).lv = 5;
		Player.Click("UI Root/OutSideOperationPanel/HouseBtn");
		Player.Click("UI Root/HouseOperationPanel/PutCatBtn");
		// 4 pieces of furniture allow 2 cats; icons follow quality, then level: cats 4, 3, 2, 1
		Assert.Equal("[42220CFF]([FF5249FF]0[42220CFF]/2)", Text(Panel + "/info"));
		Assert.Equal("[42220CFF]拥有家具[FF5249FF]4[42220CFF]个，可最多放置[FF5249FF]2[42220CFF]只猫咪", Text(Panel + "/des"));
		Assert.Equal("等级5", Text(Grid + "Cat01/lvLabel"));
		Assert.False(Player.Find(Grid + "Cat05").activeSelf);

		// Return ticks Cat01, then Cat02. The third Return hits the cap of 2, shows the toast, and
		// leaves cat 2 (Cat03) unplaced.
		Player.Tap(KeyCode.Return);
		Player.Tap(KeyCode.RightArrow);
		Player.Tap(KeyCode.Return);
		Player.Tap(KeyCode.RightArrow);
		Player.Tap(KeyCode.Return);
		Assert.Equal(new List<string> { "已经不能再放置猫咪了" }, Toasts());
		Assert.Equal(new bool[] { true, true, false }, new bool[] { Tick("Cat01"), Tick("Cat02"), Tick("Cat03") });
		Assert.False(dm.GetCatSave(2).putinscene);
		// Placing counts daily mission 3 once, and the red point goes off when no more cats can be
		// placed.
		Assert.Equal(1, dm.GetDailySave(3).currentcount);
		Assert.False(Player.Find("UI Root/HouseOperationPanel/PutCatBtn/redpoint").activeSelf);

		// Unticking Cat02 removes cat 3 from the scene: the counter drops to 1/2 and the red point
		// returns.
		Player.Tap(KeyCode.LeftArrow);
		Player.Tap(KeyCode.Return);
		Assert.False(dm.GetCatSave(3).putinscene);
		Assert.Equal(1, House.GetInstance().scene1cat.Count);
		Assert.Equal("[42220CFF]([FF5249FF]1[42220CFF]/2)", Text(Panel + "/info"));
		Assert.True(Player.Find("UI Root/HouseOperationPanel/PutCatBtn/redpoint").activeSelf);

		Player.Tap(KeyCode.Escape);
		Assert.False(Player.Find(Panel).activeSelf);
		// Escape closes only this panel, and the house menu stays raised.
		Assert.True(HouseOperationPanel.GetInstance().menu.up);
		Player.Click("UI Root/HouseOperationPanel/PutCatBtn");
		Assert.Equal(new bool[] { true, false }, new bool[] { Tick("Cat01"), Tick("Cat02") });

		// A fifth piece of furniture (as an egg gives it) raises the cap shown and the cap enforced alike.
		Player.Tap(KeyCode.Escape);
		// A fifth piece of furniture lifts the cap to 3, so Cat03 can now be ticked but Cat04
		// cannot.
		dm.GetReward(RewardType.FURNITURE, 5, 1);
		Player.Click("UI Root/HouseOperationPanel/PutCatBtn");
		Assert.Equal("[42220CFF]([FF5249FF]1[42220CFF]/3)", Text(Panel + "/info"));
		Player.Tap(KeyCode.Return);
		Player.Tap(KeyCode.RightArrow);
		Player.Tap(KeyCode.Return);
		Assert.Equal(new bool[] { true, true, true }, new bool[] { Tick("Cat01"), Tick("Cat02"), Tick("Cat03") });
		Player.Tap(KeyCode.RightArrow);
		Player.Tap(KeyCode.Return);
		Assert.False(Tick("Cat04"));
	}

	[Fact]
	public void TheCapAndTheFurnitureToTheNextStepChangeAtEachBoundary()
	{
		PutCatPanel p = PutCatPanel.GetInstance();
		// Each column pairs a furniture count with its cap and the pieces still needed for the
		// next step. For example, 5 pieces allow 3 cats with 4 more needed, and 9 pieces allow 4
		// with 4 more. At 18 the cap is 7 with 0 left to the next step, and 19 returns 0 and -1.
		int[] furn = { 0, 1, 2, 4, 5, 8, 9, 12, 13, 15, 16, 17, 18, 19 };
		int[] cap = { 0, 1, 2, 2, 3, 3, 4, 4, 5, 5, 6, 6, 7, 0 };
		int[] next = { 1, 1, 3, 1, 4, 1, 4, 1, 3, 1, 2, 1, 0, -1 };
		Assert.Equal(cap, System.Array.ConvertAll(furn, p.GetNum));
		Assert.Equal(next, System.Array.ConvertAll(furn, p.GetNextNum));
	}
}
