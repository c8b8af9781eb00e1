using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Values start at 1 and count up in declared order, so inserting a member renumbers every later
/// one. Zero names no member.
/// </summary>
public enum AchieveType
{
	Meili = 1,				//魅力成就
	Congming,				//聪明成就
	Keai,					//可爱成就
	Shuaiqi,				//帅气成就
	Wenshun,				//温顺成就
	Quanneng,				//全能成就
	Jiangbei,				//薑饼成就
	Maomi,					//猫咪成就
	Wanju,					//玩具成就
	Jiaju,					//家具成就
	Weiyang,				//喂养成就
	Nongchang,				//农场成就
	Chanshi,				//铲屎成就
	Xizao,					//洗澡成就
	Weishi,					//喂食成就
	Tianshu,				//添属成就
	Jinyugan,				//晋字感成就
}

public enum JiangliType
{
	songli,
	manzu
}

public struct ActivityList
{
	public string name;
	public int type;
	public int id;
	public int status;//-1 过期 0 默认 签到奖励 1可以签到领取 2已经领取 3未达到 4已领取
	public List<int> conditions;//完成条件 小于 总需求数量
	public List<List<rewardInfo>> rewardList;
	public string start_time;
	public string end_time;
}

public struct rewardInfo
{
	public RewardType type;
	public int count;
	public int count2;
	public int targetid;
	public int rand;
	public int lv;
}
