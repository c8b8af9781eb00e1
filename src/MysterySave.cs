/// <summary>
/// Saved state of one shop offer: its bought flag and its reward target.
/// </summary>
public class MysterySave
{
	public int id;
	public int hasBuy;
	public int targetid;
}
