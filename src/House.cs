/*
 * Tracks which saved cats sit in each of four indoor rooms, building the lists lazily from save
 * data. GetInstance loads them only once DataManager has a catsavedata, so calls made before that
 * see an empty house and the load happens on a later call. AddCat and RemoveCat keep the lists in
 * step with later changes, and FunCount counts furniture with lv above zero in the save.
 */
using System.Collections.Generic;

public class House
{
	private static House _instance;
	private bool loaded;
	// The furniture owned now: PutCatPanel's placement check reads it.
	public int FunrNum
	{
		get { return FunCount(); }
	}
	public List<HouseCat> scene1cat = new List<HouseCat>();
	public List<HouseCat> scene2cat = new List<HouseCat>();
	public List<HouseCat> scene3cat = new List<HouseCat>();
	public List<HouseCat> scene4cat = new List<HouseCat>();

	public static House GetInstance()
	{
		if (_instance == null)
			_instance = new House();
		// loaded stops a second load from adding the same cats twice; the fresh instance made by
		// Clear loads again on its next GetInstance.
		if (!_instance.loaded && DataManager.GetInstance().catsavedata != null)
			_instance.Load();
		return _instance;
	}

	private void Load()
	{
		loaded = true;
		foreach (CatSave cs in DataManager.GetInstance().catsavedata.catssave)
			if (cs.lv > 0 && cs.putinscene)
				Put(cs.id, cs.room);
	}

	/// <summary>
	/// Any room number other than 2 to 4, including 0 or 1, maps to scene1cat.
	/// </summary>
	private List<HouseCat> Room(int room)
	{
		switch (room)
		{
			case 2: return scene2cat;
			case 3: return scene3cat;
			case 4: return scene4cat;
		}
		return scene1cat;
	}

	private void Put(int id, int room)
	{
		HouseCat hc = new HouseCat();
		hc.id = id;
		hc.room = room;
		Room(room).Add(hc);
	}

	public int FunCount()
	{
		return DataManager.GetInstance().catsavedata.furnituresave.FindAll(f => f.lv > 0).Count;
	}

	public void AddCat(CatSave cs)
	{
		Put(cs.id, DataManager.GetInstance().catsavedata.account.indoorscene);
	}

	public void RemoveCat(int catId)
	{
		// Removes the id from every room, so the caller need not know where the cat sits; an
		// absent id changes nothing.
		for (int room = 1; room <= 4; room++)
			Room(room).RemoveAll(c => c.id == catId);
	}

	public void Clear()
	{
		_instance = new House();
	}
}
