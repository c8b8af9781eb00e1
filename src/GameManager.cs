/*
 * Scene-level MonoBehaviour that wires each UI panel singleton to its child under UIControl at
 * startup, and holds global settings and helpers. Awake stores the instance in application so that
 * panels can call resetGamePanel, which records gamemode and shows the matching operation bar.
 * Static helpers check and spend account currencies, saving and refreshing the money display after
 * each spend. Other helpers map reward types, personalities, qualities and bosses to sprites,
 * names and colours, and SortHouseCat orders saved cats by catalogue quality and then by level.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameManager : MonoBehaviour
{
	public static GameManager application;
	/// <summary>
	/// Starts as OUTSIDE to match the bar Start shows; resetGamePanel is the only writer in this
	/// class.
	/// </summary>
	public static GameMode gamemode = GameMode.OUTSIDE;
	public static bool isGuding;
	public static bool openData = false;
	public static bool IsInternalNetworkPlatform;
	// the TV remote's centre key: Unity reports it as KeyCode 10 on the boxes (JoystickButton0 is checked beside it)
	public static KeyCode DPAD_CENTER = (KeyCode)10;
	public static int catmaxlevel = 30;
	public static float moeLvAdd = 1f;
	public static string deviceID = "";
	public static string serialNum = "";
	public static string platformID = "";
	public static string platformStr = "";
	public static List<string> md5List = new List<string>();

	/// <summary>
	/// Assigned in Awake, before Start runs, so code running from Start onward can reach
	/// GameManager.application.
	/// </summary>
	void Awake()
	{
		application = this;
	}

	void Start()
	{
		// View hides each child unless asked to show it, so only NoticePanel and AccountPanel
		// start visible here.
		NoticePanel.GetInstance().transform = View("NoticePanel", true);
		NoticePanel.GetInstance().Init();
		PutCatPanel.GetInstance().transform = View("PutCatPanel");
		CatInfoPanel.GetInstance().transform = View("CatInfoPanel");
		InfoPanel.GetInstance().transform = View("InfoPanel");
		InfoPanel.GetInstance().Init();
		VIPRewardPanel.GetInstance().transform = View("VIPRewardPanel");
		// GetComponent returns null if this panel lacks a ControlUITV, and the call then throws,
		// so the rest of Start is skipped.
		VIPRewardPanel.GetInstance().transform.GetComponent<ControlUITV>().refreshButtonsTable(1, "OkBtn");
		SaveSettingPanel.GetInstance().Init(View("SaveSettingPanel"));
		SaveListPanel.GetInstance().Init(View("SaveListPanel"));
		SaveDetailPanel.GetInstance().Init(View("SaveDetailPanel"));
		HttpLoadingPanel.GetInstance().Init(View("HttpLoadingPanel"));
		AccountPanel account = AccountPanel.GetInstance();
		account.transform = View("AccountPanel", true);
		// The labels are found by fixed child paths; FindChild returns null for a missing path,
		// and GetComponent on that null then throws.
		account.goldfish.Add(account.transform.FindChild("goldfish/Label").GetComponent<UILabel>());
		account.eggticket.Add(account.transform.FindChild("eggticket/Label").GetComponent<UILabel>());
		account.refreshticket.Add(account.transform.FindChild("refreshticket/Label").GetComponent<UILabel>());
		account.RefMoney();
		account.RefHeadIcon();
		account.RefVipLevel();
		account.RefYueKa();
		OutSideOperationPanel.GetInstance().Init(View("OutSideOperationPanel"));
		HouseOperationPanel.GetInstance().Init(View("HouseOperationPanel"));
		GardenOperationPanel.GetInstance().Init(View("GardenOperationPanel"));
		LocalActivityData.GetInstance().GetLocalActivity();
		EggPanel.GetInstance().UpdateRedPoint();
		// Runs last, after all three operation bars have been initialised, so that only the
		// outside bar shows.
		resetGamePanel(GameMode.OUTSIDE);
	}

	/// <summary>
	/// Finds the child by name under UIControl and sets its active state; a missing name makes
	/// FindChild return null and the next line throw.
	/// </summary>
	Transform View(string name, bool show = false)
	{
		Transform t = UIControl.GetInstance().transform.FindChild(name);
		t.gameObject.SetActive(show);
		return t;
	}

	/// <summary>
	/// OUTSIDE, HOUSE or GARDEN shows exactly one bar; any other mode hides all three but is still
	/// recorded.
	/// </summary>
	public void resetGamePanel(GameMode mode)
	{
		gamemode = mode;
		OutSideOperationPanel.GetInstance().Show(mode == GameMode.OUTSIDE);
		HouseOperationPanel.GetInstance().Show(mode == GameMode.HOUSE);
		GardenOperationPanel.GetInstance().Show(mode == GameMode.GARDEN);
	}

	/// <summary>
	/// Checks a balance and, when cost is true, spends it. FREE always succeeds and saves nothing.
	/// For example, GOLDFISH 50 with 60 held leaves 10, then saves and refreshes the money labels;
	/// with 40 held it returns false and changes nothing.
	/// </summary>
	public static bool IsMoneyEnough(CostType type, int count, bool cost = true)
	{
		AccountSave a = DataManager.GetInstance().catsavedata.account;
		int have;
		switch (type)
		{
			case CostType.FREE: return true;
			case CostType.CAN: have = a.can; break;
			case CostType.GOLDFISH: have = a.goldfish; break;
			case CostType.SILVERFISH: have = a.silverfish; break;
			case CostType.REFRESHTICKET: have = a.refreshticket; break;
			case CostType.ROPE: have = a.rope; break;
			case CostType.EGGTICKET: have = a.eggticket; break;
			// Any CostType not listed above counts as unaffordable.
			default: return false;
		}
		// A balance equal to the count is enough.
		if (have < count)
			return false;
		if (!cost)
			return true;
		// The second switch repeats the same cases so that the deduction hits the same field that
		// was checked.
		switch (type)
		{
			case CostType.CAN: a.can -= count; break;
			case CostType.GOLDFISH: a.goldfish -= count; break;
			case CostType.SILVERFISH: a.silverfish -= count; break;
			case CostType.REFRESHTICKET: a.refreshticket -= count; break;
			case CostType.ROPE: a.rope -= count; break;
			case CostType.EGGTICKET: a.eggticket -= count; break;
		}
		// Every successful spend is saved at once, and then the money labels are refreshed.
		DataManager.GetInstance().Save();
		AccountPanel.GetInstance().RefMoney();
		return true;
	}

	/// <summary>
	/// By default the sprite comes from the Common atlas and is named after the lower-cased enum
	/// name, so GOLDFISH gives "goldfish". Cats and nuts take their image from the data tables, and
	/// the disabled sprite always adds "_dis".
	/// </summary>
	public static nguisprite GetRewardTypeSprite(RewardType type, int targetid)
	{
		nguisprite s = new nguisprite();
		s.atlasname = "Common";
		s.fontColor = Color.white;
		switch (type)
		{
			case RewardType.CAT:
				s.atlasname = "CatHead";
				s.spritename = DataManager.GetInstance().GetCat(targetid).image;
				break;
			case RewardType.NUT:
				s.atlasname = "Nut";
				// Find returns null for an unknown nut id, and reading image from it then throws.
				s.spritename = DataManager.GetInstance().catdata.nutsinfo.Find(n => n.id == targetid).image;
				break;
			case RewardType.RANDOMCATA:
				s.atlasname = "CatHead";
				s.spritename = "randomcata";
				break;
			default:
				s.spritename = type.ToString().ToLower();
				break;
		}
		s.dispritename = s.spritename + "_dis";
		return s;
	}

	/// <summary>
	/// Most reward types have fixed display names; NUT and CAT look their names up by targetid, and
	/// unlisted types return an empty string.
	/// </summary>
	public static string GetRewardTypeName(RewardType type, int targetid)
	{
		switch (type)
		{
			case RewardType.GOLDFISH: return "金鱼干";
			case RewardType.SILVERFISH: return "银鱼干";
			case RewardType.CAN: return "猫罐头";
			case RewardType.NUT: return DataManager.GetInstance().catdata.nutsinfo.Find(n => n.id == targetid).nutname;
			case RewardType.CAT: return DataManager.GetInstance().GetCat(targetid).catname;
			case RewardType.ACCOUNTTOY01: return "逗猫棒";
			case RewardType.ACCOUNTTOY02: return "毛线球";
			case RewardType.ACCOUNTTOY03: return "猫抓板";
			case RewardType.TOY: return "玩具";
			case RewardType.FURNITURE: return "家具";
			case RewardType.REFRESHTICKET: return "刷新券";
			case RewardType.ROPE: return "逗猫绳";
			case RewardType.ACOUNTTOYGROUP: return "玩具礼包";
			case RewardType.RANDOMCATA: return "随机A级猫";
			case RewardType.LIVENESS: return "活跃度";
			case RewardType.EGGTICKET: return "砸蛋锤";
			case RewardType.FEVERUP: return "狂热提升";
			case RewardType.BEAUTIFULUP: return "魅力提升";
			case RewardType.CLEVERUP: return "聪明提升";
			case RewardType.CUTEUP: return "可爱提升";
			case RewardType.HANDSOMEUP: return "帅气提升";
			case RewardType.MEEKUP: return "温顺提升";
		}
		return string.Empty;
	}

	/// <summary>
	/// Personalities not listed fall through to the final colour.
	/// </summary>
	public static Color32 GetPersonalityColor32(Personality p)
	{
		switch (p)
		{
			case Personality.BEAUTIFUL: return new Color32(255, 105, 180, 255);
			case Personality.CLEVER: return new Color32(64, 140, 255, 255);
			case Personality.CUTE: return new Color32(255, 165, 0, 255);
			case Personality.HANDSOME: return new Color32(150, 90, 220, 255);
			case Personality.MEEK: return new Color32(60, 180, 75, 255);
		}
		return new Color32(95, 65, 42, 255);
	}

	/// <summary>
	/// Qualities other than B, A, S and SS get the final colour.
	/// </summary>
	public static Color GetQualityColor(CatQuality q)
	{
		switch (q)
		{
			case CatQuality.B: return new Color(0.2f, 0.7f, 0.2f);
			case CatQuality.A: return new Color(0.18f, 0.35f, 0.98f);
			case CatQuality.S: return new Color(0.84f, 0.33f, 0.98f);
			case CatQuality.SS: return new Color(0.84f, 0.38f, 0.02f);
		}
		return new Color(0.37f, 0.25f, 0.16f);
	}

	/// <summary>
	/// Plain concatenation, so bossId 3 gives "boss03" while 12 gives "boss012".
	/// </summary>
	public static string GetSpriteNameByBossID(int bossId)
	{
		return "boss0" + bossId;
	}

	// higher quality first, then higher level
	public static void SortHouseCat(List<CatSave> cats)
	{
		// Both cats are looked up in DataManager on every comparison. Comparing y to x makes both
		// keys descending, so of two cats with equal quality at lv 5 and lv 9, the lv 9 cat comes
		// first.
		cats.Sort((x, y) =>
		{
			int q = DataManager.GetInstance().GetCat(y.id).quality.CompareTo(DataManager.GetInstance().GetCat(x.id).quality);
			return q != 0 ? q : y.lv.CompareTo(x.lv);
		});
	}

	/// <summary>
	/// Local gifts follow the internal-network platform flag directly.
	/// </summary>
	public static bool isLocalGift()
	{
		return IsInternalNetworkPlatform;
	}

	/// <summary>
	/// A null message falls back to the default connection-failure text.
	/// </summary>
	public static void NoticeNoInternet(string msg = null)
	{
		NoticePanel.GetInstance().Notice01(msg ?? "网络连接失败");
	}
}
