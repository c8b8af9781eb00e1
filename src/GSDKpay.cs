/*
 * Builds a shop product table for the current channel and answers lookups on it. The constructor
 * reads the SDK channel name: one channel gets two weekly cards first, every other channel gets
 * two monthly cards, and four shared goldfish packs follow. IsMonthCardGame and GetIdInMyShopList
 * both read that table.
 */
using System.Collections.Generic;
using GSDKUnityLib;

public class GSDKpay
{
	private static GSDKpay _instance;
	public static bool isJSDX = false;
	// {id, price, name}; channels selling weekly cards list "019" first
	public List<string[]> myShopList = new List<string[]>();

	public static GSDKpay GetInstance()
	{
		if (_instance == null)
			_instance = new GSDKpay();
		return _instance;
	}

	public GSDKpay()
	{
		if (GSDK.Instance.GSDKChannelName == "tjltINTV")
		{
			myShopList.Add(new string[] { "019", "8", "周卡" });
			myShopList.Add(new string[] { "020", "20", "尊贵周卡" });
		}
		else
		{
			myShopList.Add(new string[] { "025", "30", "尊贵月卡" });
			myShopList.Add(new string[] { "024", "12", "月卡" });
		}
		myShopList.Add(new string[] { "001", "6", "60金鱼干" });
		myShopList.Add(new string[] { "002", "10", "100金鱼干" });
		myShopList.Add(new string[] { "003", "15", "160金鱼干" });
		myShopList.Add(new string[] { "004", "50", "550金鱼干" });
	}

	public bool IsMonthCardGame()
	{
		// Relies on the constructor's order, since row 0 is "019" only on the weekly-card channel.
		return myShopList[0][0] != "019";
	}

	public int GetIdInMyShopList(int price)
	{
		// Matches the price as a string, so the first row with that price wins. For example, price
		// 10 parses "002" to 2, and a price not in the table returns 0.
		foreach (string[] row in myShopList)
			if (row[1] == price.ToString())
				return int.Parse(row[0]);
		return 0;
	}
}
