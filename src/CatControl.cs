using UnityEngine;
using Spine.Unity;

public enum CatNeedType
{
	NONE,//无需求
	FOOD,//饥饿值
	SHOWER,//清洁值
	SHIT//排泄
}

public enum CatSkillFunc
{
	NONE,
	//被喂羊驼棒，下调附近不聪明的猫100/50%
	MinusBeautifulSmall,
	//被喂鲜鱼，下调附近不帅气的猫100/50%
	MinusHandsomeSmall,
	//被喂木天蓼，下调附近不可爱的猫100/50%
	MinusCuteSmall,
	//被喂咖啡，下调附近不聪明的猫100/50%
	MinusCleverSmall,
	//被喂人参，下调附近不温顺的猫100/50%
	MinusMeekSmall
}

public enum FurnitureSkillFunc
{
	NONE,
	TEST
}

public enum ToySkillFunc
{
	NONE
}

public enum ShoveShitManSkillFunc
{
	NONE,
	LOYALUP,
	ACTIVESKILL,
	LOYALUPX4,
	LOYALUPX10,
	ALLLOAYLUP
}

public enum ShoveShitManActiveSkillFunc
{
	NONE,
	THOUSANDSHAND
}

/// <summary>
/// BEAUTIFUL through MEEK hold 1 to 5 here, in SkillPersonality and in NutPersonality, so int casts
/// between them keep the five traits matched only while that order holds.
/// </summary>
public enum Personality
{
	NONE,
	BEAUTIFUL,
	CLEVER,
	CUTE,
	HANDSOME,
	MEEK,
	RANDOM
}

public enum SkillPersonality
{
	NONE,
	BEAUTIFUL,
	CLEVER,
	CUTE,
	HANDSOME,
	MEEK,
	ALL
}

public enum NutPersonality
{
	FEVER,
	BEAUTIFUL,
	CLEVER,
	CUTE,
	HANDSOME,
	MEEK,
	RANDOM,
	ALL
}

public enum NutRandomQuality
{
	BAD,
	C,
	B,
	A
}

/// <summary>
/// Each member's index times three gives its power of ten. For example, M is 2, so 10^6, and A9 is
/// 22, so 10^66.
/// </summary>
public enum CatNumUnit
{
	NONE,
	//千 3
	K,
	//百万 6
	M,
	//十亿 9
	B,
	//万亿 12
	T,
	//千万亿 15
	P,
	//亿亿 18
	E,
	//十万亿亿 21
	Z,
	//百万亿亿 24
	R,
	//千万亿亿 27
	O,
	//亿亿亿 30
	N,
	//十亿亿亿 33
	S,
	//万亿亿亿 36
	U,
	//千万亿亿亿 39
	D,
	//A1 = K ^ 10 42
	A1,
	//A2 = 10Q 45
	A2,
	//A3 = M ^ 10 48
	A3,
	//A4 = 10S 51
	A4,
	//A5 = B ^ 10 54
	A5,
	//A6 = 10 ^ 18 57
	A6,
	//A7 = (10 ^ 16) ^ 10 60
	A7,
	//A8 = T ^ 10 63
	A8,
	//A9 = (10 ^ 21) ^ 10 66
	A9
}

public enum CatVoice
{
	LOWANDDEEP,
	INCISIVE
}

public enum StoneType
{
	//剪刀
	Scissors,
	//石头
	Stone,
	//布
	Cloth
}

public enum MagicGuideType
{
    GuideMagic,
	GuideOuther
    
}

public enum NormalGuideType
{
    GuideNickName,
    GuideBuyToy,
    GuideBuyCat,
    GuideBattle,
    GuideUpdateCat,
    GuideBuyFurn,
    GuidePutCat,
    GuideGarden,
    GuidePlan,
    GuideEat,
	GuideOuther
}

/// <summary>
/// Values run from C as 0 up to SS as 4, in declared order.
/// </summary>
public enum CatQuality
{
	//C
	C,
	//B
	B,
	//A
	A,
	//S
	S,
    //SS
    SS
}
