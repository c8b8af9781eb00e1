/*
 * Holds one cloud archive's metadata and fills it from a LitJson object in ToGameArchiving.
 */
using System;
using LitJson;

/// <summary>
/// One cloud archive's metadata; ID 0 = none.
/// </summary>
public class GameArchiving
{
	public long ID;
	public string Account;
	public string Name;
	public string Device;
	public DateTime LastWriteTime;
	public int SameDeviceAccessTimes;
	public int DifferentDeviceAccessTimes;

	public void ToGameArchiving(JsonData data)
	{
		// long.Parse and DateTime.Parse throw on malformed text, and any fields assigned before
		// the failure stay assigned.
		ID = long.Parse(data["id"].ToString());
		Account = data["account"].ToString();
		Name = data["name"].ToString();
		Device = data["device"].ToString();
		LastWriteTime = DateTime.Parse(data["lastwritetime"].ToString());
		// The counts are cast straight from JsonData, so they must be stored as JSON integers.
		SameDeviceAccessTimes = (int)data["samedeviceaccesstimes"];
		DifferentDeviceAccessTimes = (int)data["differentdeviceaccesstimes"];
	}
}
