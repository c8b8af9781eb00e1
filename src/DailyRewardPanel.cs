/// <summary>
/// Singleton panel for the login reward. Refresh opens it; pressing CloseBtn sets takedailyreward
/// and saves, and DataManager.CheckDay clears that flag when the server day changes.
/// </summary>
public class DailyRewardPanel : PlainPanel
{
	private static DailyRewardPanel _instance;

	public DailyRewardPanel() : base ("DailyRewardPanel")
	{
	}

	public static DailyRewardPanel GetInstance()
	{
		if (_instance == null) {
			_instance = new DailyRewardPanel ();
		}
		return _instance;
	}

	public void Clear()
	{
		_instance = new DailyRewardPanel ();
	}

	public void Refresh()
	{
		Show (true);
	}

	// Once taken (closed), the panel comes back only after the daily reset.
	protected override void OnClick(UnityEngine.GameObject obj)
	{
		base.OnClick (obj);
		if (obj.name == "CloseBtn") {
			DataManager.GetInstance ().catsavedata.account.takedailyreward = true;
			DataManager.GetInstance ().Save ();
		}
	}
}
