/// <summary>
/// Saved state of one cat, kept in CatSaveData.catssave; lv 0 means the cat is not yet adopted.
/// </summary>
public class CatSave
{
	public int id;
	public int lv;
	public string name;
	public bool appear;
	public int favor;
	public int friendshiplevel;
	public int[] add;
	public int[] skillslevel;
	public bool putinscene;
	public int room;
	public int totalwin;
}
