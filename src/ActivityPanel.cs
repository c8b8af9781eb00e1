public class ActivityPanel : PlainPanel
{
	private static ActivityPanel _instance;

	public bool hasGetActivityTime;

	public int viplv;

	public ActivityPanel() : base ("ActivityPanel")
	{
	}

	public static ActivityPanel GetInstance()
	{
		if (_instance == null) {
			_instance = new ActivityPanel ();
		}
		return _instance;
	}

	public void Clear()
	{
		_instance = new ActivityPanel ();
	}

	public void AfterInit()
	{
		Show (false);
	}

	public void GetLocalActivityInfo()
	{
	}

	public void refreshActivityItems()
	{
	}

	public void RefOnceRewardFromData()
	{
	}

	public void RefActGiftFromdata()
	{
	}

	public void RefreshDailyMission()
	{
	}

	public void RefVipGift()
	{
		throw new System.NotImplementedException ();
	}

	public void RefreshActCount()
	{
		throw new System.NotImplementedException ();
	}
}
