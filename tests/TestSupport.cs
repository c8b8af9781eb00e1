using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh world for each test: no objects, a new empty save folder, default settings.</summary>
public abstract class GameTest : IDisposable
{
	protected readonly string dataPath;

	protected GameTest()
	{
		Player.Reset();
		// Every singleton of the game starts anew, as on a fresh start of the program.
		foreach (Type t in typeof(DataManager).Assembly.GetTypes())
		{
			System.Reflection.FieldInfo f = t.GetField("_instance", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public);
			if (f == null || t.ContainsGenericParameters) continue;
			f.SetValue(null, typeof(UnityEngine.Object).IsAssignableFrom(t) ? null : Activator.CreateInstance(t, true));
		}
		dataPath = Path.Combine(Path.GetTempPath(), "catgame-test-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dataPath);
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", dataPath);
		DataManager.persistendatapath = null;
		StartMenu.hasInitGsdk = false;
		typeof(LocalActivityData).GetField("hasGetData", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).SetValue(null, false);
		UnityEngine.Random.InitState(1);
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

	public virtual void Dispose()
	{
		// The loop catches what the game throws, as Unity does; a test fails on any of it.
		string thrown = Player.Log.Find(l => l.StartsWith("Exception"));
		Player.Reset();
		Microsoft.Data.Sqlite.SqliteConnection.ClearAllPools();
		try { Directory.Delete(dataPath, true); } catch (IOException) { }
		Assert.True(thrown == null, thrown);
	}
}
