/// <summary>
/// Singleton panel with nothing beyond PanelBase; Clear swaps in a fresh instance.
/// </summary>
public class PiecePanel : PanelBase
{
	private static PiecePanel _instance;

	public static PiecePanel GetInstance()
	{
		if (_instance == null) {
			_instance = new PiecePanel ();
		}
		return _instance;
	}

	public void Clear()
	{
		_instance = new PiecePanel ();
	}
}
