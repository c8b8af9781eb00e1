/*
 * Checks the order that SaveListIconComparor gives the save-list rows. Each JSON row is parsed
 * into a GameArchiving and marked isSameDevice by comparing its device with GameManager.deviceID,
 * and the list is then sorted.
 */
using System.Collections.Generic;
using LitJson;
using Xunit;

public class SaveListTests : GameTest
{
	[Fact]
	public void SavesOfThisDeviceComeFirstThenNewerBeforeOlder()
	{
		GameManager.deviceID = "tv-1";
		JsonData rows = JsonMapper.ToObject(@"[
			{""id"":1,""account"":""wx_1"",""name"":""old other"",""device"":""tv-2"",""lastwritetime"":""2026-01-01 10:00:00"",""samedeviceaccesstimes"":0,""differentdeviceaccesstimes"":0},
			{""id"":2,""account"":""wx_1"",""name"":""old here"",""device"":""tv-1"",""lastwritetime"":""2026-01-02 10:00:00"",""samedeviceaccesstimes"":0,""differentdeviceaccesstimes"":0},
			{""id"":3,""account"":""wx_1"",""name"":""new other"",""device"":""tv-2"",""lastwritetime"":""2026-03-01 10:00:00"",""samedeviceaccesstimes"":0,""differentdeviceaccesstimes"":0},
			{""id"":4,""account"":""wx_1"",""name"":""new here"",""device"":""tv-1"",""lastwritetime"":""2026-02-01 10:00:00"",""samedeviceaccesstimes"":0,""differentdeviceaccesstimes"":0}]");
		List<SaveListIcon> lists = new List<SaveListIcon>();
		for (int i = 0; i < rows.Count; i++)
		{
			SaveListIcon icon = new SaveListIcon();
			icon.gamearchiving = new GameArchiving();
			icon.gamearchiving.ToGameArchiving(rows[i]);
			// The test sets the flag itself, the same way the device is compared, so two rows land
			// on each side.
			icon.isSameDevice = rows[i]["device"].ToString() == GameManager.deviceID;
			lists.Add(icon);
		}
		lists.Sort(new SaveListIconComparor());
		// Rows 4 and 2 (this device) come first, the one with the later lastwritetime leading. Row
		// 3 has the latest time of all yet sorts after both, so the device outranks the time.
		Assert.Equal(new long[] { 4, 2, 3, 1 }, lists.ConvertAll(x => x.gamearchiving.ID).ToArray());
	}
}
