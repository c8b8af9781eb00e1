/*
 * Shows a VIP card reward panel where the player claims daily goldfish for month or week cards.
 * Show(true) runs Init once to cache the four card groups, hide them and hook the OK button.
 * Refresh then picks month or week mode, reveals that pair of groups, and sets each card's lock
 * and remaining-time label. Refresh also stores normalcard and supercard, which OnClick reads to
 * add up the reward, lower the stored counts, grant the goldfish and close the panel. OnClick
 * therefore relies on a Refresh having run since the panel was last shown.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using GSDKUnityLib;

public class VIPRewardPanel : PanelBase
{
    /// <summary>
    /// Set by the first Init. Refresh does nothing while it is false, and Show uses it so Init runs
    /// only once.
    /// </summary>
    public bool hasInit = false;
    /// <summary>
    /// Card-active flags written by Refresh and read by OnClick to decide which rewards to add.
    /// </summary>
    bool normalcard;
    bool supercard;
    /// <summary>
    /// Card groups cached by Init. Refresh turns on either the month pair or the week pair.
    /// </summary>
    GameObject normalObject;
    GameObject superObject;
    GameObject weeknormalObject;
    GameObject weeksuperObject;
    private static VIPRewardPanel _instance = new VIPRewardPanel();
    /// <summary>
    /// Returns the static field, which Clear replaces with a new object.
    /// </summary>
    public static VIPRewardPanel GetInstance()
    {
        return _instance;
    }
    public void Init()
    {
        // Later calls return early here, so the click handler is added once rather than stacked on
        // each show.
        if (hasInit == false)
        {
            hasInit = true;
        }
        else
        {
            return;
        }
        normalObject = transform.FindChild("normal").gameObject;
        superObject = transform.FindChild("super").gameObject;
        weeknormalObject = transform.FindChild("weeknormal").gameObject;
        weeksuperObject = transform.FindChild("weeksuper").gameObject;
        normalObject.SetActive(false);
        superObject.SetActive(false);
        weeknormalObject.SetActive(false);
        weeksuperObject.SetActive(false);
        // OkBtn is routed to OnClick through its UIEventListener. OnClick checks the sender's name
        // before acting.
        transform.FindChild("OkBtn").GetComponent<UIButton>().GetComponent<UIEventListener>().onClick += OnClick;

    }
    public void Clear()
    {
        _instance = new VIPRewardPanel();
    }
    public void Refresh()
    {
        if(hasInit==false)
        {
            return;
        }
        // Month-mode card transforms; the same objects as normalObject and superObject, looked up
        // again by name.
        Transform ul = transform.FindChild("normal");
        Transform us = transform.FindChild("super");

        // Month-card mode is checked first. The week branch runs only when this is false and the
        // first shop entry's first field is "019". When neither holds, the panel is left
        // unchanged.
        if (GSDKpay.GetInstance().IsMonthCardGame())
        {
            transform.FindChild("Label_des").GetComponent<UILabel>().text = "月卡会员每天登录可以领取金鱼干哦！";
            transform.FindChild("Background/Sprite (1)/Label (17)").GetComponent<UILabel>().text = "月卡特权";
            normalObject.SetActive(true);
            superObject.SetActive(true);

            // A card counts as active only if its expiry is not before server time and its stored
            // count is above zero. Otherwise it shows 未开通 with the lock on.
            if (DataManager.GetInstance().GetMouthCardTime() >= GetSeverTime.GetInstance().GetTime() && DataManager.GetInstance().catsavedata.account.monthcount > 0)
            {
                normalcard = true;
                ul.FindChild("lock").gameObject.SetActive(false);
                TimeSpan monthlast = DataManager.GetInstance().GetMouthCardTime() - GetSeverTime.GetInstance().GetTime();
                // Shows whole days when at least one day is left, else truncated hours. For
                // example, 2 days 5 hours gives 剩余2天, and 5.7 hours gives 剩余5小时.
                if (monthlast.Days > 0)
                {
                    ul.FindChild("lasttime").GetComponent<UILabel>().text = "剩余" + monthlast.Days + "天";
                }
                else
                {
                    ul.FindChild("lasttime").GetComponent<UILabel>().text = "剩余" + (int)monthlast.TotalHours + "小时";
                }

                // Colour channels are 0–255 values scaled to Unity's 0–1 range.
                ul.FindChild("lasttime").GetComponent<UILabel>().color = new Color(40.0f / 255.0f, 167.0f / 255.0f, 37.0f / 255.0f);
            }
            else
            {
                normalcard = false;
                ul.FindChild("lasttime").GetComponent<UILabel>().text = "未开通";
                ul.FindChild("lock").gameObject.SetActive(true);
            }
            if (DataManager.GetInstance().GetSuperMonthCatdTime() >= GetSeverTime.GetInstance().GetTime() && DataManager.GetInstance().catsavedata.account.supermonthcount > 0)
            {
                supercard = true;
                us.FindChild("lock").gameObject.SetActive(false);
                TimeSpan supperlast = DataManager.GetInstance().GetSuperMonthCatdTime() - GetSeverTime.GetInstance().GetTime();
                if (supperlast.Days > 0)
                {
                    us.FindChild("lasttime").GetComponent<UILabel>().text = "剩余" + supperlast.Days + "天";
                }
                else
                {
                    us.FindChild("lasttime").GetComponent<UILabel>().text = "剩余" + (int)supperlast.TotalHours + "小时";
                }

                us.FindChild("lasttime").GetComponent<UILabel>().color = new Color(40.0f / 255.0f, 167.0f / 255.0f, 37.0f / 255.0f);

            }
            else
            {
                supercard = false;
                us.FindChild("lasttime").GetComponent<UILabel>().text = "未开通";
                us.FindChild("lock").gameObject.SetActive(true);
            }

            // On this channel only the super card stays visible, moved to a fixed local position.
            if (GSDK.Instance.GSDKChannelName == "SceGameTV")
            {
                ul.gameObject.SetActive(false);
                us.localPosition = new Vector3(-9f, 58.2f);
            }
        }
        else if (GSDKpay.GetInstance().myShopList[0][0] == "019")
        {
            transform.FindChild("Label_des").GetComponent<UILabel>().text = "周卡会员每天登录可以领取金鱼干哦！";
            transform.FindChild("Background/Sprite (1)/Label (17)").GetComponent<UILabel>().text = "周卡特权";
            weeknormalObject.SetActive(true);
            weeksuperObject.SetActive(true);

            Transform ult = transform.FindChild("weeknormal");
            Transform ust = transform.FindChild("weeksuper");
            // Uses the same rule as the month branch, but against the week expiry times together
            // with monthcount and supermonthcount.
            if (DataManager.GetInstance().GetWeekCardTime() >= GetSeverTime.GetInstance().GetTime() && DataManager.GetInstance().catsavedata.account.monthcount > 0)
            {
                normalcard = true;
                ult.FindChild("lock").gameObject.SetActive(false);
                TimeSpan monthlast = DataManager.GetInstance().GetWeekCardTime() - GetSeverTime.GetInstance().GetTime();
                if (monthlast.Days > 0)
                {
                    ult.FindChild("lasttime").GetComponent<UILabel>().text = "剩余" + monthlast.Days + "天";
                }
                else
                {
                    ult.FindChild("lasttime").GetComponent<UILabel>().text = "剩余" + (int)monthlast.TotalHours + "小时";
                }

                ult.FindChild("lasttime").GetComponent<UILabel>().color = new Color(40.0f / 255.0f, 167.0f / 255.0f, 37.0f / 255.0f);
            }
            else
            {
                normalcard = false;
                ult.FindChild("lasttime").GetComponent<UILabel>().text = "未开通";
                ult.FindChild("lock").gameObject.SetActive(true);
            }
            if (DataManager.GetInstance().GetSuperWeekCardTime() >= GetSeverTime.GetInstance().GetTime() && DataManager.GetInstance().catsavedata.account.supermonthcount > 0)
            {
                supercard = true;
                ust.FindChild("lock").gameObject.SetActive(false);
                TimeSpan supperlast = DataManager.GetInstance().GetSuperWeekCardTime() - GetSeverTime.GetInstance().GetTime();
                if (supperlast.Days > 0)
                {
                    ust.FindChild("lasttime").GetComponent<UILabel>().text = "剩余" + supperlast.Days + "天";
                }
                else
                {
                    ust.FindChild("lasttime").GetComponent<UILabel>().text = "剩余" + (int)supperlast.TotalHours + "小时";
                }

                ust.FindChild("lasttime").GetComponent<UILabel>().color = new Color(40.0f / 255.0f, 167.0f / 255.0f, 37.0f / 255.0f);

            }
            else
            {
                supercard = false;
                ust.FindChild("lasttime").GetComponent<UILabel>().text = "未开通";
                ust.FindChild("lock").gameObject.SetActive(true);
            }
            // When isJSDX is set, the labels show 20 and 50, matching what OnClick adds in that
            // case. The bracketed hex codes are NGUI colour tags.
            if (GSDKpay.isJSDX)
            {
                ult.FindChild("Spritenum/Label").GetComponent<UILabel>().text = "[5F412A]X[C1133C]20";
                ust.FindChild("Spritenum/Label").GetComponent<UILabel>().text = "[5F412A]X[C1133C]50";
            }
        }
    }
    public override void Show(bool b)
    {
        // Init runs before base.Show and Refresh after it, so Refresh finds hasInit true and the
        // groups cached.
        if (b==true&&hasInit == false)
        {
            Init();
        }
        base.Show(b);
        if(b==true)
        {
            Refresh();
        }
    }

    void OnClick(GameObject obj)
    {
        if (obj.name == "OkBtn")
        {
            List<rewardInfo> getrewardlist = new List<rewardInfo>();
            int num = 0;
            // Per-card amounts are 20 normal and 50 super when isJSDX, 40 and 80 in week mode, and
            // 10 and 20 otherwise. For example, both month cards active gives 10 + 20 = 30.
            if(normalcard==true)
            {
                if (GSDKpay.isJSDX)
                {
                    num += 20;
                }
                else
                {
                    if (GSDKpay.GetInstance().myShopList[0][0] == "019")
                    {
                        num += 40;
                    }
                    else
                    {
                        num += 10;
                    }
                }
                // Each claim lowers the matching stored count by one, stopping at zero. Once it
                // reaches zero, the next Refresh treats that card as inactive.
                if (DataManager.GetInstance().catsavedata.account.monthcount > 0)
                {
                    DataManager.GetInstance().SetmonthCount(DataManager.GetInstance().catsavedata.account.monthcount - 1);
                }
            }
            if(supercard==true)
            {
                if (GSDKpay.isJSDX)
                {
                    num += 50;
                }
                else
                {
                    if (GSDKpay.GetInstance().myShopList[0][0] == "019")
                    {
                        num += 80;
                    }
                    else
                    {
                        num += 20;
                    }
                }
                if (DataManager.GetInstance().catsavedata.account.supermonthcount > 0)
                {
                    DataManager.GetInstance().SetsupermonthCount(DataManager.GetInstance().catsavedata.account.supermonthcount - 1);
                }
            }
            rewardInfo info;
            // One GOLDFISH entry is always added, even with num at 0 when no card is active.
            // targetid keeps its default.
            info = new rewardInfo();
            info.type = RewardType.GOLDFISH;
            info.count = num;
            getrewardlist.Add(info);
            foreach (rewardInfo ff in getrewardlist)
            {
                DataManager.GetInstance().GetReward(ff.type, ff.targetid, ff.count);
            }

            // The notice panel gets the same list, titled for the current mode. If neither mode
            // applies, no notice is refreshed.
            if (GSDKpay.GetInstance().IsMonthCardGame())
            {
                NoticeRewardPanel.GetInstance().refresh(getrewardlist, "月卡特权");
            }
            else if (GSDKpay.GetInstance().myShopList[0][0] == "019")
            {
                NoticeRewardPanel.GetInstance().refresh(getrewardlist, "周卡特权");
            }
            // Hides the panel through Show(false), then has UIControl close its object.
            Show(false);
            UIControl.GetInstance().ClosePanelUITV(transform.gameObject);
        }
    }
}
