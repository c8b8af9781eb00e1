// Stands in for the DataEye analytics agent: calls are recorded in Events, nothing is sent.
using System.Collections.Generic;

public class DCAgent
{
	public static List<string> Events = new List<string>();
	private static DCAgent _instance;

	public static void setDebugMode(bool mode)
	{
		Events.Add("setDebugMode " + mode);
	}

	public static DCAgent getInstance()
	{
		if (_instance == null) _instance = new DCAgent();
		return _instance;
	}

	public void initWithAppIdAndChannelId(string appId, string channelId)
	{
		Events.Add("initWithAppIdAndChannelId " + appId + " " + channelId);
	}
}
