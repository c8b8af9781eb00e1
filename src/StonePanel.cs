public class StonePanel : PlainPanel
{
	private static StonePanel _instance;

	public StonePanel() : base ("GamePanel")
	{
	}

	public static StonePanel GetInstance()
	{
		if (_instance == null) {
			_instance = new StonePanel ();
		}
		return _instance;
	}

	public void RefreshCatDetail(CatInfo cat)
	{
		throw new System.NotImplementedException ();
	}

	public void showChooseCat(bool b)
	{
		throw new System.NotImplementedException ();
	}
}
