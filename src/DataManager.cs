/*
 * Holds the game config, the player's save and every change made to the save. InitLocalDB reads
 * CatData from Config.json and must run before InitSaveData, which builds a new save from that
 * config when none is stored. The whole CatSaveData lives as JSON in one SQLite row with id 1.
 * Each mutator changes the object and then calls Save, which rewrites that row; SaveMoney also
 * refreshes AccountPanel's money labels. CheckDay resets the daily state whenever the server day
 * changes, and a LocalActivity table keeps promotions as rows that are merged on load.
 */
using System;
using System.Collections.Generic;
using System.IO;
using LitJson;
using Microsoft.Data.Sqlite;
using UnityEngine;

public class DataManager
{
	private static DataManager _instance;
	/// <summary>
	/// Folder override for the database; when it is null or empty, Application.persistentDataPath
	/// is used.
	/// </summary>
	public static string persistendatapath;
	public CatData catdata;
	public CatSaveData catsavedata;
	public bool initlocal;
	public bool initsave;
	/// <summary>
	/// Id of the cat a new save starts with, adopted at level 1.
	/// </summary>
	private const int startCat = 1;

	public static DataManager GetInstance()
	{
		if (_instance == null)
			_instance = new DataManager();
		return _instance;
	}

	public bool InitLocalDB(MonoBehaviour host)
	{
		// A missing or malformed file throws here, and initlocal stays false.
		catdata = JsonMapper.ToObject<CatData>(File.ReadAllText(Path.Combine(Application.streamingAssetsPath, "Config.json")));
		initlocal = true;
		return true;
	}

	public bool InitSaveData(MonoBehaviour host)
	{
		Execute("CREATE TABLE IF NOT EXISTS SaveData (id INTEGER PRIMARY KEY, data TEXT)");
		string json = null;
		using (SqliteConnection con = Open())
		using (SqliteCommand cmd = new SqliteCommand("SELECT data FROM SaveData WHERE id = 1", con))
			json = cmd.ExecuteScalar() as string;
		// With no row yet, a fresh save is built; that reads catdata, so InitLocalDB must have run
		// first.
		catsavedata = json == null ? NewSave() : JsonMapper.ToObject<CatSaveData>(json);
		CheckDay();
		// Stores a new or unchanged save straight away.
		Save();
		initsave = true;
		return true;
	}

	public string BundleDatePath(string file)
	{
		return Path.Combine(SaveFolder(), file);
	}

	private string SaveFolder()
	{
		string dir = string.IsNullOrEmpty(persistendatapath) ? Application.persistentDataPath : persistendatapath;
		// Creating a folder that already exists does nothing.
		Directory.CreateDirectory(dir);
		return dir;
	}

	private SqliteConnection Open()
	{
		// A new connection on every call; callers dispose of it.
		SqliteConnection con = new SqliteConnection("Data Source=" + Path.Combine(SaveFolder(), "SaveData.db"));
		con.Open();
		return con;
	}

	private void Execute(string sql, params object[] values)
	{
		using (SqliteConnection con = Open())
		using (SqliteCommand cmd = new SqliteCommand(sql, con))
		{
			// The values bind in order to $p0, $p1 and so on, so the SQL text must use those
			// names.
			for (int i = 0; i < values.Length; i++)
				cmd.Parameters.AddWithValue("$p" + i, values[i]);
			cmd.ExecuteNonQuery();
		}
	}

	public void Save()
	{
		// INSERT OR REPLACE keeps a single row with id 1.
		Execute("INSERT OR REPLACE INTO SaveData (id, data) VALUES (1, $p0)", JsonMapper.ToJson(catsavedata));
	}

	private void SaveMoney()
	{
		Save();
		AccountPanel.GetInstance().RefMoney();
	}

