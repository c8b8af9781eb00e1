/*
 * Runs the egg-breaking screen as a lazily created singleton that builds its panel from a prefab,
 * sends its buttons' clicks to OnClick and is ticked each frame through MonoComponent.OnUpdate. A
 * purchase path (Egg1Yes, Egg8Yes or EggTicketYes) checks the cost, rolls every reward of the
 * round into rewards at once, and sets breakcount and isbreaking. Each break then goes through
 * breakcurrentegg, which consumes one reward and hands it to an eggInfo, whether it comes from a
 * click, the TV remote or the auto timer in Update. When breakcount reaches zero the round ends,
 * and OKBtn's setBtn(false) resets the eggs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EggPanel : PanelBase {
    public bool hasInit;
    public bool pause;
    /// <summary>
    /// 1-based slot that a single break targets; when breakcount is 1, the auto timer hits
    /// eggs[randomegg - 1].
    /// </summary>
    private int randomegg = 1;
    /// <summary>
    /// Rewards rolled for the current round but not yet shown; breakcurrentegg removes one per
    /// break, so during a round its count equals breakcount.
    /// </summary>
    private List<rewardInfo> rewards = new List<rewardInfo>();
    private List<eggInfo> eggs = new List<eggInfo>();
    /// <summary>
    /// Egg that the next manual or TV break applies to; purchase paths null it so no selection
    /// carries over from the previous round.
    /// </summary>
    private eggInfo currentchooseegg;
    /// <summary>
    /// True from a purchase until breakcount hits zero; it blocks closing and new purchases, and it
    /// gates egg navigation and the auto timer.
    /// </summary>
    private bool isbreaking;
    public bool isbreaking8;
    private int breakcount;
    private int break1price = 38;
    private int break8price = 188;
    private UILabel timeLabel;
    private UILabel egg1BtnLabel;
    /// <summary>
    /// Mirrors whether the free single break is due, so Update toggles the cost badge and red point
    /// only when that state changes.
    /// </summary>
    private bool free;
    private UIToggle autocheckbox;
    /// <summary>
    /// Starts above the 0.3 s auto interval, so the first auto break after the panel is created
    /// fires on the first tick.
    /// </summary>
    private float autoTimeCounting = 2;
    private rulePanel rulePanelScript;
    public EggPanel() {
    }
    private Transform TheRulePanel;
    /// <summary>
    /// Builds the rule panel on demand, first destroying any stale clone under this panel; it sits
    /// at local z -1033 + 550 = -483, and its close button routes into OnClick.
    /// </summary>
    void InitTheRulePanel() {
        if (TheRulePanel != null) return;
        {
            if (transform.FindChild("RulePanel(Clone)")) {
                UnityEngine.Object.Destroy(transform.FindChild("RulePanel(Clone)").gameObject);
            }
            GameObject rulePanelObj = UnityEngine.GameObject.Instantiate(Resources.Load("Prefabs/UI/EggPanel/RulePanel"), transform) as GameObject;
            rulePanelObj.transform.localPosition = new Vector3(0, 0, -1033 + 550);
            rulePanelObj.transform.localScale = new Vector3(1, 1, 1);
            TheRulePanel = rulePanelObj.transform;
            TheRulePanel.FindChild("CloseBtn2").GetComponent<UIEventListener>().onClick += OnClick;
            // rulePanel is wired by hand: its transform is assigned before Init, then its page
            // value and update rate are set.
            rulePanelScript = new rulePanel();
            rulePanelScript.transform = TheRulePanel.GetComponent<Transform>();
            rulePanelScript.Init();
            rulePanelScript.SetPageValue(0.5f);
            rulePanelScript.setUpdate(0.1f);
        }
    }
    /// <summary>
    /// Links the panel's upward navigation to the eggs grid only during a manual round; in auto
    /// mode or between rounds, upControl is null and there is no upward neighbour.
    /// </summary>
    void refreshControlUITV() {
        if (DataManager.GetInstance().catsavedata.account.autoEgg || !isbreaking) {
            transform.GetComponent<ControlUITV>().upControl = null;
        } else {
            transform.GetComponent<ControlUITV>().upControl = transform.FindChild("eggs").GetComponent<ControlUITV>();
        }
    }
    TVBtn beforBtn;
    /// <summary>
    /// Sets the outside and house red points before the panel is built; once hasInit is true,
    /// Update recomputes them every tick, so this returns early. A point shows when 8 hours of
    /// server time have passed since the last free break, or when any egg ticket is held.
    /// </summary>
    public void UpdateRedPoint() {
        if (hasInit) {
            return;
        }
        bool isRedit = false;
        if ((DataManager.GetInstance().catsavedata.account.lastfreeeggtime.AddHours(8) - GetSeverTime.GetInstance().GetTime()).TotalSeconds <= 0) {
            isRedit = true;
        }
        if (DataManager.GetInstance().catsavedata.account.eggticket > 0) {
            isRedit = true;
        }
        OutSideOperationPanel.GetInstance().SetRedPointEgg(isRedit);
        HouseOperationPanel.GetInstance().SetRedPointEgg(isRedit);
    }
    /// <summary>
    /// Frame tick: it refreshes the free-break countdown and the red points, then drives auto
    /// breaking while a round runs.
    /// </summary>
    public void Update(float sinceupdate) {
        if (transform == null || !hasInit)
            return;
        // Time until the next free break: positive while the 8-hour cooldown since lastfreeeggtime
        // runs, zero or negative once the free break is due.
        TimeSpan sincefreetime = DataManager.GetInstance().catsavedata.account.lastfreeeggtime.AddHours(8) - GetSeverTime.GetInstance().GetTime();
        bool isRedit = false;
        if (sincefreetime.TotalSeconds > 0) {
            timeLabel.transform.gameObject.SetActive(true);
            egg1BtnLabel.text = "砸1次";
            if (free) {
                egg1BtnLabel.transform.parent.FindChild("cost").gameObject.SetActive(true);
                free = false;
                SetRedPointEgg(false);
            }

            // Builds HH:MM:SS with manual zero padding; for example, 1 h 5 min 3 s left gives
            // "01:05:03".
            string timeStr = (sincefreetime.TotalHours < 10 ? "0" : "") + (int)sincefreetime.TotalHours + ":" + (sincefreetime.Minutes < 10 ? "0" : "") + sincefreetime.Minutes + ":" + (sincefreetime.Seconds < 10 ? "0" : "") + sincefreetime.Seconds;
            timeLabel.text = timeStr;
        } else {
            timeLabel.transform.gameObject.SetActive(false);
            egg1BtnLabel.text = "免费";
            isRedit = true;
            if (!free) {
                egg1BtnLabel.transform.parent.FindChild("cost").gameObject.SetActive(false);
                free = true;
                SetRedPointEgg(true);
            }
        }
        // Held tickets also light the outside and house red points, even while the free break is
        // on cooldown.
        if (DataManager.GetInstance().catsavedata.account.eggticket > 0) {
            isRedit = true;
            SetRedPointEggTicket(true);
        } else {
            SetRedPointEggTicket(false);
        }
        OutSideOperationPanel.GetInstance().SetRedPointEgg(isRedit);
        HouseOperationPanel.GetInstance().SetRedPointEgg(isRedit);
        // Auto mode fires one break per 0.3 s of accumulated frame time. It waits while pause is
        // set, which eggInfo.Break does for cat rewards until that egg's animation event clears
        // it.
        if (isbreaking) {
            if (DataManager.GetInstance().catsavedata.account.autoEgg) {
                autoTimeCounting += Time.deltaTime;
                if (autoTimeCounting >= 0.3f && !pause) {
                    // A single break hits its rolled slot; an eight-break hits the first unbroken
                    // egg in slot order.
                    if (breakcount == 1) {
                        currentchooseegg = eggs[randomegg - 1];
                        currentchooseegg.Choose(true);
                        breakcurrentegg();
                    } else {
                        for (int i = 0; i < eggs.Count; i++) {
                            if (!eggs[i].broken) {
                                currentchooseegg = eggs[i];
                                currentchooseegg.Choose(true);
                                breakcurrentegg();
                                // With one break left, the next tick takes the breakcount == 1
                                // branch, which reads randomegg; 8 is the slot that remains after
                                // breaking in slot order.
                                if (breakcount == 1) {
                                    randomegg = 8;
                                }
                                break;
                            }
                        }
                    }
                    autoTimeCounting = 0;
                }
            }
        }
    }
    private void SetRedPointEggTicket(bool b) {
        transform.FindChild("NoGame/EggTicketBtn").FindChild("redpoint").gameObject.SetActive(b);
    }
    private void SetRedPointEgg(bool b) {
        transform.FindChild("NoGame/Egg1Btn").FindChild("redpoint").gameObject.SetActive(b);
    }
    /// <summary>
    /// Hands out the pending reward rolled for the chosen egg: an eight-egg break's rewards are in
    /// slot order, one per unbroken egg. It needs rewards to be non-empty and currentchooseegg to be set.
    /// </summary>
    void breakcurrentegg() {
        // Index of the chosen egg among the still unbroken eggs, read before Break marks it
        // broken. For example, with eggs 1 and 3 broken, choosing egg 5 gives the list 2,4,5,6,7,8
        // and index 2. By then rewards has been trimmed to the rewards of slots 2,4,5,6,7,8, so
        // rewards[2] is slot 5's reward.
        int randomreward = isbreaking8 ? eggs.FindAll(e => !e.broken).IndexOf(currentchooseegg) : 0;
        rewardInfo reward = rewards[randomreward];
        rewards.RemoveAt(randomreward);
        if (reward.type == RewardType.CAT) {
            var targetCat = DataManager.GetInstance().GetCat(reward.targetid);
            // Cat rewards of quality A or above are announced with a quality color tag; a quality
            // the switch does not list gets an empty tag.
            if (targetCat.quality >= CatQuality.A) {
                string qualityColor = string.Empty;
                switch (targetCat.quality) {
                    case CatQuality.S:
                        qualityColor = "[D653FB]";
                        break;
                    case CatQuality.A:
                        qualityColor = "[2E5AF9]";
                        break;
                    case CatQuality.SS:
                        qualityColor = "[D56106]";
                        break;
                }
                NoticePanel.GetInstance().NoticeHorse("[5A1900FF]" + DataManager.GetInstance().catsavedata.account.housename + "通过8连砸蛋提升了" + qualityColor + targetCat.quality.ToString() + "级" + targetCat.catname + "[5A1900FF]好感度", targetCat);
            }
        }
        // Runs after the index lookup above, because Break sets broken and would shift the
        // unbroken index.
        currentchooseegg.Break(reward);
        breakcount--;
        // The last break ends the round: isbreaking clears and navigation unlinks from the eggs.
        // In manual mode, focus also returns from the egg grid to the panel's own buttons, where
        // OKBtn can reset the eggs.
        if (breakcount == 0) {
            isbreaking = false;
            refreshControlUITV();
            if (!DataManager.GetInstance().catsavedata.account.autoEgg) {
                UIControl.NowShowControlUITV.nowBtn.Choose(false);
                UIControl.GetInstance().ChangeUiInPanel(transform.GetComponent<ControlUITV>());
            }
        }
    }

    /// <summary>
    /// TV-remote focus handler: btnIndex is the 1-based slot, so 3 selects eggs[2]. The previous
    /// egg is always deselected. A broken egg becomes current but is not highlighted, and an index
    /// of 0 or less only deselects.
    /// </summary>
    void tvonchoose(object obj) {
        if (currentchooseegg != null) {
            currentchooseegg.Choose(false);
        }
        int index = ((TVBtn)obj).btnIndex;
        if (index > 0) {
            currentchooseegg = eggs[index - 1];
            if (!eggs[index - 1].broken) {
                currentchooseegg.Choose(true);
            }
        }
    }
    /// <summary>
    /// TV-remote press: it breaks the focused egg only while breaks remain and that egg is still
    /// whole.
    /// </summary>
    void tvonclick(object obj) {
        if (breakcount > 0 && !currentchooseegg.broken) {
            breakcurrentegg();
        }
    }
    /// <summary>
    /// One click handler for all wired buttons, dispatched by GameObject name; the purchase and
    /// close buttons are refused with a notice while a round is in progress.
    /// </summary>
    void OnClick(UnityEngine.GameObject obj) {
        if (obj.name == "CloseBtn2") {
            TheRulePanel.gameObject.SetActive(false);
            UIControl.GetInstance().ClosePanelUITV(TheRulePanel.gameObject);
            GameObject.Destroy(TheRulePanel.gameObject);
            TheRulePanel = null;
        }
        if (obj.name == "RuleBtn") {
            if (TheRulePanel == null) {
                InitTheRulePanel();
            }
            TheRulePanel.gameObject.SetActive(true);
            UIControl.GetInstance().AddPanelUITV(TheRulePanel.gameObject);
            rulePanelScript.pageTo(0);
        }
        if (obj.name == "CloseBtn") {
            if (!isbreaking) {
                Show(false);
                SoundManager.GetInstance().SetBackgroundMusic("Bg2");
                UIControl.GetInstance().ClosePanelUITV(GetInstance().transform.gameObject);
                // After closing, the daily reward panel is refreshed when takedailyreward is
                // false.
                if (!DataManager.GetInstance().catsavedata.account.takedailyreward) {
                    DailyRewardPanel.GetInstance().Refresh();
                }
            } else {
                NoticePanel.GetInstance().Notice01("请先把蛋砸了");
            }
        }
        // OKBtn belongs to the in-game group; once the round is over, setBtn(false) brings back
        // the purchase buttons and resets the eggs.
        if (obj.name == "OKBtn") {
            if (!isbreaking) {
                setBtn(false);
            }
        }
        if (obj.name == "Egg8Btn") {
            if (!isbreaking) {
                // Purchases open a confirmation dialog; Egg8Yes runs on confirm and checks funds
                // itself.
                NoticePanel.GetInstance().Notice04(Egg8Yes, null, "是否确认砸8次蛋", CostType.GOLDFISH, break8price);
            } else {
                NoticePanel.GetInstance().Notice01("请先把蛋砸了");
            }
        }
        if (obj.name == "EggTicketBtn") {
            if (!isbreaking) {
                NoticePanel.GetInstance().Notice04(EggTicketYes, null, "是否使用砸蛋锤随机砸1次蛋", CostType.EGGTICKET, 1);
            } else {
                NoticePanel.GetInstance().Notice01("请先把蛋砸了");
            }
        }
        if (obj.name == "auto") {
            // Flips the saved auto flag, then syncs the checkbox and the navigation, since auto
            // mode unlinks the egg grid.
            DataManager.GetInstance().SetAutoEgg();
            autocheckbox.value = DataManager.GetInstance().catsavedata.account.autoEgg;
            refreshControlUITV();
        }
        // A due free break skips the confirmation dialog.
        if (obj.name == "Egg1Btn") {
            if (!isbreaking) {
                if (free) {
                    Egg1Yes();
                } else {
                    NoticePanel.GetInstance().Notice04(Egg1Yes, null, "是否确认随机砸1次蛋", CostType.GOLDFISH, break1price);
                }
            } else {
                NoticePanel.GetInstance().Notice01("请先把蛋砸了");
            }
        }
        // Egg buttons are named egg01 to egg08. In manual mode, the first click on an egg selects
        // it and a second click on the same egg breaks it; clicks do nothing between rounds or in
        // auto mode.
        for (int i = 1; i <= 8; i++) {
            if (obj.name == "egg0" + i) {
                if (isbreaking) {
                    if (!DataManager.GetInstance().catsavedata.account.autoEgg) {
                        if (currentchooseegg == null || currentchooseegg != eggs[i - 1]) {
                            if (currentchooseegg != null) {
                                currentchooseegg.Choose(false);
                            }
                            currentchooseegg = eggs[i - 1];
                            if (!eggs[i - 1].broken) {
                                currentchooseegg.Choose(true);
                            }
                        } else {
                            if (breakcount > 0 && !currentchooseegg.broken) {
                                breakcurrentegg();
                            }
                        }
                    }
                }
                break;
            }
        }
    }
    /// <summary>
    /// isbreaking8 is set first because breakcurrentegg and eggInfo.Break read it throughout the
    /// round. The first daily mission of the NiuDan type is counted by eight.
    /// </summary>
    void Egg8Yes() {
        isbreaking8 = true;
        if (GameManager.IsMoneyEnough(CostType.GOLDFISH, break8price)) {
            setBtn(true);
            if (GameManager.openData) {
                DCItem.get("8连砸", "砸蛋", 1, "购买");
            }
            foreach (var item in DataManager.GetInstance().catsavedata.dailybagssave) {
                var mission = DataManager.GetInstance().GetDailyMission(item.id);
                if (mission.type == (int)DailyType.NiuDan) {
                    DataManager.GetInstance().DailyCount(mission.id, 8);
                    JiangliPanel.GetInstance().RefRedInfo();
                    break;
                }
            }
            // Round state is set before refreshControlUITV, which needs isbreaking true to link
            // the egg grid.
            currentchooseegg = null;
            isbreaking = true;
            breakcount = 8;
            refreshControlUITV();
            // Manual mode moves TV focus into the egg grid at its first cell; auto mode keeps
            // focus on the in-game buttons.
            if (!DataManager.GetInstance().catsavedata.account.autoEgg) {
                UIControl.NowShowControlUITV.nowBtn.Choose(false);
                UIControl.GetInstance().ChangeUiInPanel(transform.FindChild("eggs").GetComponent<ControlUITV>());
                transform.FindChild("eggs").GetComponent<ControlUITV>().ChangeChooseBtn(1, 1);
            }
            // qua 0 makes RandomItem use each slot's own quality, so rewards[k] belongs to slot k
            // + 1.
            RandomItem(8, 0);
            DataManager.GetInstance().AddEggCount(8);
            // Clears any pause left from an earlier round so the auto timer can run.
            pause = false;
            SpawnCat();

            OutSide.GetInstance().SaveGame();
        } else {
            NoticePanel.GetInstance().Notice01("金鱼干不足");
        }
    }
    /// <summary>
    /// Single break paid with goldfish, or taken free with no funds check. It picks a random target
    /// slot and rolls one reward from that slot's quality.
    /// </summary>
    void Egg1Yes() {
        isbreaking8 = false;
        if (free || GameManager.IsMoneyEnough(CostType.GOLDFISH, break1price)) {
            setBtn(true);
            foreach (var item in DataManager.GetInstance().catsavedata.dailybagssave) {
                var mission = DataManager.GetInstance().GetDailyMission(item.id);
                if (mission.type == (int)DailyType.NiuDan) {
                    DataManager.GetInstance().DailyCount(mission.id);
                    JiangliPanel.GetInstance().RefRedInfo();
                    break;
                }
            }
            currentchooseegg = null;
            isbreaking = true;
            breakcount = 1;
            if (free) {
                DataManager.GetInstance().SetFreeEggTime();
            }
            refreshControlUITV();
            if (!DataManager.GetInstance().catsavedata.account.autoEgg) {
                UIControl.NowShowControlUITV.nowBtn.Choose(false);
                UIControl.GetInstance().ChangeUiInPanel(transform.FindChild("eggs").GetComponent<ControlUITV>());
                transform.FindChild("eggs").GetComponent<ControlUITV>().ChangeChooseBtn(1, 1);
            }
            // Range(1, 9) on ints yields 1 to 8; the roll repeats until the slot's quality is not
            // 3, so a single break never lands on a quality-3 egg.
            randomegg = UnityEngine.Random.Range(1, 9);
            int eggQua = DataManager.GetInstance().catsavedata.account.eggList[randomegg - 1];
            while (eggQua == 3) {
                randomegg = UnityEngine.Random.Range(1, 9);
                eggQua = DataManager.GetInstance().catsavedata.account.eggList[randomegg - 1];
            }
            // On the account's first break (eggCount 0), the reward is fixed: a quality C cat with
            // count 10, rerolled while the pick returns id 10. If no slot has quality 1, the
            // random slot chosen above is kept.
            if (DataManager.GetInstance().catsavedata.account.eggCount == 0) {
                foreach (var item in DataManager.GetInstance().catsavedata.account.eggList) {
                    if (item == 1) {
                        // The first quality 1 egg is targeted.
                        randomegg = DataManager.GetInstance().catsavedata.account.eggList.IndexOf(item) + 1;
                        eggQua = 1;
                        break;
                    }
                }
                rewards.Clear();
                rewardInfo reward = new rewardInfo();
                reward.targetid = DataManager.GetInstance().randomCatByQuality(CatQuality.C);
                while (reward.targetid == 10) {
                    reward.targetid = DataManager.GetInstance().randomCatByQuality(CatQuality.C);
                }
                reward.type = RewardType.CAT;
                reward.count = 10;
                rewards.Add(reward);
                // Granted at once, like RandomItem's rewards; the list entry is what
                // breakcurrentegg later shows.
                DataManager.GetInstance().GetReward(reward.type, reward.targetid, reward.count, false, 0);
            } else {
                RandomItem(1,eggQua);
            }
            DataManager.GetInstance().AddEggCount(1);
            pause = false;
            SpawnCat();
        } else {
            NoticePanel.GetInstance().Notice01("金鱼干不足");
        }
    }
    /// <summary>
    /// Switches between the purchase group (gaming false) and the in-game group. Entering a round
    /// stores the focused button in beforBtn so that leaving can restore it; leaving also resets
    /// every egg.
    /// </summary>
    void setBtn(bool gaming) {
        transform.FindChild("InGame").gameObject.SetActive(gaming);
        transform.FindChild("NoGame").gameObject.SetActive(!gaming);
        if (!gaming)
            RefreshEgg();
        if (gaming) {
            beforBtn = transform.GetComponent<ControlUITV>().nowBtn;
            transform.GetComponent<ControlUITV>().refreshButtonsTable(3, "InGame/OKBtn", "auto", "RuleBtn");
            transform.GetComponent<ControlUITV>().ChangeChooseBtn(transform.FindChild("InGame/OKBtn").GetComponent<TVBtn>());
        } else {
            transform.GetComponent<ControlUITV>().refreshButtonsTable(5, "NoGame/Egg1Btn", "NoGame/Egg8Btn", "NoGame/EggTicketBtn", "auto", "RuleBtn");
            if (beforBtn) {
                transform.GetComponent<ControlUITV>().ChangeChooseBtn(beforBtn);
            }
        }
    }

    /// <summary>
    /// Single break paid with one egg ticket; it works like the paid single break, but with no free
    /// cooldown and no first-break reward.
    /// </summary>
    void EggTicketYes() {
        isbreaking8 = false;
        if (GameManager.IsMoneyEnough(CostType.EGGTICKET, 1, true)) {
            setBtn(true);
            foreach (var item in DataManager.GetInstance().catsavedata.dailybagssave) {
                var mission = DataManager.GetInstance().GetDailyMission(item.id);
                if (mission.type == (int)DailyType.NiuDan) {
                    DataManager.GetInstance().DailyCount(mission.id);
                    JiangliPanel.GetInstance().RefRedInfo();
                    break;
                }
            }
            currentchooseegg = null;
            isbreaking = true;
            breakcount = 1;
            refreshControlUITV();
            if (!DataManager.GetInstance().catsavedata.account.autoEgg) {
                UIControl.NowShowControlUITV.nowBtn.Choose(false);
                UIControl.GetInstance().ChangeUiInPanel(transform.FindChild("eggs").GetComponent<ControlUITV>());
                transform.FindChild("eggs").GetComponent<ControlUITV>().ChangeChooseBtn(1, 1);
            }
            randomegg = UnityEngine.Random.Range(1, 9);
            int eggQua = DataManager.GetInstance().catsavedata.account.eggList[randomegg - 1];
            while (eggQua == 3) {
                randomegg = UnityEngine.Random.Range(1, 9);
                eggQua = DataManager.GetInstance().catsavedata.account.eggList[randomegg - 1];
            }
            RandomItem(1,eggQua);
            DataManager.GetInstance().AddEggCount(1);
            pause = false;
            SpawnCat();
        } else {
            NoticePanel.GetInstance().Notice01("砸蛋锤不足");
        }
    }

    /// <summary>
    /// Each cat reward's pooled object is spawned and returned to the pool at once, before any egg
    /// of the round breaks; target id 5 asks the pool for Cat05.
    /// </summary>
    void SpawnCat() {
        foreach (var item in rewards) {
            if (item.type == RewardType.CAT) {
                var cat = OutSide.GetInstance().pool.Spawn("Cat0"+item.targetid);
                OutSide.GetInstance().pool.Despawn(cat);
            }
        }
    }
    /// <summary>
    /// Replaces rewards with count new rolls and grants each at once. A nonzero qua overrides every
    /// slot's quality; 0 reads eggList[i] per slot, so count 8 rolls slot 1 from eggList[0] up to
    /// slot 8 from eggList[7].
    /// </summary>
    void RandomItem(int count,int qua) {
        rewards.Clear();
        for (int i = 0; i < count; i++) {
            int eggQua = DataManager.GetInstance().catsavedata.account.eggList[i];
            if (qua != 0) {
                eggQua = qua;
            }
            rewardInfo reward = DataManager.GetInstance().randomLuckyItem(eggQua);
            rewards.Add(reward);
            DataManager.GetInstance().GetReward(reward.type, reward.targetid, reward.count, false, 0);
        }
    }
    /// <summary>
    /// Before Init the eggs list is empty and no UI exists, so this returns early.
    /// </summary>
    public void RefreshEgg() {
        if (!hasInit) {
            return;
        }
        foreach (var item in eggs) {
            item.Reset();
        }
    }

    /// <summary>
    /// The first Show(true) builds the panel; every show returns to the purchase buttons with reset
    /// eggs.
    /// </summary>
    public override void Show(bool b) {
        if (b && !hasInit) {
            Init();
        }
        base.Show(b);
        if (b) {
            setBtn(false);
        }
    }

    /// <summary>
    /// Lazy singleton; creating it builds no UI, which Init does.
    /// </summary>
    public static EggPanel GetInstance() {
        if (_instance == null) {
            _instance = new EggPanel();
        }
        return _instance;
    }

    private static EggPanel _instance = null;
    /// <summary>
    /// hasInit is set before any work, so a repeat call returns at once. Without an assigned
    /// transform, any stale EggPanel clone under UIControl's Common node is destroyed and a fresh
    /// one is placed at local z -1033.
    /// </summary>
    public void Init() {
        if (!hasInit) {
            hasInit = true;
        } else {
            return;
        }
        if (transform == null) {
            Transform common = UIControl.GetInstance().transform.FindChild("Common");
            if (common.FindChild("EggPanel(Clone)")) {
                UnityEngine.Object.Destroy(common.FindChild("EggPanel(Clone)").gameObject);
            }
            GameObject panel = UnityEngine.GameObject.Instantiate(Resources.Load("Prefabs/UI/EggPanel/EggPanel"), common) as GameObject;
            panel.transform.localPosition = new Vector3(0, 0, -1033);
            panel.transform.localScale = new Vector3(1, 1, 1);
            transform = panel.transform;
        }
        transform.FindChild("CloseBtn").GetComponent<UIEventListener>().onClick += OnClick;
        transform.FindChild("NoGame/Egg1Btn").GetComponent<UIEventListener>().onClick += OnClick;
        egg1BtnLabel = transform.FindChild("NoGame/Egg1Btn").FindChild("Label").GetComponent<UILabel>();

        transform.FindChild("NoGame/Egg8Btn").GetComponent<UIEventListener>().onClick += OnClick;

        transform.FindChild("NoGame/EggTicketBtn").GetComponent<UIEventListener>().onClick += OnClick;

        transform.FindChild("InGame/OKBtn").GetComponent<UIEventListener>().onClick += OnClick;
        AccountPanel.GetInstance().goldfish.Add(transform.FindChild("goldfish").FindChild("Label").GetComponent<UILabel>());
        AccountPanel.GetInstance().eggticket.Add(transform.FindChild("eggticket").FindChild("Label").GetComponent<UILabel>());
        timeLabel = transform.FindChild("NoGame/timeLabel").GetComponent<UILabel>();
        autocheckbox = transform.FindChild("auto").GetComponent<UIToggle>();
        transform.FindChild("auto").GetComponent<UIEventListener>().onClick += OnClick;
        // One eggInfo per egg01 to egg08; eggs[i - 1] holds slot i, which eggInfo maps to
        // eggList[i - 1].
        for (int i = 1; i <= 8; i++) {
            eggInfo egginfo = new eggInfo();
            var eggTrans = transform.FindChild("eggs").FindChild("egg0" + i);
            eggTrans.GetComponent<UIEventListener>().onClick += OnClick;
            eggTrans.GetComponent<TVBtn>().tvonclick = tvonclick;
            eggTrans.GetComponent<TVBtn>().tvonchoose = tvonchoose;
            egginfo.Init(eggTrans, i);
            eggs.Add(egginfo);
        }
        // From here Update runs every frame through the panel's MonoComponent.
        transform.GetComponent<MonoComponent>().OnUpdate = Update;
        transform.FindChild("RuleBtn").GetComponent<UIEventListener>().onClick += OnClick;
        autocheckbox.value = DataManager.GetInstance().catsavedata.account.autoEgg;
        refreshControlUITV();
    }
}
