/// <summary>
/// Lazily created singleton. Clear swaps in a fresh instance, so any reference kept from an earlier
/// GetInstance call goes stale.
/// </summary>
public class WorkerPanel : PanelBase
{
	private static WorkerPanel _instance;

	public static WorkerPanel GetInstance()
	{
		if (_instance == null) {
			_instance = new WorkerPanel ();
		}
		return _instance;
	}

	public void Clear()
	{
		_instance = new WorkerPanel ();
	}
}