	private CatSaveData NewSave()
	{
		CatSaveData s = new CatSaveData();
		s.account = new AccountSave();
		s.account.housename = "喵星小屋";
		s.account.goldfish = 500;
		s.account.silverfish = 2000;
		s.account.can = 10;
		s.account.rope = 5;
		s.account.eggticket = 3;
		s.account.refreshticket = 2;
		// Egg qualities by egg slot; SetNewEgg writes slot eggId - 1.
		s.account.eggList.AddRange(new int[] { 1, 1, 2, 1, 1, 2, 1, 3 });
		s.account.guide = (int)NormalGuideType.GuideOuther;
		foreach (CatInfo ci in catdata.catsinfo)
		{
			CatSave cs = new CatSave();
			cs.id = ci.id;
			cs.name = ci.catname;
			// Five stat bonus slots, indexed like the stat-up rewards in GetReward.
			cs.add = new int[5];
			cs.skillslevel = new int[ci.skillList.Count];
			for (int i = 0; i < cs.skillslevel.Length; i++)
				cs.skillslevel[i] = 1;
			// Only the start cat is adopted; the others stay at level 0 and unseen.
			if (ci.id == startCat)
			{
				cs.lv = 1;
				cs.appear = true;
				s.account.headicon = ci.image;
			}
			s.catssave.Add(cs);
		}
		for (int i = 1; i <= 6; i++)
		{
			FurnitureSave fs = new FurnitureSave();
			fs.id = i;
			// Furniture 1 to 4 starts owned at level 1 with one piece each; 5 and 6 start at level
			// 0 with none.
			fs.lv = i <= 4 ? 1 : 0;
			fs.count = fs.lv;
			s.furnituresave.Add(fs);
		}
		return s;
	}

	// a new server day brings a new set of daily missions, free refreshes and the login reward
	private void CheckDay()
	{
		string today = GetSeverTime.GetInstance().GetTime().ToString("yyyy-MM-dd");
		// Days compare as yyyy-MM-dd strings, so any different string counts as a new day, an
		// earlier one included.
		if (catsavedata.account.day == today)
			return;
		catsavedata.account.day = today;
		catsavedata.account.freemysterycount = 0;
		catsavedata.account.takedailyreward = false;
		// Each configured mission gets a zeroed entry, and the old day's progress and claims are
		// dropped.
		catsavedata.dailybagssave.Clear();
		foreach (DailyMission m in catdata.dailymissions)
		{
			DailyBagSave d = new DailyBagSave();
			d.id = m.id;
			catsavedata.dailybagssave.Add(d);
		}
		Save();
	}

	public CatInfo GetCat(int id)
	{
		return catdata.catsinfo.Find(c => c.id == id);
	}

	// PutCatPanel reads the save of icons not yet given a cat (id 0): they get a blank one
	public CatSave GetCatSave(int id)
	{
		// The blank save is not added to catssave.
		return catsavedata.catssave.Find(c => c.id == id) ?? new CatSave();
	}

	public int GetCatCount()
	{
		return catsavedata.catssave.FindAll(c => c.lv > 0).Count;
	}

	public int GetHouseCatCount()
	{
		return catsavedata.catssave.FindAll(c => c.lv > 0 && c.putinscene).Count;
	}

	public CatSkillInfo GetCatSkill(int skillId)
	{
		return catdata.catskills.Find(s => s.id == skillId);
	}

	public string getCatskillNote(int catId, int skillId, int skillLevel)
	{
		CatSkillInfo s = GetCatSkill(skillId);
		// Level 1 uses basevalue alone: base 5 with levelvalue 2 gives 9 at level 3, which is
		// formatted into note.
		return string.Format(s.note, s.basevalue + s.levelvalue * Math.Max(0, skillLevel - 1));
	}

	public int getCatMoeTotal(CatSave cs)
	{
		CatInfo ci = GetCat(cs.id);
		int lvx = Math.Max(0, cs.lv - 1);
		float total = 0;
		// Per stat: the start value, plus (lv - 1) level-ups scaled by moeLvAdd, plus bonuses; the
		// float sum is truncated.
		for (int i = 0; i < 5; i++)
			total += ci.startmoe[i] + lvx * ci.updatemoe[i] * GameManager.moeLvAdd + cs.add[i];
		return (int)total;
	}

	public void AddCatTotalWin(int catId, int count)
	{
		GetCatSave(catId).totalwin += count;
		Save();
	}

