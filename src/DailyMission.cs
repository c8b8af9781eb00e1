/// <summary>
/// Config row of a daily mission; targetcount caps the progress and livecount is the liveness a
/// claim adds.
/// </summary>
public class DailyMission
{
	public int id;
	public int type;
	public string name;
	public string note1;
	public string note2;
	public int targetcount;
	public string image;
	public int livecount;
	public RewardType rewardtype;
	public int targetid;
	public int count;
}
