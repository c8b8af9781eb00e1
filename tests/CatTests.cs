/*
 * Checks the cat list, the cat detail and the level-select panels. Each test starts the main
 * screen, edits the save through DataManager (a cat's level and bonus, or level stars) and opens a
 * panel by clicking a HUD button. It then reads labels, sprite names, colours, active flags and
 * mesh vertices under that panel. The local Text helper reads a UILabel from a child of a given
 * transform, so the detail checks can use paths relative to the info panel.
 */
using UnityEngine;
using Xunit;

public class CatTests : GameTest
{
	const string Hud = "UI Root/OutSideOperationPanel";
	const string List = "UI Root/Common/CatListPanel(Clone)/chooseOperation";
	const string Match = "UI Root/Common/MatchPanel(Clone)";

	static string Text(Transform t, string path)
	{
		return t.Find(path).GetComponent<UILabel>().text;
	}

	[Fact]
	public void TheCatListShowsThePickedCatsStatsAndLocksSkillsBelowTheirLevel()
	{
		StartMain();
		// The level of 12 and the 3 in add[0] feed the first attribute checked below.
		CatSave cs = DataManager.GetInstance().GetCatSave(5);
		cs.lv = 12;
		cs.add[0] = 3;
		Player.Click(Hud + "/CatBtn");
		Assert.Equal("暹罗", Text(List + "/Cat05/Label"));
		Assert.Equal("???", Text(List + "/Cat02/Label"));
		// The info panel is moved to y 100 before it opens, because the chart's corner heights
		// below are measured from there.
		CatInfoPanel.GetInstance().transform.position = new Vector3(0, 100, 0);
		Player.Click(List + "/Cat05");

		Transform info = CatInfoPanel.GetInstance().transform;
		Assert.True(info.gameObject.activeSelf);
		Transform att = info.Find("CatDetail/Attribute");
		Assert.Equal("等级:12", Text(info, "CatDetail/detail/LvLabel"));
		// 18 + (12 - 1) × 4 × moeLvAdd 1 + 3
		Assert.Equal("65", Text(att, "attLabel01"));
		// 62 is the figure above without the 3 from add[0]: 18 + 44 = 62.
		Assert.Equal("62", Text(att, "attLabel01a"));
		Assert.Equal("总萌力:286", Text(info, "CatDetail/detail/totalmoe"));
		Assert.Equal("等级1", Text(att, "skill/skill2/lvLabel"));
		Assert.Equal("未学会", Text(att, "skill/skill3/lvLabel"));
		Assert.True(att.Find("skill/skill3/unlocklevel").gameObject.activeSelf);
		Assert.True(info.Find("CatDetail/detail/Cat05(Clone)").gameObject.activeSelf);
		// The chart's side corners sit at the centre's height plus their offset times 0.6 × 200 / 250.
		Vector3[] chart = info.Find("_MeshObj").GetComponent<MeshFilter>().mesh.vertices;
		// 0.6 × 200 / 250 = 0.48. Both side corners must match 120 to 3 decimal places.
		Assert.Equal(120f, chart[2].y, 3);
		Assert.Equal(120f, chart[5].y, 3);

		// OK opens the rules, Back closes them, Back again returns to the list, where an unknown cat shows no name and no stats.
		Player.Tap(KeyCode.Return);
		Assert.True(info.Find("rulep/RulePanel").gameObject.activeSelf);
		Player.Tap(KeyCode.Escape);
		Assert.False(info.Find("rulep/RulePanel").gameObject.activeSelf);
		Assert.True(info.gameObject.activeSelf);
		Player.Tap(KeyCode.Escape);
		Assert.False(info.gameObject.activeSelf);
		// Cat02 was the ??? entry in the list. Its detail must also hide the Cat05 model shown
		// before, so the panel clears the previous cat.
		Player.Click(List + "/Cat02");
		Assert.Equal("???", Text(info, "CatDetail/detail/nameLabel"));
		Assert.Equal("未领养", Text(info, "CatDetail/detail/LvLabel"));
		Assert.Equal("?", Text(att, "attLabel01"));
		Assert.False(info.Find("CatDetail/detail/Cat05(Clone)").gameObject.activeSelf);
	}

	[Fact]
	public void ALevelRowShowsItsPersonalityAndStarsAndOpensOnceTheLevelBeforeHasAStar()
	{
		StartMain();
		// Level 1 gets 3 stars and level 2 gets 0. Level 2 therefore opens because level 1 has a
		// star, while level 3 stays blacked out because level 2 has none.
		DataManager.GetInstance().catsavedata.levelstars.AddRange(new[] { 3, 0 });
		Player.Click(Hud + "/MatchBtn");

		Transform first = Player.Find(Match + "/level01").transform;
		Assert.Equal("第1关", Text(first, "bg/levelname"));
		Assert.Equal("boss01", first.Find("bg/headicon").GetComponent<UISprite>().spriteName);
		Assert.Equal("美丽", Text(first, "bg/personal"));
		// The Color32 from GetPersonalityColor32 is converted to Color so that it compares with
		// the label's color.
		Assert.Equal((Color)GameManager.GetPersonalityColor32(Personality.BEAUTIFUL), first.Find("bg/personal").GetComponent<UILabel>().color);
		Assert.Equal("xiaoguanqia_meili", first.Find("di").GetComponent<UISprite>().spriteName);
		Assert.True(first.Find("starlight/3").gameObject.activeSelf);
		Assert.False(first.Find("starlight/4").gameObject.activeSelf);
		Assert.False(Player.Find(Match + "/level02/black").activeSelf);
		// Level 2 is open but has no stars, so none of its stars light.
		Assert.False(Player.Find(Match + "/level02/starlight/1").activeSelf);
		Assert.True(Player.Find(Match + "/level03/black").activeSelf);
		Assert.Equal("10", Text(Match + "/level10/bg/tipnum"));
	}
}
