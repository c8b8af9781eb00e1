// Stands in for the Unity engine's API: Application, Screen, SleepTimeout, PlayerPrefs, AndroidJavaClass/Object, RuntimePlatform, KeyCode.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11,
		LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17
	}

	public static class Application
	{
		internal static string Env(string name, string fallback)
		{
			string v = Environment.GetEnvironmentVariable(name);
			return string.IsNullOrEmpty(v) ? fallback : v;
		}
		public static RuntimePlatform platform
		{
			get { RuntimePlatform p; return Enum.TryParse(Env("UNITY_PLATFORM", "Android"), out p) ? p : RuntimePlatform.Android; }
		}
		public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }
		public static string persistentDataPath
		{
			get
			{
				string p = Env("PERSISTENT_DATA_PATH", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "CatGame"));
				Directory.CreateDirectory(p);
				return p;
			}
		}
		/// <summary>
		/// Only sets Player.QuitRequested. Unity's Quit closes the running application outside the
		/// editor.
		/// </summary>
		public static void Quit() { Player.QuitRequested = true; }
	}

	public static class Screen
	{
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class PlayerPrefs
	{
		static string File_ { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }
		static Dictionary<string, string> Read()
		{
			string f = File_;
			return File.Exists(f) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(f)) : new Dictionary<string, string>();
		}
		static void Write(string key, string value)
		{
			Dictionary<string, string> d = Read();
			d[key] = value;
			File.WriteAllText(File_, JsonSerializer.Serialize(d));
		}
		public static int GetInt(string key, int defaultValue = 0)
		{
			string s; int v;
			return Read().TryGetValue(key, out s) && int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : defaultValue;
		}
		public static void SetInt(string key, int value) { Write(key, value.ToString(CultureInfo.InvariantCulture)); }
		public static string GetString(string key, string defaultValue = "") { string s; return Read().TryGetValue(key, out s) ? s : defaultValue; }
		public static void SetString(string key, string value) { Write(key, value); }
		/// <summary>
		/// Does nothing, because every Set call already rewrites the JSON file. Unity keeps changes
		/// in memory until Save or quit.
		/// </summary>
		public static void Save() { }
	}

	public class AndroidJavaObject : IDisposable
	{
		internal AndroidJavaObject() { }
		public AndroidJavaObject(string className, params object[] args) { Check(); }
		internal static void Check()
		{
			if (Application.platform != RuntimePlatform.Android) throw new Exception("JNI: no Java VM; AndroidJavaObject works only on Android");
		}
		/// <summary>
		/// Every method except GoHome is ignored. On Unity this would invoke the named Java method
		/// through JNI.
		/// </summary>
		public void Call(string methodName, params object[] args) { if (methodName == "GoHome") Player.WentHome = true; }
		public T GetStatic<T>(string fieldName)
		{
			return fieldName == "currentActivity" && typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject() : default(T);
		}
		/// <summary>
		/// Gives fixed local values for four method names and default for the rest, instead of
		/// calling the static Java method.
		/// </summary>
		public T CallStatic<T>(string methodName, params object[] args)
		{
			object r = null;
			if (methodName == "GetExternalStoragePath" || methodName == "GetInternalStoragePath") r = Application.persistentDataPath;
			else if (methodName == "GetSerialNum") r = Application.Env("SERIAL_NUMBER", "SN0001");
			else if (methodName == "GetAndroidID") r = Application.Env("ANDROID_ID", "android-0001");
			return r is T t ? t : default(T);
		}
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) { Check(); }
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127,
		Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
		KeypadEnter = 271,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Insert = 277, Home = 278, End = 279, PageUp = 280, PageDown = 281,
		F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
		RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306, RightAlt = 307, LeftAlt = 308,
		Menu = 319,
		Mouse0 = 323, Mouse1, Mouse2,
		JoystickButton0 = 330, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4, JoystickButton5, JoystickButton6,
		JoystickButton7, JoystickButton8, JoystickButton9, JoystickButton10, JoystickButton11, JoystickButton12, JoystickButton13,
		JoystickButton14, JoystickButton15, JoystickButton16, JoystickButton17, JoystickButton18, JoystickButton19
	}
}
