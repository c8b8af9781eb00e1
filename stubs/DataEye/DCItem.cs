// Stands in for DataEye's item tracking: recorded in DCAgent.Events.
public static class DCItem
{
	public static void get(string itemId, string itemType, int itemCount, string reason)
	{
		DCAgent.Events.Add("get " + itemId + " " + itemType + " " + itemCount + " " + reason);
	}
}
