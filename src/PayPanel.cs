/*
 * Updates labels on the pay panel only once its view exists. Each card label shows the expiry date
 * or a not-opened text, by comparing the stored end time with the server time.
 */
using System;
using UnityEngine;

public class PayPanel : PanelBase
{
	private static PayPanel _instance;

	public static PayPanel GetInstance()
	{
		if (_instance == null) {
			_instance = new PayPanel ();
		}
		return _instance;
	}

	public void setPayTestItem(bool b)
	{
		if (transform != null) {
			transform.FindChild ("testItem").gameObject.SetActive (b);
		}
	}

	public void RefWeekCardTime()
	{
		RefCardTime ("weekcard", DataManager.GetInstance ().GetWeekCardTime ());
	}

	public void RefSuperWeekCard()
	{
		RefCardTime ("superweekcard", DataManager.GetInstance ().GetSuperWeekCardTime ());
	}

	public void RefSuperYueKaTime()
	{
		RefCardTime ("supermonthcard", DataManager.GetInstance ().GetSuperMonthCatdTime ());
	}

	void RefCardTime(string card, DateTime end)
	{
		if (transform != null) {
			// An end time equal to the server time still counts as active. The date is written as
			// yyyy-MM-dd, followed by an expiry suffix.
			transform.FindChild (card + "/lasttime").GetComponent<UILabel> ().text = end >= GetSeverTime.GetInstance ().GetTime () ? end.ToString ("yyyy-MM-dd") + "到期" : "未开通";
		}
	}
}
