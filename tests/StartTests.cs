/*
 * Tests the start scene and the first moments in the main scene. The start scene covers
 * announcements, the privacy policy, the any-key start for bound saves or the internal network,
 * and loading into the HUD. A channel, an internal-network flag or a server URL is set through
 * environment variables before Launch. announcements.json is rewritten and restored around the
 * test that needs an empty announcement. The last test follows the house menu's slide and idle
 * sleep.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StartTests : GameTest
{
	public StartTests()
	{
		// xUnit builds a new instance for every test, so each one starts with the server running.
		StartServer();
	}

	static void Launch()
	{
		Scenes.RegisterAll();
		SceneManager.LoadScene(Scenes.StartScene);
	}

	[Fact]
	public void OkClosesTheAnnouncementThenStartLoadsMainWithItsHud()
	{
		Launch();
		// Until advances frames until the announcement appears. The first Return closes it, and
		// the second starts loading.
		Until(() => Shown("StartMenu/notice"));
		Assert.Equal("更新公告", Text("StartMenu/notice/Scroll View/title01"));
		Assert.True(Shown("StartMenu/notice/OkBtn"));
		Player.Tap(KeyCode.Return);
		Assert.False(Shown("StartMenu/notice"));

		Player.Tap(KeyCode.Return);
		Assert.True(Shown("StartMenu/loading"));
		Player.Run(2f);
		Assert.InRange(StartMenu.GetInstance().progressSlider.value, 0.3f, 1f);
		Player.Run(3f);

		// The start menu is destroyed by the time the main scene is up; a destroyed Unity object
		// compares as false.
		Assert.False(StartMenu.GetInstance());
		Assert.True(Shown("UI Root/OutSideOperationPanel/EggBtn"));
		Assert.False(Shown("UI Root/HouseOperationPanel"));
		Assert.Same(Player.Find("UI Root/OutSideOperationPanel").GetComponent<ControlUITV>(), UIControl.NowShowControlUITV);
		Player.Click("UI Root/OutSideOperationPanel/TopMatchBtn");
		// The matching button stays closed until four cats are owned.
		Assert.Equal("拥有4只猫咪后开放", Text("UI Root/NoticePanel/Notice01(Clone)/Label"));
	}

	// An announcement that cannot be shown leaves the remote to the menu at once.
	[Fact]
	public void AnAnnouncementWithoutContentHandsTheRemoteToTheMenu()
	{
		string file = System.IO.Path.Combine(AppContext.BaseDirectory, "announcements.json");
		string kept = System.IO.File.ReadAllText(file);
		System.IO.File.WriteAllText(file, "[{\"title\":\"更新公告\"}]");
		try
		{
			Launch();
			Until(() => !StartMenu.GetInstance().loadingPanel.activeSelf);
		}
		finally
		{
			// The original announcements are written back even if Launch or Until throws.
			System.IO.File.WriteAllText(file, kept);
		}
		Assert.False(Shown("StartMenu/notice"));
		Assert.Same(StartMenu.GetInstance().GetComponent<ControlUITV>(), StartMenu.GetInstance().controlTV);
	}

	// On andTV the privacy policy must be paged to its end on the first start; its button reopens it ready to close.
	[Fact]
	public void ThePrivacyPolicyPagesToItsEndBeforeOkAndItsButtonReopensIt()
	{
		Environment.SetEnvironmentVariable("GSDK_CHANNEL", "andTV");
		Launch();
		Until(() => Shown("StartMenu/notice"));
		Assert.Equal("隐私政策", Text("StartMenu/notice/Scroll View/title01"));
		UIScrollBar bar = Player.Find("StartMenu/notice/scrollbar/Sprite_s").GetComponent<UIScrollBar>();

		Player.Tap(KeyCode.Escape);
		Assert.Equal("请先继续往下完成阅读", Text("StartMenu/NoticePanel/Notice04/Label"));
		Player.Tap(KeyCode.Return);
		Assert.False(Shown("StartMenu/NoticePanel/Notice04"));
		Player.Run(1.5f);
		// page is the scroll fraction that one step moves. OK appears with the step that reaches
		// the end: for example, 0.3 gives ceil(3.33) = 4 pages. Up then goes back one step, to
		// (pages - 1) * page.
		float page = bar.value;
		Assert.InRange(page, 0.01f, 0.5f);
		int pages = 1;
		for (; pages < 20 && !Shown("StartMenu/notice/OkBtn"); pages++)
		{
			Player.Tap(KeyCode.DownArrow);
			Player.Run(1.5f);
		}
		Assert.Equal(1f, bar.value);
		// OK appears with the page that reaches the end, not before.
		Assert.Equal((int)Math.Ceiling(1 / page), pages);
		Player.Tap(KeyCode.UpArrow);
		Player.Run(1.5f);
		Assert.Equal((pages - 1) * page, bar.value, 3);
		Player.Tap(KeyCode.Escape);
		Assert.False(Shown("StartMenu/notice"));

		Restart();
		Launch();
		Until(() => Shown("StartMenu/notice"));
		// On this second start, Return first closes the notice. Left and Return then reopen the
		// policy with OK already shown.
		Player.Tap(KeyCode.Return);
		Player.Tap(KeyCode.LeftArrow);
		Player.Tap(KeyCode.Return);
		Assert.Equal("隐私政策", Text("StartMenu/notice/Scroll View/title01"));
		Assert.True(Shown("StartMenu/notice/OkBtn"));
		Player.Tap(KeyCode.Escape);
		Assert.False(Shown("StartMenu/notice"));
	}

	[Theory]
	[InlineData(false, "0", false)]
	[InlineData(true, "0", true)]
	[InlineData(false, "1", true)]
	public void BoundSavesAndTheInternalNetworkStartOnAnyKey(bool bound, string internalNetwork, bool anyKey)
	{
		// Port 1 makes every server request fail. The start screen shows the any-key prompt only
		// for a bound save or for internal network 1, and then any key, even Left, starts loading.
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://127.0.0.1:1/");
		Environment.SetEnvironmentVariable("GSDK_INTERNAL_NETWORK", internalNetwork);
		if (bound)
		{
			DataManager.GetInstance().InitLocalDB(null);
			DataManager.GetInstance().InitSaveData(null);
			DataManager.GetInstance().SetSaveAccount("wx_10001");
			DataManager.GetInstance().SetSaveID(3);
		}
		Launch();
		Until(() => StartMenu.GetInstance().controlTV == StartMenu.GetInstance().GetComponent<ControlUITV>());

		Assert.Equal(anyKey, Shown("StartMenu/starting/Btn"));
		Assert.Equal(anyKey, Shown("StartMenu/starting/Label_renyi"));
		Assert.Equal(!anyKey, Shown("StartMenu/starting/startBtn"));
		Assert.Equal(!anyKey, Shown("StartMenu/starting/findbackBtn"));
		Player.Tap(KeyCode.LeftArrow);
		Assert.Equal(anyKey, Shown("StartMenu/loading"));
	}

	[Fact]
	public void TheHouseBarsMenuSlidesUpOnAKeyAndSleepsWhenIdle()
	{
		StartMain();
		Player.Click("UI Root/OutSideOperationPanel/HouseBtn");
		// House mode hides the outside HUD.
		Assert.Equal(GameMode.HOUSE, GameManager.gamemode);
		Assert.False(Shown("UI Root/OutSideOperationPanel"));
		Transform menu = Player.Find("UI Root/HouseOperationPanel/Anchor/Menu").transform;

		// A key raises the menu to y 0. After 3.5 idle seconds its buttons hide, and a second
		// later the menu rests at -180 with the cat asleep.
		Player.Tap(KeyCode.RightArrow);
		Player.Run(1.1f);
		Assert.Equal(0f, menu.localPosition.y);
		Assert.True(Shown("UI Root/HouseOperationPanel/PutCatBtn"));

		Player.Run(3.5f);
		Assert.False(Shown("UI Root/HouseOperationPanel/PutCatBtn"));
		Player.Run(1f);
		Assert.Equal(-180f, menu.localPosition.y);
		Assert.True(Shown("UI Root/HouseOperationPanel/Anchor/Menu/cat/sleep"));
		Assert.Equal("action2401", menu.FindChild("cat").GetComponent<SkeletonAnimation>().state.GetCurrentName(0));

		Player.Tap(KeyCode.RightArrow);
		Player.Click("UI Root/HouseOperationPanel/OutSideBtn");
		Assert.Equal(GameMode.OUTSIDE, GameManager.gamemode);
		Assert.True(Shown("UI Root/OutSideOperationPanel/EggBtn"));
		Assert.False(Shown("UI Root/HouseOperationPanel"));
	}
}
