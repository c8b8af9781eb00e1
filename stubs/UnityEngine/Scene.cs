// Stands in for the Unity engine's API: SceneManager, AsyncOperation, Resources.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string sceneName) { Player.LoadScene(sceneName); }
		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			// A scene that was not registered throws here through LoadScene. Unity instead logs an
			// error and returns null.
			if (!Player.HasScene(sceneName)) Player.LoadScene(sceneName);
			var op = new AsyncOperation(sceneName);
			Player.ops.Add(op);
			return op;
		}
	}
}

namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		readonly string scene;
		float p;
		bool done;
		internal AsyncOperation(string scene) { this.scene = scene; if (scene == null) { p = 1; done = true; } }
		public float progress { get { return p; } }
		public bool isDone { get { return done; } }
		public bool allowSceneActivation { get; set; } = true;

		internal void Tick()
		{
			if (done) return;
			p = Math.Min(0.9f, p + 0.3f);
			if (p < 0.9f || !allowSceneActivation) return;
			p = 1; done = true;
			Player.LoadScene(scene);
		}
	}

	public static class Resources
	{
		internal static readonly Dictionary<string, GameObject> cache = new Dictionary<string, GameObject>();

		public static Object Load(string path)
		{
			GameObject g;
			if (cache.TryGetValue(path, out g) && g) return g;
			// A path with no asset still yields a new object here. Unity's Resources.Load returns
			// null.
			g = new GameObject(path.Substring(path.LastIndexOf('/') + 1), true);
			string list = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			if (File.Exists(list))
				foreach (string line in File.ReadAllLines(list))
					if (line.Trim().Length > 0) g.transform.Find(line.Trim());
			cache[path] = g;
			return g;
		}

		public static T Load<T>(string path) where T : Object
		{
			if (typeof(T) == typeof(GameObject) || typeof(T) == typeof(Object)) return (T)Load(path);
			if (typeof(Component).IsAssignableFrom(typeof(T))) return ((GameObject)Load(path)).GetComponent<T>();
			if (typeof(T).IsAbstract) return null;
			var o = (T)Activator.CreateInstance(typeof(T), true);
			o.name = path.Substring(path.LastIndexOf('/') + 1);
			return o;
		}

		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(null); }
	}
}
