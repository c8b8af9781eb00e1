/// <summary>
/// Saved furniture entry; House counts entries whose lv is above zero.
/// </summary>
public class FurnitureSave
{
	public int id;
	public int lv;
	public int count;
}
