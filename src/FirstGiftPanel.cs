/// <summary>
/// Lazy singleton panel whose Refresh shows the GetBtn child again. Refresh does nothing while no
/// transform is set, and Clear swaps in a fresh instance.
/// </summary>
public class FirstGiftPanel : PanelBase
{
	private static FirstGiftPanel _instance;

	public static FirstGiftPanel GetInstance()
	{
		if (_instance == null) {
			_instance = new FirstGiftPanel ();
		}
		return _instance;
	}

	public void Clear()
	{
		_instance = new FirstGiftPanel ();
	}

	public void Refresh()
	{
		if (transform != null) {
			transform.FindChild ("GetBtn").gameObject.SetActive (true);
		}
	}
}
