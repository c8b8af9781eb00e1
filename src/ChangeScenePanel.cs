/// <summary>
/// Singleton whose Clear swaps in a fresh instance for the next GetInstance.
/// </summary>
public class ChangeScenePanel : PanelBase
{
	private static ChangeScenePanel _instance;

	public static ChangeScenePanel GetInstance()
	{
		if (_instance == null) {
			_instance = new ChangeScenePanel ();
		}
		return _instance;
	}

	public void Clear()
	{
		_instance = new ChangeScenePanel ();
	}
}
