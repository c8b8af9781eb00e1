/// <summary>
/// PlainPanel built from the ToyPanel prefab; Clear swaps in a fresh, uninitialized instance.
/// </summary>
public class ToyPanel : PlainPanel
{
	private static ToyPanel _instance;

	public ToyPanel() : base ("ToyPanel")
	{
	}

	public static ToyPanel GetInstance()
	{
		if (_instance == null) {
			_instance = new ToyPanel ();
		}
		return _instance;
	}

	public void Clear()
	{
		_instance = new ToyPanel ();
	}
}
