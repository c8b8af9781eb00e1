/// <summary>
/// Data for one nut type: id, display name, image and quality.
/// </summary>
public class Nut
{
	public int id;
	public string nutname;
	public string image;
	public NutRandomQuality quality;
}