	public void SetCatPutInScene(int catId, int put)
	{
		CatSave cs = GetCatSave(catId);
		// Any value other than 1 takes the cat out; the room is always set to the current indoor
		// scene.
		cs.putinscene = put == 1;
		cs.room = catsavedata.account.indoorscene;
		Save();
	}

	// owned: only adopted cats; anyLevel: cats at the max level too. 0 when none fits.
	public int randomCatByQuality(CatQuality q, bool owned = false, bool anyLevel = false)
	{
		List<int> ids = new List<int>();
		foreach (CatInfo ci in catdata.catsinfo)
		{
			CatSave cs = GetCatSave(ci.id);
			if (ci.quality == q && (!owned || cs.lv > 0) && (anyLevel || cs.lv < GameManager.catmaxlevel))
				ids.Add(ci.id);
		}
		// Uniform pick; the upper bound of Range is exclusive.
		return ids.Count == 0 ? 0 : ids[UnityEngine.Random.Range(0, ids.Count)];
	}

	public int randomCatByQualityMagic(CatQuality q)
	{
		return randomCatByQuality(q);
	}

	// show: the cat of an already granted reward is only shown (marked as seen)
	public void GetReward(RewardType type, int targetid, int count, bool show = false, int lv = 0)
	{
		AccountSave a = catsavedata.account;
		// The show path grants nothing but still saves.
		if (show)
		{
			if (type == RewardType.CAT)
				GetCatSave(targetid).appear = true;
			Save();
			return;
		}
		switch (type)
		{
			case RewardType.GOLDFISH: a.goldfish += count; break;
			case RewardType.SILVERFISH: a.silverfish += count; break;
			case RewardType.CAN: a.can += count; break;
			case RewardType.REFRESHTICKET: a.refreshticket += count; break;
			case RewardType.ROPE: a.rope += count; break;
			case RewardType.EGGTICKET: a.eggticket += count; break;
			case RewardType.LIVENESS: a.liveness += count; break;
			case RewardType.ACCOUNTTOY01: a.toy01 += count; break;
			case RewardType.ACCOUNTTOY02: a.toy02 += count; break;
			case RewardType.ACCOUNTTOY03: a.toy03 += count; break;
			case RewardType.ACOUNTTOYGROUP:
				a.toy01 += count;
				a.toy02 += count;
				a.toy03 += count;
				break;
			case RewardType.NUT: AddAt(catsavedata.nutssave, targetid, count); break;
			case RewardType.TOY: AddAt(catsavedata.toyssave, targetid, count); break;
			case RewardType.FURNITURE:
				FurnitureSave fs = catsavedata.furnituresave.Find(f => f.id == targetid);
				if (fs == null)
				{
					fs = new FurnitureSave();
					fs.id = targetid;
					catsavedata.furnituresave.Add(fs);
				}
				fs.count += count;
				fs.lv = Math.Max(fs.lv, 1);
				break;
			case RewardType.CAT: AddCatFavor(targetid, count); break;
			case RewardType.RANDOMCATA: AddCatFavor(randomCatByQuality(CatQuality.A, false, true), count); break;
			case RewardType.BEAUTIFULUP:
			case RewardType.CLEVERUP:
			case RewardType.CUTEUP:
			case RewardType.HANDSOMEUP:
			case RewardType.MEEKUP:
				// The offset from BEAUTIFULUP picks the add slot, so these five values must stay
				// consecutive and in this order.
				GetCatSave(targetid).add[type - RewardType.BEAUTIFULUP] += count;
				break;
		}
		// Saves and refreshes the money labels for every type, including types not listed above.
		SaveMoney();
	}

	private void AddAt(List<int> list, int index, int count)
	{
		// Pads with zeros: with 2 entries and index 4, the list grows to 5 entries before the
		// count is added.
		while (list.Count <= index)
			list.Add(0);
		list[index] += count;
	}

	private void AddCatFavor(int catId, int count)
	{
		CatSave cs = GetCatSave(catId);
		cs.appear = true;
		// The first grant only adopts the cat at level 1; its count is not added as favor.
		if (cs.lv == 0)
		{
			cs.lv = 1;
			return;
		}
		cs.favor += count;
		int need = GetCat(catId).favor;
		// Levels up while the favor covers the threshold: favor 25 with need 10 at level 1 becomes
		// level 3 with 5 left, if that is below the max; at the max, favor keeps accumulating.
		while (cs.lv < GameManager.catmaxlevel && cs.favor >= need)
		{
			cs.favor -= need;
			cs.lv++;
		}
	}

