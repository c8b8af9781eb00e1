/*
 * Orders save rows with those from this device first, then newest LastWriteTime first within each
 * group.
 */
using System.Collections.Generic;

public class SaveListIconComparor : IComparer<SaveListIcon>
{
	public int Compare(SaveListIcon x, SaveListIcon y)
	{
		if (x.isSameDevice == y.isSameDevice)
		{
			if (x.gamearchiving.LastWriteTime > y.gamearchiving.LastWriteTime)
			{
				return -1;
			}
			if (x.gamearchiving.LastWriteTime == y.gamearchiving.LastWriteTime)
			{
				return 0;
			}
			return 1;
		}
		// The groups differ here, so only the device flag decides.
		if (x.isSameDevice && !y.isSameDevice)
		{
			return -1;
		}
		return 1;
	}
}
