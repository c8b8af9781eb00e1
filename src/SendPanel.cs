/// <summary>
/// Singleton panel with nothing beyond PanelBase; Clear swaps in a fresh instance.
/// </summary>
public class SendPanel : PanelBase
{
	private static SendPanel _instance;

	public static SendPanel GetInstance()
	{
		if (_instance == null) {
			_instance = new SendPanel ();
		}
		return _instance;
	}

	public void Clear()
	{
		_instance = new SendPanel ();
	}
}
