public class PayPanel : PanelBase
{
	private static PayPanel _instance;

	public static PayPanel GetInstance()
	{
		if (_instance == null) {
			_instance = new PayPanel ();
		}
		return _instance;
	}

	public void setPayTestItem(bool b)
	{
		throw new System.NotImplementedException ();
	}

	public void RefWeekCardTime()
	{
		throw new System.NotImplementedException ();
	}

	public void RefSuperWeekCard()
	{
		throw new System.NotImplementedException ();
	}

	public void RefSuperYueKaTime()
	{
		throw new System.NotImplementedException ();
	}
}
