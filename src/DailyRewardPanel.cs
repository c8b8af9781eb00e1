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
}
