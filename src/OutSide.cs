/// <summary>
/// Singleton holding the model SpawnPool. AddCatToPool spawns and at once despawns each cat's
/// "Cat0"+id model, so later spawns reuse a hidden instance. Clear swaps in a fresh instance.
/// </summary>
public class OutSide
{
	private static OutSide _instance;
	public SpawnPool pool = new SpawnPool();

	public static OutSide GetInstance()
	{
		if (_instance == null)
			_instance = new OutSide();
		return _instance;
	}

	public void AddCatToPool()
	{
		foreach (CatInfo ci in DataManager.GetInstance().catdata.catsinfo)
			pool.Despawn(pool.Spawn("Cat0" + ci.id));
	}

	public void SaveGame()
	{
		DataManager.GetInstance().Save();
	}

	public void Clear()
	{
		_instance = new OutSide();
	}
}
