/*
 * Fills the activity panel from three sources: the promotions LocalActivityData holds, the
 * account's recharge records, and today's daily missions. Init binds one dailyMissionUI per
 * configured mission. RefreshDailyMission refreshes them and rebuilds the remote table from the
 * close button plus the shown mission buttons. Claim states come from RefOnceRewardFromData for
 * single recharges (type 2) and from RefActGiftFromdata for cumulative ones (type 3), both written
 * through SetState.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Promotion tiers under act{type}/tier{n}, the VIP row and today's missions under daily/mission{n}.
/// </summary>
public class ActivityPanel : PlainPanel
{
	private static ActivityPanel _instance;

	public bool hasGetActivityTime;

	public int viplv;

	/// <summary>
	/// Index i matches catdata.dailymissions[i] and the child daily/mission{i+1}.
	/// </summary>
	private List<dailyMissionUI> missions = new List<dailyMissionUI> ();

	public ActivityPanel() : base ("ActivityPanel")
	{
	}

	public static ActivityPanel GetInstance()
	{
		if (_instance == null) {
			_instance = new ActivityPanel ();
		}
		return _instance;
	}

	public void Clear()
	{
		// Replaces the singleton, so the next GetInstance returns this new panel.
		_instance = new ActivityPanel ();
	}

	public override void Init()
	{
		base.Init ();
		for (int i = 0; i < DataManager.GetInstance ().catdata.dailymissions.Count; i++) {
			dailyMissionUI missionUI = new dailyMissionUI ();
			missionUI.Init (transform.FindChild ("daily/mission" + (i + 1)), i);
			missions.Add (missionUI);
		}
	}

	/// <summary>
	/// A panel made anew after a reload shows the promotions LocalActivityData still holds.
	/// </summary>
	public void AfterInit()
	{
		Show (false);
		GetLocalActivityInfo ();
		refreshActivityItems ();
		RefOnceRewardFromData ();
		RefActGiftFromdata ();
	}

	public override void Show(bool b)
	{
		base.Show (b);
		if (b) {
			RefreshDailyMission ();
		}
	}

	public void GetLocalActivityInfo()
	{
		viplv = DataManager.GetInstance ().GetVIPLevel ();
		RefVipGift ();
		RefreshActCount ();
		RefreshDailyMission ();
		JiangliPanel.GetInstance ().RefRedInfo ();
	}

	public void refreshActivityItems()
	{
		foreach (ActivityList a in LocalActivityData.GetInstance ().ActivityLists.Values) {
			Transform act = transform.FindChild ("act" + a.type);
			act.FindChild ("name").GetComponent<UILabel> ().text = a.name;
			// Start and end are parsed again and shown as two dates joined by 至.
			act.FindChild ("time").GetComponent<UILabel> ().text = DateTime.Parse (a.start_time).ToString ("yyyy-MM-dd") + "至" + DateTime.Parse (a.end_time).ToString ("yyyy-MM-dd");
			for (int i = 0; i < a.conditions.Count; i++) {
				Transform tier = act.FindChild ("tier" + (i + 1));
				tier.FindChild ("condition").GetComponent<UILabel> ().text = a.conditions [i] + "元";
				for (int j = 0; j < a.rewardList [i].Count; j++) {
					rewardInfo reward = a.rewardList [i] [j];
					// A fresh itemRewardPanel binds tier{i+1}/item{j+1} for reward j of tier i.
					itemRewardPanel item = new itemRewardPanel ();
					item.Init (tier.FindChild ("item" + (j + 1)));
					item.Refresh (GameManager.GetRewardTypeSprite (reward.type, reward.targetid), GameManager.GetRewardTypeName (reward.type, reward.targetid), reward.count, true, 1f, true);
				}
			}
		}
	}

	/// <summary>
	/// Single recharges: cantakesingle and takesinglegift list the reached and the claimed thresholds, e.g. "6,10".
	/// </summary>
	public void RefOnceRewardFromData()
	{
		AccountSave acc = DataManager.GetInstance ().catsavedata.account;
		foreach (ActivityList a in LocalActivityData.GetInstance ().ActivityLists.Values) {
			for (int i = 0; a.type == 2 && i < a.conditions.Count; i++) {
				// Commas on both sides match whole entries: with takesinglegift "6,10", threshold
				// 10 finds ",10," in ",6,10,", while threshold 1 is not found inside 10.
				string threshold = "," + a.conditions [i] + ",";
				SetState (a, i, ("," + acc.takesinglegift + ",").Contains (threshold), ("," + acc.cantakesingle + ",").Contains (threshold));
			}
		}
	}

	/// <summary>
	/// Cumulative recharges: actgiftbuy holds one claim flag per tier; totalgoldfishact counts 10 per yuan.
	/// </summary>
	public void RefActGiftFromdata()
	{
		AccountSave acc = DataManager.GetInstance ().catsavedata.account;
		string[] flags = acc.actgiftbuy.Split (',');
		foreach (ActivityList a in LocalActivityData.GetInstance ().ActivityLists.Values) {
			for (int i = 0; a.type == 3 && i < a.conditions.Count; i++) {
				// With actgiftbuy "1,0", tier 1 is claimed, tier 2 is not, and tiers past the list
				// count as unclaimed; a 30 yuan tier is reached at 300 totalgoldfishact.
				SetState (a, i, i < flags.Length && flags [i] == "1", acc.totalgoldfishact >= a.conditions [i] * 10);
			}
		}
	}

	void SetState(ActivityList a, int i, bool taken, bool reached)
	{
		// Claimed wins over reached, and reached wins over not reached.
		transform.FindChild ("act" + a.type + "/tier" + (i + 1) + "/state").GetComponent<UILabel> ().text = taken ? "已领取" : reached ? "可领取" : "未达成";
	}

	public void RefreshDailyMission()
	{
		List<TVBtn> btns = new List<TVBtn> ();
		// The close button is always the first entry and, with choose index 0, the one chosen.
		btns.Add (transform.FindChild ("CloseBtn").GetComponent<TVBtn> ());
		for (int i = 0; i < missions.Count; i++) {
			missions [i].Refresh (DataManager.GetInstance ().GetDailySave (DataManager.GetInstance ().catdata.dailymissions [i].id));
			GameObject btn = missions [i].trans.FindChild ("btn").gameObject;
			// Only missions whose row and button are both shown get into the table.
			if (missions [i].trans.gameObject.activeSelf && btn.activeSelf) {
				btns.Add (btn.GetComponent<TVBtn> ());
			}
		}
		// One column and one row per button, so Up and Down step through them.
		transform.GetComponent<ControlUITV> ().refreshButtonsTable (btns.ToArray (), btns.Count, 1, btns.Count, 0, 0);
	}

	public void RefVipGift()
	{
		// A vips row holds the level at index 0, the gold egg cap at 2 and the free refreshes at
		// 3.
		int[] row = DataManager.GetInstance ().catdata.vips.Find (v => v [0] == viplv);
		transform.FindChild ("vip/lv").GetComponent<UILabel> ().text = "VIP" + viplv;
		transform.FindChild ("vip/gift").GetComponent<UILabel> ().text = "金蛋上限" + row [2] + " 神秘屋免费刷新" + row [3] + "次";
	}

	public void RefreshActCount()
	{
		// Integer division drops partial yuan: 305 shows as 30.
		transform.FindChild ("act3/count").GetComponent<UILabel> ().text = "已累计充值" + DataManager.GetInstance ().catsavedata.account.totalgoldfishact / 10 + "元";
	}
}
