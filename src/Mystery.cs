/// <summary>
/// One magic-shop offer: what it rewards, how many, and its price in which currency.
/// </summary>
public class Mystery
{
	public int id;
	public int BiaoQian;
	public int quailty;
	public RewardType rewardtype;
	public int targetid;
	public int count;
	public CostType costtype;
	public int price;
}
