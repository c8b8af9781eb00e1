/// <summary>
/// Plain record of one placed cat's id and the room number it occupies.
/// </summary>
public class HouseCat
{
	public int id;
	public int room;
}
