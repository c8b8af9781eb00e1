/// <summary>
/// PlainPanel built from the TopPanel prefab; Clear swaps in a fresh, uninitialized instance.
/// </summary>
public class TopPanel : PlainPanel
{
	private static TopPanel _instance;

	public TopPanel() : base ("TopPanel")
	{
	}

	public static TopPanel GetInstance()
	{
		if (_instance == null) {
			_instance = new TopPanel ();
		}
		return _instance;
	}

	public void Clear()
	{
		_instance = new TopPanel ();
	}
}
