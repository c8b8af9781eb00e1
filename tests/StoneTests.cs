/*
 * Drives the stone-scissors-cloth mini game through the simulated player. OpenAndChoose starts the
 * main scene, opens the game from the HUD, fixes the random seed and confirms the first cat whose
 * level is above zero. The tests then play rounds with key taps and timed runs, and Banner reads
 * which result sprite is showing after each one. The match test checks that history against the
 * sound, sprites, notice, saves and hearts. The rule test reaches the private pk and losepk
 * through reflection, and the close test checks what the exit dialog does to time scale and focus.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class StoneTests : GameTest
{
	const string Hud = "UI Root/OutSideOperationPanel";
	const string Panel = "UI Root/Common/GamePanel(Clone)";
	const string Gaming = Panel + "/StonePanel(Clone)/Gaming(Clone)";
	const string Notice = "UI Root/NoticePanel";

	// The game opened from the HUD and the first owned cat chosen with the remote.
	CatInfo OpenAndChoose(int seed)
	{
		StartMain();
		Player.Click(Hud + "/GameBtn");
		// Seeding before the confirming tap makes the opponent's hands repeatable, so the draw
		// pattern in the match test depends on the seed passed in.
		UnityEngine.Random.InitState(seed);
		Player.Tap(KeyCode.Return);
		// Find returns null when no saved cat has a level above zero, and first.id would then
		// throw.
		CatSave first = DataManager.GetInstance().catsavedata.catssave.Find(c => c.lv > 0);
		return DataManager.GetInstance().GetCat(first.id);
	}

	/// <summary>
	/// Checks win, then lose, then draw, and returns an empty string while no banner is active,
	/// such as mid-round or while time is paused.
	/// </summary>
	static string Banner()
	{
		if (Player.Find(Gaming + "/Self/win").activeSelf) return "W";
		if (Player.Find(Gaming + "/Self/lose").activeSelf) return "L";
		return Player.Find(Gaming + "/draw").activeSelf ? "D" : "";
	}

	[Fact]
	public void AMatchRunsUntilThreeDecisiveRoundsAndCountsTheResult()
	{
		CatInfo cat = OpenAndChoose(2);
		Assert.Equal(cat.catname, Text(Panel + "/StonePanel(Clone)/detail/name"));
		int mission = DataManager.GetInstance().catdata.dailymissions.Find(m => m.type == 15).id;
		string results = "";
		// Draws don't count toward the three rounds: "WDL" is length 2 once D is removed, so the
		// loop plays until three non-draw results are stored.
		while (results.Replace("D", "").Length < 3)
		{
			// Clearing lastSound lets the assertion below see only this round's sound, which must
			// be the cat's sound on a win and null otherwise.
			SoundManager.GetInstance().lastSound = null;
			Player.Tap(KeyCode.Return);
			// Stone is chosen; Scissors is ignored while the round plays.
			Player.Tap(KeyCode.RightArrow);
			Player.Tap(KeyCode.Return);
			Player.Tap(KeyCode.LeftArrow);
			Player.Run(3f);
			string banner = Banner();
			results += banner;
			Assert.Equal(banner == "W" ? cat.soundname : null, SoundManager.GetInstance().lastSound);
			Assert.Equal("quantou", Player.Find(Gaming + "/Self/attack").GetComponent<UISprite>().spriteName);
			Player.Run(1f);
		}
		// With this seed the round after the draw would draw again without the rule.
		Assert.Contains("D", results);
		Assert.DoesNotContain("DD", results);
		// Gives the match time to close after its last round before the outcome is checked.
		Player.Run(1.1f);

		// Splitting on 'W' yields one piece more than the wins: "WDLW" gives "", "DL" and "", so 2
		// wins.
		int wins = results.Split('W').Length - 1;
		Assert.False(Player.Find(Gaming).activeSelf);
		Assert.Equal(cat.catname + "赢了" + wins + "局", Text(Notice + "/NoticeGame01/Label"));
		// Two wins out of three decisive rounds add exactly one match win to the cat's save.
		Assert.Equal(wins >= 2 ? 1 : 0, DataManager.GetInstance().GetCatSave(cat.id).totalwin);
		Assert.Equal(1, DataManager.GetInstance().GetDailySave(mission).currentcount);
		Assert.Equal("胜场:" + (wins >= 2 ? 1 : 0), Text(Panel + "/StonePanel(Clone)/detail/totalwin"));
		string decisive = results.Replace("D", "");
		// Round i marks check i with the win or loss sprite, and the opponent keeps hearts 1 to 3
		// minus wins, so two wins leave only heart1.
		for (int i = 1; i <= 3; i++)
		{
			Assert.Equal(decisive[i - 1] == 'W' ? "duigou" : "cha", Player.Find(Gaming + "/Self/check" + i + "/Sprite").GetComponent<UISprite>().spriteName);
			Assert.Equal(i <= 3 - wins, Player.Find(Gaming + "/Them/heart" + i).activeSelf);
		}
	}

	[Fact]
	public void StoneBeatsScissorsScissorsBeatClothClothBeatsStone()
	{
		MethodInfo pk = typeof(StoneScissors).GetMethod("pk", BindingFlags.NonPublic | BindingFlags.Instance);
		StoneType[] hands = { StoneType.Stone, StoneType.Scissors, StoneType.Cloth };
		// Row i holds hand i against each hand in the same order, as the first letter of the
		// result's name; Stone against Scissors gives 'W'.
		string[] expected = { "DWL", "LDW", "WLD" };
		for (int i = 0; i < 3; i++)
		{
			for (int j = 0; j < 3; j++)
			{
				// Reflection is needed because pk is a private instance method of StoneScissors.
				GameResult r = (GameResult)pk.Invoke(StoneScissors.GetInstance(), new object[] { hands[i], hands[j] });
				Assert.Equal(expected[i][j], r.ToString()[0]);
			}
		}
		// After a draw the opponent takes the hand that loses to the player's.
		MethodInfo losepk = typeof(StoneScissors).GetMethod("losepk", BindingFlags.NonPublic | BindingFlags.Instance);
		foreach (StoneType my in hands)
			Assert.Equal(GameResult.WIN, pk.Invoke(StoneScissors.GetInstance(), new object[] { my, losepk.Invoke(StoneScissors.GetInstance(), new object[] { my }) }));
	}

	[Fact]
	public void CloseStopsTimeUntilNoResumesTheRoundOrYesReturnsToTheChooser()
	{
		OpenAndChoose(1);
		Player.Tap(KeyCode.Return);
		Player.Tap(KeyCode.Escape);
		// With time scale at zero, the five seconds run below can't finish the round, so no banner
		// appears.
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal("是否退出游戏", Text(Notice + "/Notice04/Label"));
		Player.Run(5f);
		Assert.Equal("", Banner());

		// No restores normal time, and the round started before the pause then ends within about
		// three seconds.
		Player.Click(Notice + "/Notice04/NoBtn");
		Assert.Equal(1f, Time.timeScale);
		Player.Run(3.1f);
		Assert.NotEqual("", Banner());

		Player.Tap(KeyCode.Escape);
		// Yes also restores time, hides the game view and shows the cat chooser, with focus back
		// on the game panel's remote control.
		Player.Click(Notice + "/Notice04/YesBtn");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Player.Find(Gaming).activeSelf);
		Assert.True(Player.Find(Panel + "/StonePanel(Clone)/ChooseCat").activeSelf);
		Assert.Same(Player.Find(Panel).GetComponent<ControlUITV>(), UIControl.NowShowControlUITV);
	}
}