	public void AddGoldFish(int count)
	{
		catsavedata.account.goldfish += count;
		SaveMoney();
	}

	public void SetTotalMoneyCount(int v)
	{
		// Adds to the running total rather than setting it.
		catsavedata.account.totalmoney += v;
		Save();
	}

	public void SetTotalGoldFishAct(int v)
	{
		catsavedata.account.totalgoldfishact += v;
		Save();
	}

	public void SetTotalGoldFishActZero()
	{
		catsavedata.account.totalgoldfishact = 0;
		Save();
	}

	public void SetActGiftBuy(string flags)
	{
		catsavedata.account.actgiftbuy = flags;
		Save();
	}

	public void SetCanTakeSingleGoldFish()
	{
		catsavedata.account.cantakesingle = "";
		Save();
	}

	public void SetTakeSingleGoldFishGift()
	{
		catsavedata.account.takesinglegift = "";
		Save();
	}

	// a code of the config's giftcodes works once per save; 0 = invalid
	public int UseLocalCode(string code)
	{
		string[] row = catdata.giftcodes.Find(g => g[0] == code);
		// Unknown or already used codes return 0; row[1] holds the value that is returned.
		if (row == null || catsavedata.account.usedcodes.Contains(code))
			return 0;
		catsavedata.account.usedcodes.Add(code);
		Save();
		return int.Parse(row[1]);
	}

	public DailyMission GetDailyMission(int id)
	{
		return catdata.dailymissions.Find(m => m.id == id);
	}

	public DailyBagSave GetDailySave(int id)
	{
		return catsavedata.dailybagssave.Find(d => d.id == id);
	}

	public void DailyCount(int id, int count = 1)
	{
		// Resets first so that progress lands in today's entries; unknown ids are ignored.
		CheckDay();
		DailyBagSave d = GetDailySave(id);
		if (d == null)
			return;
		// Progress stops at the mission's targetcount.
		d.currentcount = Math.Min(d.currentcount + count, GetDailyMission(id).targetcount);
		Save();
	}

	public void DailyBagTaken(int id)
	{
		DailyBagSave d = GetDailySave(id);
		// A mission can be claimed once a day; repeated claims add nothing.
		if (d == null || d.taken == 1)
			return;
		d.taken = 1;
		catsavedata.account.liveness += GetDailyMission(id).livecount;
		Save();
	}

	public void AddEggCount(int count)
	{
		catsavedata.account.eggCount += count;
		Save();
	}

	public void SetAutoEgg()
	{
		catsavedata.account.autoEgg = !catsavedata.account.autoEgg;
		Save();
	}

	public void SetFreeEggTime()
	{
		catsavedata.account.lastfreeeggtime = GetSeverTime.GetInstance().GetTime();
		Save();
	}

	public void SetNewEgg(int eggId, int quality)
	{
		catsavedata.account.eggList[eggId - 1] = quality;
		Save();
	}

	public int GetMaxGoldEgg(int vip)
	{
		int[] row = catdata.vips.Find(v => v[0] == vip);
		// A level missing from vips gets a cap of 1.
		return row == null ? 1 : row[2];
	}

	public rewardInfo randomLuckyItem(int eggQuality)
	{
		List<rewardInfo> rows = catdata.eggrewards[eggQuality - 1];
		int total = 0;
		foreach (rewardInfo r in rows)
			total += r.rand;
		// Weighted pick: weights 5, 3 and 2 give a total of 10; a roll of 6 passes the first row
		// (leaving 1) and stops at the second.
		int roll = UnityEngine.Random.Range(0, total);
		rewardInfo ret = rows[0];
		foreach (rewardInfo r in rows)
		{
			ret = r;
			if (roll < r.rand)
				break;
			roll -= r.rand;
		}
		if (ret.type == RewardType.CAT)
		{
			// For cat rewards targetid holds a quality; a cat below the max level is preferred,
			// otherwise any cat of that quality, and 0 if there is none.
			int id = randomCatByQuality((CatQuality)ret.targetid);
			ret.targetid = id != 0 ? id : randomCatByQuality((CatQuality)ret.targetid, false, true);
		}
		return ret;
	}

