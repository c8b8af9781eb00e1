using System.Collections.Generic;

public class CatSaveData
{
	public AccountSave account;
	public List<CatSave> catssave = new List<CatSave>();
	public List<DailyBagSave> dailybagssave = new List<DailyBagSave>();
	public List<FurnitureSave> furnituresave = new List<FurnitureSave>();
	public List<MysterySave> mysterysave = new List<MysterySave>();
	// count of nut/toy id i at index i
	public List<int> nutssave = new List<int>();
	public List<int> toyssave = new List<int>();
	// stars won on catdata.fightlevels[i] at index i
	public List<int> levelstars = new List<int>();
}
