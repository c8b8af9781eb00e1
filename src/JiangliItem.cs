/*
 * Drives one row of the daily reward list for a single DailyMission. transform must be set before
 * Init, which reads the row's child widgets from it and hooks the button. Reset binds a mission
 * and its text. SetJindu reads that mission's save through DataManager and shows one of three
 * states: claimed, claimable or in progress. Clicking the claim button marks the mission taken,
 * pays the reward and switches the row to its claimed look.
 */
using UnityEngine;
using System.Collections.Generic;

public class JiangliItem
{
    private UILabel[] jianglicount = new UILabel[4];
    private UISprite[] jiangliicon = new UISprite[4];
    private UILabel name;
    private UILabel des;
    private UILabel btnlab;
    public UIButton btn;
    public DailyMission dailymission;
    private UILabel jindu;
    private UISprite icon;
    /// <summary>
    /// True only while the claim button is shown for a finished mission that has not been taken.
    /// </summary>
    public bool iscan;
    public Transform transform;
    private GameObject info;

    public JiangliItem()
    {
        
    }

    public void Init()
    {
        transform.FindChild("btn").GetComponent<UIEventListener>().onClick += OnClick;
        for (int i = 0; i < 4; i++)
        {
            jianglicount[i] = transform.FindChild("jianglicount" + (i + 1)).GetComponent<UILabel>();
            jiangliicon[i] = transform.FindChild("jianglicon" + (i + 1)).GetComponent<UISprite>();
        }
        name = transform.FindChild("name").GetComponent<UILabel>();
        des = transform.FindChild("des").GetComponent<UILabel>();
        btnlab = transform.FindChild("btn").FindChild("Label").GetComponent<UILabel>();
        btn = transform.FindChild("btn").GetComponent<UIButton>();
        jindu = transform.FindChild("jindu").GetComponent<UILabel>();
        icon = transform.FindChild("icon").GetComponent<UISprite>();
        info = transform.FindChild("info").gameObject;
    }

    public void Hide()
    {
        btn.gameObject.SetActive(false);
        iscan = false;
        info.gameObject.SetActive(true);
        jindu.gameObject.SetActive(false);
    }

    public void Reset(DailyMission d)
    {
        dailymission = d;
        name.text = d.name;
        // A note2 of a single space means the description has no count in it. Otherwise the target
        // count goes between the two notes, so note1 "Win ", targetcount 3 and note2 " games" give
        // "Win 3 games".
        if (d.note2 == " ")
        {
            des.text = d.note1;
        }
        else
        {
            des.text = d.note1 + d.targetcount + d.note2;
        }
        icon.spriteName = d.image;
        icon.MakePixelPerfect();
    }

    public void SetJindu()
    {
        // Does nothing until Reset has bound a mission.
        if (dailymission != null)
        {
            int targetcount = dailymission.targetcount;
            int cur = DataManager.GetInstance().GetDailySave(dailymission.id).currentcount;
            // A finished mission with taken 1 shows only the info marker, and one with taken 0
            // gets the claim button. Anything else, including a taken value other than 0 or 1,
            // shows progress: cur 2 of target 5 gives 进度:2/5.
            if (targetcount <= cur && DataManager.GetInstance().GetDailySave(dailymission.id).taken == 1)
            {
                btn.gameObject.SetActive(false);
                info.gameObject.SetActive(true);
                iscan = false;
                jindu.gameObject.SetActive(false);
            }
            else if (targetcount <= cur && DataManager.GetInstance().GetDailySave(dailymission.id).taken == 0)
            {
                btn.gameObject.SetActive(true);
                iscan = true;
                jindu.gameObject.SetActive(false);
                info.gameObject.SetActive(false);
            }
            else
            {

                btn.gameObject.SetActive(false);
                iscan = false;
                jindu.gameObject.SetActive(true);
                jindu.text = "进度:" + cur + "/" + targetcount;
                info.gameObject.SetActive(false);
            }
        }
    }

    public bool IsGet()
    {
        bool ret = false;
        // Only a taken value of exactly 1 counts as claimed.
        DailyBagSave d = DataManager.GetInstance().GetDailySave(dailymission.id);
        if (d.taken == 1)
        {
            ret = true;
        }
        else
        {
            ret = false;
        }
        return ret;
    }

    void OnClick(GameObject obj)
    {
        if (obj.name == "btn")
        {
            Debug.Log("点击事件");
            // The mission is marked taken before the reward is paid and the row hidden, so a later
            // SetJindu shows the claimed state.
            DataManager.GetInstance().DailyBagTaken(dailymission.id);
            Get();
            Hide();
            JiangliPanel.GetInstance().RefRedInfo();
        }
    }

    public void Get()
    {
        // Pays the mission's reward and shows it, as the daily panel's claim does.
        DataManager.GetInstance().GetReward(dailymission.rewardtype, dailymission.targetid, dailymission.count);
        rewardInfo ri = new rewardInfo { type = dailymission.rewardtype, targetid = dailymission.targetid, count = dailymission.count };
        NoticeRewardPanel.GetInstance().refresh(new List<rewardInfo> { ri });
    }
}