	public Mystery GetMystery(int id)
	{
		return catdata.mysterys.Find(m => m.id == id);
	}

	public void AddShop(int mysteryId, int hasBuy, int targetId)
	{
		MysterySave m = new MysterySave();
		m.id = mysteryId;
		m.hasBuy = hasBuy;
		m.targetid = targetId;
		catsavedata.mysterysave.Add(m);
		Save();
	}

	public void DeleteShop()
	{
		catsavedata.mysterysave.Clear();
		Save();
	}

	public void SetMysteryTime()
	{
		catsavedata.account.mysterytime = GetSeverTime.GetInstance().GetTime();
		Save();
	}

	public int GetFreeMystoryCount()
	{
		// Resets first, so on a new day this reads 0.
		CheckDay();
		return catsavedata.account.freemysterycount;
	}

	public void SetFreeMystroyCount()
	{
		CheckDay();
		catsavedata.account.freemysterycount++;
		Save();
	}

	public int GetVIPLevel()
	{
		return catsavedata.account.vip;
	}

	public void SetVIPLevel()
	{
		// Raises the level to the highest one whose v[1] total has been reached; it never lowers
		// the level.
		foreach (int[] v in catdata.vips)
			if (catsavedata.account.totalmoney >= v[1] && v[0] > catsavedata.account.vip)
				catsavedata.account.vip = v[0];
		Save();
	}

	public DateTime GetMouthCardTime()
	{
		return catsavedata.account.monthcardtime;
	}

	public DateTime GetSuperMonthCatdTime()
	{
		return catsavedata.account.supermonthcardtime;
	}

	public DateTime GetWeekCardTime()
	{
		return catsavedata.account.weekcardtime;
	}

	public DateTime GetSuperWeekCardTime()
	{
		return catsavedata.account.superweekcardtime;
	}

	// a card adds its days from max(now, current end) and one claim a day
	private DateTime Extend(DateTime end, int days)
	{
		DateTime now = GetSeverTime.GetInstance().GetTime();
		// A card ending in 3 days plus 7 days ends in 10; an expired card runs 7 days from now.
		return (end > now ? end : now).AddDays(days);
	}

	public void SetWeekCardEndTime()
	{
		catsavedata.account.weekcardtime = Extend(catsavedata.account.weekcardtime, 7);
		catsavedata.account.monthcount += 7;
		Save();
	}

	public void SetSuperWeekCardEndTime()
	{
		catsavedata.account.superweekcardtime = Extend(catsavedata.account.superweekcardtime, 7);
		catsavedata.account.supermonthcount += 7;
		Save();
	}

	public void SetSuperMonthCardEndTime()
	{
		catsavedata.account.supermonthcardtime = Extend(catsavedata.account.supermonthcardtime, 30);
		catsavedata.account.supermonthcount += 30;
		Save();
	}

	public void SetmonthCount(int v)
	{
		catsavedata.account.monthcount = v;
		Save();
	}

	public void SetsupermonthCount(int v)
	{
		catsavedata.account.supermonthcount = v;
		Save();
	}

	public int GetSoundOn()
	{
		return catsavedata.account.soundon;
	}

	public int GetMusicOn()
	{
		return catsavedata.account.musicon;
	}

	public void SetSoundOn()
	{
		// Toggles between 1 and 0.
		catsavedata.account.soundon = 1 - catsavedata.account.soundon;
		Save();
	}

	public void SetMusicOn()
	{
		catsavedata.account.musicon = 1 - catsavedata.account.musicon;
		Save();
	}

	public void SetHeadName(string icon)
	{
		catsavedata.account.headicon = icon;
		Save();
	}

	public void SetWXLoginAccount(string account)
	{
		catsavedata.account.WXLoginAccount = account;
		Save();
	}

	public void SetWXLoginTime(string time)
	{
		catsavedata.account.WXLoginTime = time;
		Save();
	}

