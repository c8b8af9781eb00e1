using UnityEngine;


/// <summary>
/// Starts at 1 and numbers implicitly, so LOGIN is 16. Inserting a member shifts every later value.
/// </summary>
public enum DailyType
{
	//升级n只猫猫xx次
	CatUpgrade = 1,
	//收获n个果实
	PlantFruit,
	//喂xx猫n个果实
	FeedFruit,
	//战斗胜利n次
	BeautBattle,
	//挑战xx名次n次
	TopBattle,
	//喂食(相当于给猫猫喂食<xx>次)
	CatFeed,
	//洗澡(相当于给猫猫洗澡<xx>次)
	CatBath,
	//铲屎(相当于给猫猫铲屎<xx>次)
	CatShit,
	//消耗xx金鱼
	ExpendGold,
	//购买<d>家具
	BuyFurniture,
	//购买<d>玩具
	BuyToy,
	//强化锁链<d>次
	FetterUpgrade,
	//获得<d>金鱼
	AcquireGold,
	//扭蛋1次
	NiuDan,
	//进行一次番薯幼猫碎钻
	STONE,
	//登录
	LOGIN,
	//更换一次出战猫猫
	ChooseCat,
	//摆放
	PutCat,
	//神秘商店1次
	MagicShop,
	//升级技能
	SkillUpgrade,
	//招猫宝典
	ZhaoMao
}

internal struct FeedContent
{
	public UILabel nameLabel;
	public UILabel upLabel;
	public UISprite costSprite;
	public UILabel costLabel;
	public UISprite iconSprite;
}
