using System.Collections.Generic;
using Com.Game.Module;

public class CatData
{
	public List<CatInfo> catsinfo = new List<CatInfo>();
	public List<CatSkillInfo> catskills = new List<CatSkillInfo>();
	public List<Mystery> mysterys = new List<Mystery>();
	public List<Nut> nutsinfo = new List<Nut>();
	public List<DailyMission> dailymissions = new List<DailyMission>();
	// eggrewards[quality - 1]: rand is the weight; for CAT the targetid is a CatQuality
	public List<List<rewardInfo>> eggrewards = new List<List<rewardInfo>>();
	// {level, recharge total, gold-egg cap, free mystery refreshes a day}
	public List<int[]> vips = new List<int[]>();
	public List<FightLevelInfo> fightlevels = new List<FightLevelInfo>();
	// {code, kind 1..4}
	public List<string[]> giftcodes = new List<string[]>();
	public List<string> shieldName = new List<string>();
}
