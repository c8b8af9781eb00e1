// Stands in for DataEye's custom events: recorded in DCAgent.Events.
public static class DCEvent
{
	public static void onEvent(string eventId)
	{
		DCAgent.Events.Add("onEvent " + eventId);
	}
}
