/*
 * Config row of one cat: its quality, personality, art, the favor threshold for a level-up, and
 * the moe stat arrays. GetPersonality maps the personality to its display text, with 普通 for any
 * other value.
 */
using System.Collections.Generic;

public class CatInfo
{
	public int id;
	public string catname;
	public CatQuality quality;
	public Personality personality;
	public string image;
	public string tujiananim;
	public string soundname;
	public int favor;
	public float[] startmoe;
	public float[] updatemoe;
	public float[] showupdatemoe;
	public List<int> skillList = new List<int>();

	public string GetPersonality()
	{
		switch (personality)
		{
			case Personality.BEAUTIFUL: return "魅力";
			case Personality.CLEVER: return "聪明";
			case Personality.CUTE: return "可爱";
			case Personality.HANDSOME: return "帅气";
			case Personality.MEEK: return "温顺";
		}
		return "普通";
	}
}
