/*
 * Game-wide enums and plain data structs: match results, game modes, input schemes, cost and
 * reward kinds, sprite references, and ranking entries that each carry a team of CatSave records.
 */
using UnityEngine;
using System.Collections.Generic;

public enum GameResult
{
	WIN,
	LOSE,
	DRAW,
	NULL
};

public enum GameMode
{
	GARDEN,
	OUTSIDE,
	HOUSE,
	FIGHT
}

public enum ControlType
{
	KeyControl,
	TouchControl
}

public enum CostType
{
    FREE,
    CAN,
    GOLDFISH,
    SILVERFISH,
    REFRESHTICKET,
    ROPE,
    HP,
	EGGTICKET
}

public enum RewardType
{
	GOLDFISH,
	SILVERFISH,
	CAN,
	NUT,
	CAT,
	ACCOUNTTOY01,
	ACCOUNTTOY02,
	ACCOUNTTOY03,
	TOY,
	FURNITURE,
	REFRESHTICKET,
	ROPE,
	ACOUNTTOYGROUP,
	RANDOMCATA,
	LIVENESS,
	EGGTICKET,
	FEVERUP,
	BEAUTIFULUP,
	CLEVERUP,
	CUTEUP,
	HANDSOMEUP,
	MEEKUP,
	/// <summary>
	/// Values are implicit, so inserting a member shifts the number of every later one, NULL
	/// included.
	/// </summary>
	NULL
}

public struct nguisprite
{
	public string atlasname;
	public string spritename;
	public string dispritename;
	public Color fontColor;
}

public struct OneRankData
{
	public int accountID;
	public int rankPosition;
	public string nikName;
	/// <summary>
	/// totalPower is a string here but an int in the two local ranking structs below.
	/// </summary>
	public string totalPower;
	public bool isMyself;
	public List<CatSave> catTeam;
	public string photo;
}

public struct LocalTopRankDataList
{
	public int index;
	public int ID;
	public List<CatSave> catTeam;
	public string name;
	public int totalPower;
}

public struct LocalTopRankSave
{
	public int id;
	public int rebotid;
	public string name;
	public int totalPower;
	public string photo;
}
