/// <summary>
/// Plain data record pairing a furniture id with its lv value.
/// </summary>
public class Furniture
{
	public int id;
	public int lv;
}
