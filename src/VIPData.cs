/// <summary>
/// Lazily created singleton. GetResetMysteryCurrent finds the vips row whose first element equals
/// the current VIP level and returns that row's element 3, or 0 when no row matches.
/// </summary>
public class VIPData
{
	private static VIPData _instance;

	public static VIPData GetInstance()
	{
		if (_instance == null)
			_instance = new VIPData();
		return _instance;
	}

	public int GetResetMysteryCurrent()
	{
		int vip = DataManager.GetInstance().GetVIPLevel();
		int[] row = DataManager.GetInstance().catdata.vips.Find(v => v[0] == vip);
		return row == null ? 0 : row[3];
	}
}
