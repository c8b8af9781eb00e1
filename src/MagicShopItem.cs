/*
 * Drives one offer tile in the magic shop. Init finds the tile's cost icon and price label under
 * transform and hooks its click, so transform must be set before Init. Reset shows the tile and
 * fills it from a Mystery. The reward target shown and the one granted on purchase both come from
 * the matching save slot, so they always agree. A click checks funds, marks the slot bought,
 * grants the reward, hides the tile and counts the magic-shop daily mission.
 */
using UnityEngine;

public class MagicShopItem
{
	public Transform transform;
	private Mystery mystery;
	private itemRewardPanel reward = new itemRewardPanel();
	private UISprite costicon;
	private UILabel price;

	public void Init()
	{
		reward.Init(transform);
		costicon = transform.FindChild("cost/icon").GetComponent<UISprite>();
		price = transform.FindChild("cost/Label").GetComponent<UILabel>();
		transform.GetComponent<UIEventListener>().onClick += OnClick;
	}

	public void Hide()
	{
		transform.gameObject.SetActive (false);
	}

	public void Reset(Mystery m)
	{
		transform.gameObject.SetActive(true);
		RefInfo(m);
	}

	public void RefInfo(Mystery m)
	{
		mystery = m;
		int target = Slot().targetid;
		reward.Refresh(GameManager.GetRewardTypeSprite(m.rewardtype, target), GameManager.GetRewardTypeName(m.rewardtype, target), m.count, true, 1f, true);
		// The icon sprite is the lower-cased cost type name, e.g. CostType.GOLDFISH gives
		// "goldfish".
		costicon.spriteName = m.costtype.ToString().ToLower();
		price.text = m.price.ToString();
	}

	// The nine saved offers are distinct, so the offer's id finds its slot in the save.
	MysterySave Slot()
	{
		return DataManager.GetInstance().catsavedata.mysterysave.Find(s => s.id == mystery.id);
	}

	void OnClick(GameObject obj)
	{
		// With too little money nothing is saved, and a shortage notice names the currency.
		if (!GameManager.IsMoneyEnough(mystery.costtype, mystery.price)) {
			NoticePanel.GetInstance().Notice01(mystery.costtype == CostType.GOLDFISH ? "金鱼干不足" : "银鱼干不足");
			return;
		}
		MysterySave save = Slot();
		save.hasBuy = 1;
		DataManager.GetInstance().GetReward(mystery.rewardtype, save.targetid, mystery.count);
		Hide();
		foreach (DailyBagSave item in DataManager.GetInstance().catsavedata.dailybagssave) {
			// Only the first daily bag whose mission type is MagicShop is counted.
			if (DataManager.GetInstance().GetDailyMission(item.id).type == (int)DailyType.MagicShop) {
				DataManager.GetInstance().DailyCount(item.id);
				JiangliPanel.GetInstance().RefRedInfo();
				break;
			}
		}
	}
}
