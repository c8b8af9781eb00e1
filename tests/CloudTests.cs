/*
 * Exercises cloud saves against a server started for each test. Launch starts the program anew
 * with a device id and a storage folder set through environment variables, loads the start scene
 * and waits until loading ends. Bind then enters main and binds an account from the save settings
 * panel. OpenSaveList and Restore walk the save list and its detail with clicks and Return taps.
 * The tests check labels, toasts and balances across launches, including a second device limited
 * to a set number of restores and an unreachable server address.
 */
using System;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class CloudTests : GameTest
{
	const string Hud = "UI Root/OutSideOperationPanel";
	const string Save = "UI Root/SaveSettingPanel";

	public CloudTests()
	{
		// xUnit creates a new instance for every test method, so each test starts its own server.
		StartServer();
	}

	// The program started anew on a device: fresh objects and singletons, the device's own storage.
	void Launch(string device, string storage)
	{
		// The environment variables are process-wide, so each Launch overwrites the previous
		// values. Storage is a folder under dataPath, so a storage name already used reuses its
		// files, while a new name acts as a fresh install.
		Restart();
		Environment.SetEnvironmentVariable("ANDROID_ID", device);
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", System.IO.Path.Combine(dataPath, storage));
		Scenes.RegisterAll();
		SceneManager.LoadScene(Scenes.StartScene);
		Until(() => !StartMenu.GetInstance().loadingPanel.activeSelf);
	}

	static void EnterMain()
	{
		Player.Click("StartMenu/starting/startBtn");
		Until(() => Player.Find("UI Root/OutSideOperationPanel") != null);
	}

	// OK on the detail's restore button, then OK on the confirmation's Yes.
	static void Restore()
	{
		Player.Tap(KeyCode.Return);
		Player.Tap(KeyCode.Return);
	}

	static void OpenSaveList(string root, string count)
	{
		// Player.Find returns the first path that resolves, so only the first save(Clone) row is
		// checked and opened.
		Until(() => Shown(root + "/SaveListPanel/DragPanel-4/list/save(Clone)"));
		Assert.Equal(count, Text(root + "/SaveListPanel/DragPanel-4/list/save(Clone)/count"));
		Player.Click(root + "/SaveListPanel/DragPanel-4/list/save(Clone)");
		Until(() => Shown(root + "/SaveDetailPanel"));
	}

	void Bind(string device)
	{
		// Storage is named after the device, so a later Launch with the same pair sees the same
		// local save.
		Launch(device, device);
		EnterMain();
		Player.Click(Hud + "/SaveSettingPanelBtn");
		Assert.True(Shown(Save + "/SetAccountBtn"));
		Player.Click(Save + "/SetAccountBtn");
		Until(() => Shown(Save + "/updateBtn"));
	}

	[Fact]
	public void BindUploadThenListAndRestoreOnAReinstall()
	{
		Bind("tv-1");
		Assert.Equal("账号ID：wx_10001", Text(Save + "/accountname"));
		Assert.False(Shown("UI Root/HttpLoadingPanel"));
		Player.Tap(KeyCode.RightArrow);
		Player.Tap(KeyCode.Return);
		Player.Tap(KeyCode.DownArrow);
		// Run(1) is 50 Steps of 0.02 s, after which the description's scroll bar is expected at
		// its end, 1.
		Player.Run(1);
		UIScrollBar bar = Player.Find("UI Root/Common/SettingDesPanel(Clone)/scrollbar/Sprite_s").GetComponent<UIScrollBar>();
		Assert.Equal(1f, bar.value);
		// New text starts at its top and stays there.
		SettingDesPanel.GetInstance().showlabel(10);
		Player.Run(1);
		Assert.Equal(0f, bar.value);
		Player.Tap(KeyCode.Escape);
		Assert.False(Shown("UI Root/Common/SettingDesPanel(Clone)"));
		GameManager.IsMoneyEnough(CostType.GOLDFISH, 100);
		// The balance read here is what the upload must carry. The later IsMoneyEnough call comes
		// after the upload, so the restored value must not include it.
		int uploaded = DataManager.GetInstance().catsavedata.account.goldfish;
		Player.Click(Save + "/updateBtn");
		Until(() => Toasts().Contains("存档成功"));
		// A second upload straight after the first is refused at once with a toast, without
		// waiting for the server.
		Player.Click(Save + "/updateBtn");
		Assert.Contains("点太快拉，请稍后再试", Toasts());
		GameManager.IsMoneyEnough(CostType.GOLDFISH, 50);

		// Same device with new storage: the local save is gone, so the list comes from the server
		// with 3 restores left.
		Launch("tv-1", "reinstalled");
		Player.Click("StartMenu/starting/findbackBtn");
		OpenSaveList("StartMenu", "剩余找回次数:3");
		Assert.Equal(uploaded.ToString(), Text("StartMenu/SaveDetailPanel/goldfish/Label"));
		Assert.Equal("喵星小屋", Text("StartMenu/SaveDetailPanel/nicknameLabel"));
		Restore();
		Until(() => Player.Find("UI Root/OutSideOperationPanel") != null);
		Assert.Equal(uploaded, DataManager.GetInstance().catsavedata.account.goldfish);
		Assert.Equal(uploaded.ToString(), Text("UI Root/AccountPanel/goldfish/Label"));
	}

	[Fact]
	public void AnotherDeviceOnlyListsThenRestoresUntilTheLimit()
	{
		// Another device may restore this save only twice, so the first list shows 2 left.
		server.DifferentDeviceAccessTimesThreshold = 2;
		Bind("tv-1");
		Launch("tv-2", "tv-2");
		Player.Click("StartMenu/starting/findbackBtn");
		OpenSaveList("StartMenu", "剩余找回次数:2");
		Restore();
		Until(() => Player.Find("UI Root/OutSideOperationPanel") != null);

		int goldfish = 0;
		// left counts down from 1 to 0. The first pass restores and reloads main, and the second
		// is refused.
		for (int left = 1; left >= 0; left--)
		{
			Player.Click(Hud + "/SaveSettingPanelBtn");
			Until(() => Shown(Save + "/findBackBtn"));
			Assert.False(Shown(Save + "/updateBtn"));
			Assert.Equal("此存档已在其他设备绑定\n无法继续使用存档功能", Text(Save + "/error/note2"));
			Player.Click(Save + "/findBackBtn");
			OpenSaveList("UI Root", "剩余找回次数:" + left);
			GameManager main = GameManager.application;
			GameManager.IsMoneyEnough(CostType.GOLDFISH, 1);
			// The balance is read after this call, so a refused restore must leave exactly this
			// value.
			goldfish = Account.goldfish;
			Restore();
			// Real sleeps are needed because WWW sets done from its background HTTP task. The loop
			// runs up to 100 rounds of a Step and 10 ms, and leaves early once
			// GameManager.application changes.
			for (int i = 0; i < 100 && GameManager.application == main; i++)
			{
				Player.Step();
				Thread.Sleep(10);
			}
			// The last restore is refused (4002): the detail stays, main is not reloaded, the save is kept.
			Assert.Equal(left == 0, GameManager.application == main);
		}
		Assert.True(Shown("UI Root/SaveDetailPanel"));
		Assert.Equal(goldfish, Account.goldfish);
		Assert.Contains("今日找回次数已用完", Toasts());
	}

	[Fact]
	public void UnknownAccountHasNoSavesAndNoServerOffersUploadAgain()
	{
		// A device that was never bound gets an empty list from the server.
		Launch("tv-1", "tv-1");
		Player.Click("StartMenu/starting/findbackBtn");
		Until(() => Text("StartMenu/SaveListPanel/note") == "云存档数量:0");
		Assert.True(Shown("StartMenu/SaveListPanel/note2"));

		Bind("tv-1");
		// The server address now points at port 1 on loopback, so the upload fails to connect. The
		// panel must then show the network error and keep the update button.
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://127.0.0.1:1/");
		Player.Click(Save + "/updateBtn");
		Until(() => Shown(Save + "/error"));
		Assert.Equal("网络异常\n请查看网络连接状态", Text(Save + "/error/note2"));
		Assert.True(Shown(Save + "/updateBtn"));
		Assert.Contains("网络连接失败", Toasts());
	}
}
