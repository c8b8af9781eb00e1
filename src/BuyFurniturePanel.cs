/// <summary>
/// Singleton for the furniture purchase panel; Clear replaces the instance, so the next GetInstance
/// hands out a fresh panel.
/// </summary>
public class BuyFurniturePanel : PlainPanel
{
	private static BuyFurniturePanel _instance;

	public BuyFurniturePanel() : base ("BuyFurniturePanel")
	{
	}

	public static BuyFurniturePanel GetInstance()
	{
		if (_instance == null) {
			_instance = new BuyFurniturePanel ();
		}
		return _instance;
	}

	public void Clear()
	{
		_instance = new BuyFurniturePanel ();
	}
}
