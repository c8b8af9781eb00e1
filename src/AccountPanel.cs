/*
 * Singleton that copies account values from the save into the UI. RefMoney writes the three
 * currency counters into every label registered in its lists; the other Ref methods update the
 * head icon, the VIP text and the card marker when the panel has a transform.
 */
using System.Collections.Generic;
using UnityEngine;

public class AccountPanel : PanelBase
{
	private static AccountPanel _instance;
	public List<UILabel> goldfish = new List<UILabel>();
	public List<UILabel> eggticket = new List<UILabel>();
	public List<UILabel> refreshticket = new List<UILabel>();

	public static AccountPanel GetInstance()
	{
		if (_instance == null) {
			_instance = new AccountPanel();
		}
		return _instance;
	}

	public void RefMoney()
	{
		// When no labels are registered, it returns without reading the save.
		if (goldfish.Count + eggticket.Count + refreshticket.Count == 0) {
			return;
		}
		AccountSave account = DataManager.GetInstance().catsavedata.account;
		SetLabels(goldfish, account.goldfish);
		SetLabels(eggticket, account.eggticket);
		SetLabels(refreshticket, account.refreshticket);
	}

	// Labels of destroyed panel copies are dropped.
	void SetLabels(List<UILabel> labels, int value)
	{
		// Unity's bool conversion is false for a destroyed object, so those entries are removed
		// before any text is written.
		labels.RemoveAll(l => !l);
		foreach (UILabel label in labels) {
			label.text = value.ToString();
		}
	}

	public void RefHeadIcon()
	{
		if (transform != null) {
			transform.FindChild("headicon").GetComponent<UISprite>().spriteName = DataManager.GetInstance().catsavedata.account.headicon;
		}
	}

	public void RefVipLevel()
	{
		if (transform != null) {
			transform.FindChild("vip").GetComponent<UILabel>().text = "VIP" + DataManager.GetInstance().GetVIPLevel();
		}
	}

	public void RefYueKa()
	{
		if (transform != null) {
			System.DateTime now = GetSeverTime.GetInstance().GetTime();
			DataManager data = DataManager.GetInstance();
			// The marker shows while any of the four cards ends later than the server time.
			transform.FindChild("yueka").gameObject.SetActive(data.GetMouthCardTime() > now || data.GetSuperMonthCatdTime() > now || data.GetWeekCardTime() > now || data.GetSuperWeekCardTime() > now);
		}
	}
}
