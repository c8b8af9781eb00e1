/// <summary>
/// Lazy singleton in which onOpenGarden clears isFirstOpenGarden, and Clear replaces the instance
/// with a fresh one.
/// </summary>
public class Garden
{
	private static Garden _instance;

	public bool isFirstOpenGarden;

	public static Garden GetInstance()
	{
		if (_instance == null) {
			_instance = new Garden ();
		}
		return _instance;
	}

	public void Clear()
	{
		_instance = new Garden ();
	}

	public void onOpenGarden()
	{
		isFirstOpenGarden = false;
	}
}
