/// <summary>
/// PlainPanel built from the TreePanel prefab; Clear swaps in a fresh, uninitialized instance.
/// </summary>
public class TreePanel : PlainPanel
{
	private static TreePanel _instance;

	public TreePanel() : base ("TreePanel")
	{
	}

	public static TreePanel GetInstance()
	{
		if (_instance == null) {
			_instance = new TreePanel ();
		}
		return _instance;
	}

	public void Clear()
	{
		_instance = new TreePanel ();
	}
}
