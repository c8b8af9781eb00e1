public class MatchPanel : PlainPanel
{
	private static MatchPanel _instance;

	public MatchPanel() : base ("MatchPanel")
	{
	}

	public static MatchPanel GetInstance()
	{
		if (_instance == null) {
			_instance = new MatchPanel ();
		}
		return _instance;
	}

	public void Clear()
	{
		_instance = new MatchPanel ();
	}
}
