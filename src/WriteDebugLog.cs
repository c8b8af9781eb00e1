/*
 * Passes a message straight to Unity's Debug.Log.
 */
using UnityEngine;

public static class WriteDebugLog
{
	public static void debuglog(string msg)
	{
		Debug.Log(msg);
	}
}
