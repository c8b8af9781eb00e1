using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh world for each test: no objects, a new empty save folder, default settings.</summary>
public abstract class GameTest : IDisposable
{
	protected readonly string dataPath;
	/// <summary>The game server stand-in, once the test has started it.</summary>
	protected GameServer server;

	protected GameTest()
	{
		Fresh();
		dataPath = Path.Combine(Path.GetTempPath(), "catgame-test-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dataPath);
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", dataPath);
	}

	// Every singleton and static of the game starts anew, as on a fresh start of the program.
	static void Fresh()
	{
		Player.Reset();
		foreach (Type t in typeof(DataManager).Assembly.GetTypes())
		{
			System.Reflection.FieldInfo f = t.GetField("_instance", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public);
			if (f == null || t.ContainsGenericParameters) continue;
			f.SetValue(null, typeof(UnityEngine.Object).IsAssignableFrom(t) ? null : Activator.CreateInstance(t, true));
		}
		DataManager.persistendatapath = null;
		StartMenu.hasInitGsdk = false;
		SoundManager.openBackgroundMusic = SoundManager.openGameSound = true;
		typeof(LocalActivityData).GetField("hasGetData", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).SetValue(null, false);
		UnityEngine.Random.InitState(1);
	}

	/// <summary>The program quits and starts again on the same save folder; it must not have thrown before.</summary>
	protected void Restart()
	{
		Assert.Null(Thrown());
		Fresh();
	}

	/// <summary>Runs the game server stand-in on a free loopback port and points the game at it.</summary>
	protected void StartServer()
	{
		TcpListener l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		int port = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		server = new GameServer(port);
		server.Start();
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://127.0.0.1:" + port + "/");
	}

	/// <summary>Loads the config and the save, then the main scene, as the start menu does before it hands over.</summary>
	protected void StartMain()
	{
		Scenes.RegisterAll();
		DataManager.GetInstance().InitLocalDB(null);
		DataManager.GetInstance().InitSaveData(null);
		UnityEngine.SceneManagement.SceneManager.LoadScene(Scenes.MainScene);
		Player.Step();
	}

	// Replies come on background threads: frames run until the condition holds (at most 10 s).
	protected static void Until(Func<bool> done)
	{
		System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
		while (!done() && clock.ElapsedMilliseconds < 10000)
		{
			Player.Step();
			Thread.Sleep(2);
		}
		Assert.True(done());
	}

	protected static AccountSave Account
	{
		get { return DataManager.GetInstance().catsavedata.account; }
	}

	protected static string Text(string path)
	{
		return Player.Find(path).GetComponent<UILabel>().text;
	}

	protected static bool Shown(string path)
	{
		GameObject g = Player.Find(path);
		return g != null && g.activeInHierarchy;
	}

	/// <summary>The texts of the toasts on screen.</summary>
	protected static List<string> Toasts()
	{
		List<string> list = new List<string>();
		foreach (Transform t in NoticePanel.GetInstance().transform)
			if (t.name == "Notice01(Clone)" && t.gameObject.activeSelf) list.Add(t.FindChild("Label").GetComponent<UILabel>().text);
		return list;
	}

	// The loop catches what the game throws, as Unity does; a test fails on any of it.
	static string Thrown()
	{
		return Player.Log.Find(l => l.StartsWith("Exception"));
	}

	public virtual void Dispose()
	{
		string thrown = Thrown();
		Player.Reset();
		if (server != null) server.Stop();
		server = null;
		foreach (string name in new[] { "GAME_SERVER_URL", "ANDROID_ID", "GSDK_INTERNAL_NETWORK", "GSDK_CHANNEL" })
			Environment.SetEnvironmentVariable(name, null);
		Microsoft.Data.Sqlite.SqliteConnection.ClearAllPools();
		try { Directory.Delete(dataPath, true); } catch (IOException) { }
		Assert.True(thrown == null, thrown);
	}
}
