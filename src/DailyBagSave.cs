/// <summary>
/// Today's progress on one daily mission; taken becomes 1 once its liveness has been claimed.
/// </summary>
public class DailyBagSave
{
	public int id;
	public int currentcount;
	public int taken;
}
