/// <summary>
/// Singleton panel with nothing beyond PanelBase; Clear swaps in a fresh instance.
/// </summary>
public class PutTreePanel : PanelBase
{
	private static PutTreePanel _instance;

	public static PutTreePanel GetInstance()
	{
		if (_instance == null) {
			_instance = new PutTreePanel ();
		}
		return _instance;
	}

	public void Clear()
	{
		_instance = new PutTreePanel ();
	}
}