	public void SetSaveAccount(string account)
	{
		catsavedata.account.saveaccount = account;
		Save();
	}

	public void SetSaveID(int id)
	{
		catsavedata.account.saveid = id;
		Save();
	}

	public CatSaveData GetSaveFromNet(JsonData data)
	{
		return JsonMapper.ToObject<CatSaveData>(data.ToJson());
	}

	public void RestoreSave(JsonData data)
	{
		// The whole save is replaced by the downloaded one, then stored and shown.
		catsavedata = GetSaveFromNet(data);
		SaveMoney();
	}

	public bool isHaveTableInTheSaveData(string table)
	{
		using (SqliteConnection con = Open())
		using (SqliteCommand cmd = new SqliteCommand("SELECT count(*) FROM sqlite_master WHERE type = 'table' AND name = $p0", con))
		{
			cmd.Parameters.AddWithValue("$p0", table);
			// count(*) comes back as a long.
			return (long)cmd.ExecuteScalar() > 0;
		}
	}

	public void CreatLocalActivityTable()
	{
		Execute("CREATE TABLE IF NOT EXISTS LocalActivity (name TEXT, type INTEGER, id INTEGER, status INTEGER, conditions TEXT, rewards TEXT, start_time TEXT, end_time TEXT)");
	}

	public void DeleteTableInTheSaveData(string table)
	{
		// The name is double-quoted, with embedded quotes doubled, so it is read as one
		// identifier.
		Execute("DROP TABLE IF EXISTS \"" + table.Replace("\"", "\"\"") + "\"");
	}

	public void InsertLocalActivityTable(ActivityList a)
	{
		CreatLocalActivityTable();
		// The lists are stored as JSON text and parsed back on load.
		Execute("INSERT INTO LocalActivity VALUES ($p0, $p1, $p2, $p3, $p4, $p5, $p6, $p7)", a.name, a.type, a.id, a.status,
			JsonMapper.ToJson(a.conditions), JsonMapper.ToJson(a.rewardList), a.start_time, a.end_time);
	}

	public void DeleteLocalActivityTable(int type)
	{
		Execute("DELETE FROM LocalActivity WHERE type = $p0", type);
	}

	// rows of one type (type 1: of one name) merge into one entry, as LocalActivityData builds them
	public bool TryLoadLocalActivityTable(Dictionary<int, ActivityList> lists)
	{
		lists.Clear();
		// No table means nothing is stored: the result is false with an empty dictionary.
		if (!isHaveTableInTheSaveData("LocalActivity"))
			return false;
		using (SqliteConnection con = Open())
		using (SqliteCommand cmd = new SqliteCommand("SELECT name, type, id, status, conditions, rewards, start_time, end_time FROM LocalActivity ORDER BY rowid", con))
		using (SqliteDataReader r = cmd.ExecuteReader())
		{
			while (r.Read())
			{
				ActivityList a = new ActivityList();
				a.name = r.GetString(0);
				a.type = r.GetInt32(1);
				a.id = r.GetInt32(2);
				a.status = r.GetInt32(3);
				a.conditions = JsonMapper.ToObject<List<int>>(r.GetString(4));
				a.rewardList = JsonMapper.ToObject<List<List<rewardInfo>>>(r.GetString(5));
				a.start_time = r.GetString(6);
				a.end_time = r.GetString(7);
				int key = -1;
				foreach (KeyValuePair<int, ActivityList> kv in lists)
					if (kv.Value.type == a.type && (a.type != 1 || kv.Value.name == a.name))
						key = kv.Key;
				if (key < 0)
				{
					// Keys run 0, 1, 2 in order of first appearance.
					lists.Add(lists.Count, a);
					continue;
				}
				ActivityList m = lists[key];
				// Merged tiers are appended in row order: conditions [6] then [30] become [6, 30],
				// and the higher id is kept.
				m.id = Math.Max(m.id, a.id);
				m.conditions.AddRange(a.conditions);
				m.rewardList.AddRange(a.rewardList);
				lists[key] = m;
			}
		}
		// Also false when the table has no rows.
		return lists.Count > 0;
	}
}
