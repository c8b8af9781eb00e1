public class CatTeamPanel : PlainPanel
{
	private static CatTeamPanel _instance;

	public CatTeamPanel() : base ("CatTeamPanel")
	{
	}

	public static CatTeamPanel GetInstance()
	{
		if (_instance == null) {
			_instance = new CatTeamPanel ();
		}
		return _instance;
	}

	public void Clear()
	{
		_instance = new CatTeamPanel ();
	}
}
