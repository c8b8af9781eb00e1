// Stands in for the Unity engine's API: Debug (lines go to Player.Log, and to stderr when UNITY_LOG=1).
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) { Player.Write(message == null ? "Null" : message.ToString()); }
		public static void LogWarning(object message) { Log(message); }
		public static void LogError(object message) { Log(message); }
		public static void LogException(Exception exception) { Player.Exception(exception); }
	}
}
