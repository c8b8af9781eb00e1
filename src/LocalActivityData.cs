/*
 * Keeps one shared set of recharge activities, single recharge (type 2) and cumulative recharge
 * (type 3), built from hard-coded string tables. GetLocalActivity runs after a save loads. It
 * prepares ActivityPanel, then either loads the saved activity table through DataManager or builds
 * a new one. For any type whose end time has passed, it rebuilds that type for the current week,
 * or the current month for one channel. Table rows of the same type are merged into one
 * ActivityList whose conditions and rewardList are parallel lists, sorted by ascending threshold.
 * The static hasGetData flag makes the full load happen once per process; later calls only check
 * expiry.
 */
using LitJson;
using System;
using System.Collections.Generic;
using UnityEngine;

public class LocalActivityData{
    /// <summary>
    /// Keys must run contiguously from 0 to Count-1, because every loop reads ActivityLists[i] by
    /// position. A gap in the keys throws KeyNotFoundException, which is why the rebuild code
    /// re-keys the survivors.
    /// </summary>
    public Dictionary<int, ActivityList> ActivityLists = new Dictionary<int, ActivityList>();
    /// <summary>
    /// Created eagerly, so GetInstance always returns this same object.
    /// </summary>
    private static LocalActivityData _instance = new LocalActivityData();
    //0--（必须status=1）name/type/id/conditions/rewardType/targetId/count
    public string[][] activityData = new string[][]{
        new string[]{"单笔充值","2","1","6","3,1,15;11,0,15;2,0,3"},//A:神秘釉岩,皮肤经验,(褒奖)道具
        new string[]{"单笔充值","2","2","10","3,1,30;12,0,30;15,0,3"},//B:异国雪球,皮肤经验,(不可言说)道具
        new string[]{"单笔充值","2","3","15","3,1,35;3,19,35;11,0,50"},//C:幸福藻类,忌炉皮肤,薛定谔皮肤
        new string[]{"单笔充值","2","4","20","3,1,70;3,22,70;12,0,70"},//D:幻彩贝壳,仁科姐皮肤,真岛大神皮肤
        new string[]{"累计充值","3","5","20","0,0,50;12,0,50;10,0,3"},//1-1（当日）:独家,A猫,金币fX3
        new string[]{"累计充值","3","6","50","0,0,100;4,2,1;2,0,5"},//A-1（本周）:独家,C猫,褒奖fX5
        new string[]{"累计充值","3","7","100","0,0,200;4,3,1;3,22,50"},//B-1（本周）:独家,D猫,真岛大神皮肤
        new string[]{"累计充值","3","8","200","0,0,400;4,4,1;3,1,100"}//C-1（本周）:独家,联动猫,不可言说皮肤
    };
    //微博的活动（月、五、三十）
    public string[][] activityDataForJSDX = new string[][]
    {
        new string[]{"单笔充值","2","1","1","12,0,30;2,0,2;10,0,2"},//A:12140(三级),时光*30;小惊喜0,2;梦幻彼岸0,2;
        new string[]{"单笔充值","2","2","5","3,1,15;3,19,15;11,0,25"},//B:10340(二级),时光*15;可能的世界3,1;是海鸥报的警3,19;永恒凝望的法则11,0;
        new string[]{"单笔充值","2","3","10","3,1,30;3,22,30;12,0,50"},//C:10340(二级),时光*30;可能的世界3,1;邻家管不倒小姐3,22;是海鸥报的警3,19;非常6+1二级12,0;
        new string[]{"累计充值","3","4","10","0,0,30;12,0,30;2,0,2"},//1-1:12140(品质三级）,时光*30;小惊喜0,2;
        new string[]{"累计充值","3","5","25","0,0,75;11,0,30;15,0,3"},//A-1（本周）:12140(品质二级）,时光*75;永恒凝望的法则11,0;不可言说0,2;
        new string[]{"累计充值","3","6","50","0,0,150;4,0,1;3,22,35"},//B-1（本周）:12140(品质一级）,时光*150;预存到邻家管不倒小姐3,22;
        new string[]{"累计充值","3","7","100","0,0,300;4,0,1;3,1,70"}//C-1（本周）:12140(品质一级）,时光*300;可能的世界3;
    };
    public LocalActivityData()
    {
    }
    public static LocalActivityData GetInstance()
    {
        return _instance;
    }
    public string[][] GetLocalActivityDatas()
    {
        // Both build paths call this on every loop iteration, so the flag picks the table used for
        // the whole rebuild.
        if(GSDKpay.isJSDX)//简书定制
        {
            return activityDataForJSDX;
        }
        else
        {
            return activityData;
        }
    }
    /// <summary>
    /// Static, so only the first call in the process loads from the save. Re-entering from the
    /// login screen takes the expiry-only branch.
    /// </summary>
    private static bool hasGetData = false;
    public void GetLocalActivity()//登陆存档后获取活动信息 刷新相关界面
    {
        // The panel must be initialised before the refresh calls below touch it.
        if (!ActivityPanel.GetInstance().hasInit)
        {
            ActivityPanel.GetInstance().Init();
            ActivityPanel.GetInstance().AfterInit();
        }
        if (!hasGetData)
        {
            // The table is created when absent, so the load attempt below always has a table to
            // read.
            bool HaveSaveData = DataManager.GetInstance().isHaveTableInTheSaveData("LocalActivity");
            if (!HaveSaveData)
            {
                DataManager.GetInstance().CreatLocalActivityTable();
            }
            // On a failed load, the table is deleted and every activity is rebuilt from the string
            // tables.
            if (DataManager.GetInstance().TryLoadLocalActivityTable(ActivityLists))//获取直接获取活动数据（不进行更新互动数据的操作）
            {
                // Set when either type is rebuilt, because the rebuild sorts as it inserts.
                // Otherwise the loaded lists are sorted once here. If the list is empty,
                // ActivityHasEnd reports true, but UpdateOneActivityInfo returns at once, so
                // nothing is rebuilt.
                bool rebuilt = false;
                if (ActivityHasEnd(2))
                {
                    Debug.Log("单笔充值活动结束");
                    UpdateOneActivityInfo(2);
                    ActivityPanel.GetInstance().refreshActivityItems();
                    ActivityPanel.GetInstance().RefOnceRewardFromData();
                    rebuilt = true;
                }
                if (ActivityHasEnd(3))
                {
                    Debug.Log("累计充值活动结束");
                    UpdateOneActivityInfo(3);
                    ActivityPanel.GetInstance().refreshActivityItems();
                    ActivityPanel.GetInstance().RefActGiftFromdata();
                    rebuilt = true;
                }
                if (!rebuilt)
                {
                    sortActivityLists();
                }
            }
            else//首次存档，No Table
            {
                DataManager.GetInstance().DeleteTableInTheSaveData("LocalActivity");
                CreateNewActivityInfo();
            }
            // Set before the panel refreshes. Any later call, even one that throws in those
            // refreshes, goes to the expiry-only branch.
            hasGetData = true;
            // Pushes the in-memory lists to the panel, then redraws items, one-time rewards and
            // cumulative gifts.
            ActivityPanel.GetInstance().GetLocalActivityInfo();//先使用本地的活动数据
            ActivityPanel.GetInstance().refreshActivityItems();
            ActivityPanel.GetInstance().RefOnceRewardFromData();
            ActivityPanel.GetInstance().RefActGiftFromdata();
        }
        else//从游戏中返回登录界面 重新登录存档的情况，那么不重新获取活动数据
        {
            // Same per-type expiry handling as the first load, without reloading the save table or
            // sorting.
            if (ActivityHasEnd(2))
            {
                Debug.Log("单笔充值活动结束");
                UpdateOneActivityInfo(2);
                ActivityPanel.GetInstance().refreshActivityItems();
                ActivityPanel.GetInstance().RefOnceRewardFromData();
            }
            if (ActivityHasEnd(3))
            {
                Debug.Log("累计充值活动结束");
                UpdateOneActivityInfo(3);
                ActivityPanel.GetInstance().refreshActivityItems();
                ActivityPanel.GetInstance().RefActGiftFromdata();
            }


        }
    }
    /// <summary>
    /// Returns true when the list is empty, or when any entry of this type ends before the current
    /// server time. A type with no entries returns false. Times are compared as the ints produced
    /// by GetSeverTime.ConvertDateTimeInt.
    /// </summary>
    private bool ActivityHasEnd(int type)
    {
        if(ActivityLists.Count == 0)
        {
            return true;
        }
        int currentTime = GetSeverTime.ConvertDateTimeInt(GetSeverTime.GetInstance().GetTime());
        for (int i = 0; i < ActivityLists.Count; i++)
        {
            if(ActivityLists[i].type==type)
            {
                // The stored strings come from DateTime.ToString(), so they are read back with the
                // same culture-dependent parsing.
                DateTime start_time = DateTime.Parse(ActivityLists[i].start_time);
                DateTime end_time = DateTime.Parse(ActivityLists[i].end_time);
                int startTime = GetSeverTime.ConvertDateTimeInt(start_time);
                int endTime = GetSeverTime.ConvertDateTimeInt(end_time);
                if(currentTime > endTime)
                {
                    return true;
                }
            }
        }
        return false;
    }
    /// <summary>
    /// Drops every entry of the given type and its saved rows, re-keys the rest from 0, and then
    /// rebuilds that type from the active string table with a fresh time window.
    /// </summary>
    private void UpdateOneActivityInfo(int ActivityType)//如果本地有存En的活动则刷新重新获取数据 
    {
        if(ActivityLists.Count == 0)
        {
            return;
        }//替换老的活动信息
        for (int i = 0; i < ActivityLists.Count; i++)
        {
            if(ActivityLists[i].type == ActivityType)
            {
                // DeleteLocalActivityTable runs once for each removed entry, each time with the
                // same type.
                ActivityLists.Remove(i);
                DataManager.GetInstance().DeleteLocalActivityTable(ActivityType);
            }
        }
        // Copies the survivors into a fresh dictionary keyed 0,1,2… so positional indexing works
        // again. Entries with type 0 or below are dropped here too.
        Dictionary<int, ActivityList> newActivityLists = new Dictionary<int, ActivityList>();
        foreach (ActivityList activityList in ActivityLists.Values)
        {
            if(activityList.type>0)
            {
                newActivityLists.Add(newActivityLists.Count, activityList);
            }
        }
        ActivityLists = newActivityLists;
        // The default window runs from Monday 00:00:00 to Sunday 23:59:59 of the current server
        // week. For the tjltINTV channel, cumulative recharge uses the calendar month instead.
        DateTime start_time = GetWeekFirstDayMon(GetSeverTime.GetInstance().GetTime());
        DateTime end_time = GetWeekLastDaySun(GetSeverTime.GetInstance().GetTime());
        if (GSDKUnityLib.GSDK.Instance.GSDKChannelName == "tjltINTV" && ActivityType == 3)
        {
            start_time = FirstDayOfMonth(GetSeverTime.GetInstance().GetTime());
            end_time = LastDayOfMonth(GetSeverTime.GetInstance().GetTime());
        }

        // Every row is parsed, but only rows of ActivityType get past the filter below.
        for (int i = 0; i < GetLocalActivityDatas().GetLength(0); i++)
        {
            ActivityList newActivityList = new ActivityList();
            string[] Info = GetLocalActivityDatas()[i];
            newActivityList.name = Info[0];
            newActivityList.type = int.Parse(Info[1]);
            newActivityList.id = int.Parse(Info[2]);
            newActivityList.status = 1;
            newActivityList.conditions = new List<int>();
            newActivityList.rewardList = new List<List<rewardInfo>>();
            newActivityList.conditions.Add(int.Parse(Info[3]));

            if (newActivityList.type != ActivityType)
            {
                continue;
            }
            // A single-recharge row is kept only if GetIdInMyShopList returns a nonzero id for its
            // amount.
            if (newActivityList.type ==2 && GSDKpay.GetInstance().GetIdInMyShopList(newActivityList.conditions[0]) == 0)
            {
                continue;
            }
            // On that channel, cumulative thresholds above 300 are dropped. No row in the shown
            // tables exceeds 300.
            if (newActivityList.type == 3 && GSDKUnityLib.GSDK.Instance.GSDKChannelName == "tjltINTV" && newActivityList.conditions[0] > 300)
            {
                continue;
            }
            List<rewardInfo> rewards = new List<rewardInfo>();
            string rewardStr = Info[4];
            string[] rewardInfos = rewardStr.Split(';');

            foreach (string rewardGoods in rewardInfos)
            {
                string[] Good = rewardGoods.Split(',');
                // Any reward entry that does not split into exactly three parts is skipped
                // silently.
                if (Good.Length == 3)
                {
                    rewardInfo reward = new rewardInfo();
                    reward.type = (RewardType)int.Parse(Good[0]);
                    int targetId = int.Parse(Good[1]);

                    // For cat rewards, the table's target id is replaced by a random cat id. On
                    // non-JSDX builds, the table value is cast to CatQuality. On JSDX builds, the
                    // threshold picks the quality instead: 50 gives A and 100 gives S.
                    if (reward.type == RewardType.CAT)
                    {
                        if (GSDKpay.isJSDX)//简书微博活动押猫定制
                        {
                            if (newActivityList.type == 3 && newActivityList.conditions[0] == 50)//固定A猫
                            {
                                targetId = DataManager.GetInstance().randomCatByQuality(CatQuality.A,false,true);
                            }
                            else if (newActivityList.type == 3 && newActivityList.conditions[0] == 100)//固定S猫
                            {
                                targetId = DataManager.GetInstance().randomCatByQuality(CatQuality.S,false,true);
                            }
                            else
                            {
                                Debug.Log("猫咪奖励未设置id！！！！！！！ ");
                                // This continue skips only this reward triple, not the whole row.
                                continue;
                            }
                            
                        }
                        else
                        {
                            targetId = DataManager.GetInstance().randomCatByQuality((CatQuality)targetId, false, true);
                        }
                        reward.targetid = targetId;
                    }
                    else
                    {
                        reward.targetid = targetId;
                    }
                    reward.count = int.Parse(Good[2]);
                    // Cat counts are scaled by the chosen cat's favor. For example, a count of 1
                    // with favor 3 stores 3.
                    if (reward.type == RewardType.CAT)
                    {
                        CatInfo cat = DataManager.GetInstance().GetCat(reward.targetid);
                        reward.count = reward.count * cat.favor;
                    }
                    rewards.Add(reward);
                }
            }
            // Each row carries exactly one reward list, at index 0, which the merge below appends
            // to the matching activity.
            newActivityList.rewardList.Add(rewards);
            newActivityList.start_time = start_time.ToString();
            newActivityList.end_time = end_time.ToString();
            // The row is saved before merging, so the save table gets one row per kept table row.
            DataManager.GetInstance().InsertLocalActivityTable(newActivityList);

            // Merge rule: the first activity goes at key 0. A row of type 2 or 3 folds into the
            // existing entry of its type, while type 1 folds only into an entry with the same
            // name. Anything else is appended at key Count. For example, the four cumulative rows
            // of activityData become one entry with conditions 20,50,100,200 and id 8.
            if (ActivityLists.Count == 0)
            {
                ActivityLists.Add(0, newActivityList);
            }
            else
            {
                bool combine = false;
                for (int j = 0; j < ActivityLists.Count; j++)
                {
                    if (newActivityList.type == 1 || ActivityLists[j].type != newActivityList.type)
                    {
                        if (newActivityList.type != 1)
                        {
                            continue;
                        }
                        else
                        {
                            if (ActivityLists[j].type != 1)
                            {
                                continue;
                            }
                            else
                            {
                                if (newActivityList.name != ActivityLists[j].name)
                                {
                                    continue;
                                }
                            }
                        }
                    }
                    ActivityList activityListInfo;
                    if (ActivityLists.TryGetValue(j, out activityListInfo))
                    {
                        // The merged entry keeps the highest id among its rows.
                        if (newActivityList.id > activityListInfo.id)
                        {
                            activityListInfo.id = newActivityList.id;
                        }
                        activityListInfo.conditions.Add(newActivityList.conditions[0]);
                        activityListInfo.rewardList.Add(newActivityList.rewardList[0]);
                        // Writes the updated entry back under the same key j.
                        ActivityLists.Remove(j);
                        ActivityLists.Add(j, activityListInfo);
                    }
                    combine = true;
                    break;
                }
                if (!combine)
                {
                    ActivityLists.Add(ActivityLists.Count, newActivityList);
                }
            }
            // Both calls run once per kept row, so the sort repeats and the type's purchase
            // records are reset on each insert.
            sortActivityLists();//排列工作
            deleteRecordByType(ActivityType);//清除无数据的压猫记录
        }
        

    }
    /// <summary>
    /// Clears everything and rebuilds all types from the active table. Unlike
    /// UpdateOneActivityInfo, no rows are filtered by type.
    /// </summary>
    private void CreateNewActivityInfo()//第一次插入获取活动表
    {
        ActivityLists.Clear();
        DateTime start_time = GetWeekFirstDayMon(GetSeverTime.GetInstance().GetTime());
        DateTime end_time = GetWeekLastDaySun(GetSeverTime.GetInstance().GetTime());
        Debug.Log("start_time!!!!!!!" + start_time);
        Debug.Log("end_time!!!!!!!" + end_time);
        for (int i = 0; i < GetLocalActivityDatas().GetLength(0); i++)
        {
            ActivityList newActivityList = new ActivityList();
            string[] Info = GetLocalActivityDatas()[i];
            newActivityList.name = Info[0];
            newActivityList.type = int.Parse(Info[1]);
            newActivityList.id = int.Parse(Info[2]);
            newActivityList.status = 1;
            newActivityList.conditions = new List<int>();
            newActivityList.rewardList = new List<List<rewardInfo>>();
            newActivityList.conditions.Add(int.Parse(Info[3]));

            if (newActivityList.type == 2 && GSDKpay.GetInstance().GetIdInMyShopList(newActivityList.conditions[0]) == 0)
            {
                continue;
            }
            if (newActivityList.type == 3 && GSDKUnityLib.GSDK.Instance.GSDKChannelName == "tjltINTV" && newActivityList.conditions[0] > 300)
            {
                continue;
            }
            List<rewardInfo> rewards = new List<rewardInfo>();
            string rewardStr = Info[4];
            string[] rewardInfos = rewardStr.Split(';');

            foreach (string rewardGoods in rewardInfos)
            {
                string[] Good = rewardGoods.Split(',');
                if (Good.Length == 3)
                {
                    rewardInfo reward = new rewardInfo();
                    reward.type = (RewardType)int.Parse(Good[0]);
                    int targetId = int.Parse(Good[1]);

                    if (reward.type == RewardType.CAT)
                    {
                        if (GSDKpay.isJSDX)//简书微博活动押猫定制
                        {
                            if (newActivityList.type == 3 && newActivityList.conditions[0] == 50)//固定A猫
                            {
                                targetId = DataManager.GetInstance().randomCatByQuality(CatQuality.A, false,true);
                            }
                            else if (newActivityList.type == 3 && newActivityList.conditions[0] == 100)//固定S猫
                            {
                                targetId = DataManager.GetInstance().randomCatByQuality(CatQuality.S, false, true);
                            }
                            else
                            {
                                Debug.Log("猫咪奖励未设置id！！！！！！！ ");
                                continue;
                            }

                        }
                        else
                        {
                            targetId = DataManager.GetInstance().randomCatByQuality((CatQuality)targetId,false,true);
                        }
                        reward.targetid = targetId;
                    }
                    else
                    {
                        reward.targetid = targetId;
                    }
                    reward.count = int.Parse(Good[2]);
                    if (reward.type == RewardType.CAT)
                    {
                        CatInfo cat = DataManager.GetInstance().GetCat(reward.targetid);
                        reward.count = reward.count * cat.favor;
                    }
                    rewards.Add(reward);
                }
            }
            newActivityList.rewardList.Add(rewards);
            // The month window applies only to cumulative recharge on tjltINTV. Every other row
            // uses the week computed above.
            if (GSDKUnityLib.GSDK.Instance.GSDKChannelName == "tjltINTV" && newActivityList.type == 3)
            {
                newActivityList.start_time = FirstDayOfMonth(GetSeverTime.GetInstance().GetTime()).ToString();
                newActivityList.end_time = LastDayOfMonth(GetSeverTime.GetInstance().GetTime()).ToString();
            }
            else
            {
                newActivityList.start_time = start_time.ToString();
                newActivityList.end_time = end_time.ToString();
            }
            
            DataManager.GetInstance().InsertLocalActivityTable(newActivityList);

            if (ActivityLists.Count == 0)
            {
                ActivityLists.Add(0, newActivityList);
            }
            else
            {
                bool combine = false;
                for (int j = 0; j < ActivityLists.Count; j++)
                {
                    if (newActivityList.type == 1 || ActivityLists[j].type != newActivityList.type)
                    {
                        if (newActivityList.type != 1)
                        {
                            continue;
                        }
                        else
                        {
                            if (ActivityLists[j].type != 1)
                            {
                                continue;
                            }
                            else
                            {
                                if (newActivityList.name != ActivityLists[j].name)
                                {
                                    continue;
                                }
                            }
                        }
                    }
                    ActivityList activityListInfo;
                    if (ActivityLists.TryGetValue(j, out activityListInfo))
                    {
                        if (newActivityList.id > activityListInfo.id)
                        {
                            activityListInfo.id = newActivityList.id;
                        }
                        activityListInfo.conditions.Add(newActivityList.conditions[0]);
                        activityListInfo.rewardList.Add(newActivityList.rewardList[0]);
                        ActivityLists.Remove(j);
                        ActivityLists.Add(j, activityListInfo);
                    }
                    combine = true;
                    break;
                }
                if (!combine)
                {
                    ActivityLists.Add(ActivityLists.Count, newActivityList);
                }
            }
            
        }
        sortActivityLists();//排列工作
        // Purchase records are reset only when the account's saveid is 0. A nonzero saveid keeps
        // existing progress.
        if (DataManager.GetInstance().catsavedata.account.saveid == 0)
        {
            deleteRecordByType(2);//清除无数据的压猫记录, 除了玩家接着玩的
            deleteRecordByType(3);
        }
    }
    /// <summary>
    /// For type 2, clears the single-recharge flags through the two DataManager setters. For type
    /// 3, zeroes the cumulative total and the claim record. Other types do nothing.
    /// </summary>
    private void deleteRecordByType(int ActivityType)
    {
        if (ActivityType==2)//单笔充值
        {
            DataManager.GetInstance().SetCanTakeSingleGoldFish();
            DataManager.GetInstance().SetTakeSingleGoldFishGift();
        }
        else
        if (ActivityType==3)//累计充值
        {   

            DataManager.GetInstance().SetTotalGoldFishActZero();
            String ActGiftbuyStr = string.Empty;
            // Builds "0" followed by 14 copies of ",0", giving 15 comma-separated zeros.
            for (int i = 0; i < 15; i++)
            {
                if (i == 0)
                {
                    ActGiftbuyStr += "0";
                }
                else
                {
                    ActGiftbuyStr += (",0");
                }
            }
            //累计充值领取记录清零
            DataManager.GetInstance().SetActGiftBuy(ActGiftbuyStr);
        }
    }
    //冒泡排序
    private void sortActivityLists()
    {
        // Logs every entry, but only sorts types 2 and 3 that have more than one threshold.
        for (int i = 0; i < ActivityLists.Count; i++)
        {
            WriteDebugLog.debuglog("活动 " + i + " name=  " + ActivityLists[i].name + "  id =   " + ActivityLists[i].id + " type =  " + ActivityLists[i].type);
            WriteDebugLog.debuglog("活动项目数 = " + ActivityLists[i].conditions.Count);
            WriteDebugLog.debuglog("活动时间 =  " + ActivityLists[i].start_time + "         " + ActivityLists[i].end_time);
            if (ActivityLists[i].type!=2 && ActivityLists[i].type!=3)
            {
                continue;
            }
            if(ActivityLists[i].conditions.Count <= 1)//没排序的必要
            {
                continue;
            }
            // Bubble sort in ascending threshold order. After pass j, the last j+1 positions are
            // final. The reward list is swapped in step so each index still pairs a threshold with
            // its rewards. For example, conditions 50,20 with rewards R50,R20 become 20,50 with
            // R20,R50.
            for (int j = 0; j < ActivityLists[i].conditions.Count - 1; j++)
            {
                for (int k = 0; k < ActivityLists[i].conditions.Count - 1 - j; k++)
                {
                    if (ActivityLists[i].conditions[k] > ActivityLists[i].conditions[k + 1])
                    {
                        int condition = ActivityLists[i].conditions[k + 1];
                        ActivityLists[i].conditions[k + 1] = ActivityLists[i].conditions[k];
                        ActivityLists[i].conditions[k] = condition;
                        List<rewardInfo> reward = ActivityLists[i].rewardList[k + 1];
                        ActivityLists[i].rewardList[k + 1] = ActivityLists[i].rewardList[k];
                        ActivityLists[i].rewardList[k] = reward;
                    }
                }
            }
        }
    }
    /// <summary>
    /// DayOfWeek numbers Sunday as 0. The mapping turns it into days since Monday: Sunday becomes 6
    /// and Monday becomes 0. For example, Wednesday (3) becomes 2, so the method steps back two
    /// days. Formatting as yyyy-MM-dd drops the time so that 00:00:00 can be appended.
    /// </summary>
    public System.DateTime GetWeekFirstDayMon(DateTime datetime)
    {
        //星期一为第一天 
        int weeknow = Convert.ToInt32(datetime.DayOfWeek);
        //因为是以星期一为第一天，所以要判断weeknow等于0时，要向前推6天。
        weeknow = (weeknow == 0 ? (7 - 1) : (weeknow - 1));
        int FirstDay = -1 * weeknow;

        string FirstDayStr = datetime.AddDays(FirstDay).ToString("yyyy-MM-dd");
        FirstDayStr += " 00:00:00";
        return Convert.ToDateTime(FirstDayStr);
    }
    public DateTime GetWeekLastDaySun(DateTime datetime)
    {
        int weeknow = Convert.ToInt32(datetime.DayOfWeek);
        // Sunday counts as 7, so it moves forward 0 days. Wednesday (3) moves forward 4 days to
        // Sunday.
        weeknow = (weeknow == 0 ? 7 : weeknow);
        int LastDay = 7 - weeknow;
        String LastDayStr = (datetime.AddDays(LastDay)).ToString("yyyy-MM-dd");
        // The date is set to 23:59:59 so the whole Sunday falls inside the window.
        LastDayStr += " 23:59:59";
        return Convert.ToDateTime(LastDayStr);
    }
    DateTime FirstDayOfMonth(DateTime datetime)
    {
        // Stepping back Day-1 days reaches the 1st. For example, the 17th steps back 16 days.
        string FirstDayStr = datetime.AddDays(1 - datetime.Day).ToString("yyyy-MM-dd");
        FirstDayStr += " 00:00:00";
        return Convert.ToDateTime(FirstDayStr);
    }
    DateTime LastDayOfMonth(DateTime datetime)
    {
        // Goes to the 1st, forward one month, then back one day. For example, any date in February
        // of a leap year gives the 29th at 23:59:59.
        string LastDayStr = datetime.AddDays(1 - datetime.Day).AddMonths(1).AddDays(-1).ToString("yyyy-MM-dd");
        LastDayStr += " 23:59:59";
        return Convert.ToDateTime(LastDayStr);
    }

}
