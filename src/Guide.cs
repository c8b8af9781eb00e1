public class Guide
{
	private static Guide _instance;

	public static Guide GetInstance()
	{
		if (_instance == null)
			_instance = new Guide();
		return _instance;
	}

	// the guide screens are not part of this program: the step only lives in the save
	public void Init()
	{
	}

	public NormalGuideType getCurrentNormalGuide()
	{
		return (NormalGuideType)DataManager.GetInstance().catsavedata.account.guide;
	}
}
