public class CatSkillInfo
{
	public int id;
	public string skillname;
	public string image;
	// {0} is replaced by basevalue + levelvalue per level above 1
	public string note;
	public float basevalue;
	public float levelvalue;
}
