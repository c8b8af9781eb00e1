/*
 * Account part of the save, stored as JSON with the rest of CatSaveData by DataManager; its fields
 * hold counters, card end times and comma-separated flag strings.
 */
using System;
using System.Collections.Generic;

public class AccountSave
{
	public string saveaccount = "0";
	public int saveid;
	public int userid;
	public string headicon;
	public string housename;
	public int vip;
	public int totalmoney;
	public int goldfish;
	public int silverfish;
	public int can;
	public int rope;
	public int eggticket;
	public int refreshticket;
	public int liveness;
	public int toy01;
	public int toy02;
	public int toy03;
	public int eggCount;
	public List<int> eggList = new List<int>();
	public bool autoEgg;
	public DateTime lastfreeeggtime;
	public bool takedailyreward;
	/// <summary>
	/// Server day of the last daily reset, as yyyy-MM-dd; CheckDay compares the current day with
	/// it.
	/// </summary>
	public string day = "";
	public DateTime mysterytime;
	public int freemysterycount;
	public DateTime monthcardtime;
	public DateTime supermonthcardtime;
	public DateTime weekcardtime;
	public DateTime superweekcardtime;
	public int monthcount;
	public int supermonthcount;
	public int totalgoldfishact;
	/// <summary>
	/// One 0/1 claim flag per cumulative tier, comma-separated.
	/// </summary>
	public string actgiftbuy = "";
	public string cantakesingle = "";
	public string takesinglegift = "";
	public int indoorscene = 1;
	public int guide;
	/// <summary>
	/// 1 means on and 0 off; each toggle sets it to 1 minus the value.
	/// </summary>
	public int soundon = 1;
	public int musicon = 1;
	public string WXLoginAccount = "0";
	public string WXLoginTime = "";
	public List<string> usedcodes = new List<string>();
}
