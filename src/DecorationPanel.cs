/// <summary>
/// Lazy singleton panel. Clear swaps in a fresh instance and drops all state the old one held.
/// </summary>
public class DecorationPanel : PanelBase
{
	private static DecorationPanel _instance;

	public static DecorationPanel GetInstance()
	{
		if (_instance == null) {
			_instance = new DecorationPanel ();
		}
		return _instance;
	}

	public void Clear()
	{
		_instance = new DecorationPanel ();
	}
}
