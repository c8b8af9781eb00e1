/*
 * Runs a shop panel of nine offer slots backed by save data. Init builds or reuses the UI, wires
 * the close and refresh buttons, and then either rolls a fresh stock or restores the saved one.
 * RandomMystery fills the lists ret and TargetID, which run in parallel, with offers and their
 * target ids; AfterRandom writes the first nine pairs to save data; and ResetShop runs IsSeeFree,
 * RandomMystery and AfterRandom before repainting the slots. A refresh goes through OnClick, which
 * spends a free VIP refresh or a refresh ticket, or offers a gold-fish payment through a notice
 * dialog. ret and TargetID must stay index-aligned, since every step pairs them by position.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Com.Game.Module;

/// <summary>
/// A single shared instance, reached through GetInstance, that owns the panel's UI references and
/// the last rolled stock.
/// </summary>
public class MagicShopPanel : PanelBase {
    public bool hasInit;
    UIButton closebtn;
    UIButton refbtn;
    public UILabel time;
    UILabel mianfei1;
    UILabel mianfei2;
    UILabel goldfishLabel;


    /// <summary>
    /// One MagicShopItem per slot, added in Init in slot order shopitem1 to shopitem9, so index i
    /// lines up with save entry i and with ret[i].
    /// </summary>
    List<MagicShopItem> items = new List<MagicShopItem>();
    /// <summary>
    /// Offers from the latest roll, sorted by BiaoQian in ascending order, holding ten entries
    /// after RandomMystery.
    /// </summary>
    public List<Mystery> ret = new List<Mystery>();
    /// <summary>
    /// Target id for each offer in ret at the same index: a cat id for cat offers, a nut id for nut
    /// offers, and 0 for every other offer.
    /// </summary>
    public List<int> TargetID = new List<int>();
    public MagicShopPanel() {

    }

    /// <summary>
    /// Created eagerly when the type loads, so GetInstance normally returns this object.
    /// </summary>
    static MagicShopPanel _instance = new MagicShopPanel();
    public static MagicShopPanel GetInstance()
    {
        if(_instance == null)
        {
            _instance = new MagicShopPanel();
        }
        return _instance;
    }
    public void Init() {

        UnityEngine.Debug.Log("MagicShopPanel ~~~~~~~~~~~~~~~ init");
        // hasInit is set before any UI lookups, so any later call returns at once, even if this
        // first call stops partway.
        if (!hasInit)
        {
            hasInit = true;
        }
        else
        {
            return;
        }
        // When PanelBase has no transform yet, the prefab is instantiated under UIControl's Common
        // child, after any leftover clone is destroyed, so only one copy exists.
        if (transform == null)
        {
            Transform parent = UIControl.GetInstance().transform.FindChild("Common");
            if (parent.FindChild("MagicShopPanel(Clone)"))
            {
                GameObject.Destroy(parent.FindChild("MagicShopPanel(Clone)").gameObject);
            }
            GameObject panel = GameObject.Instantiate(UnityEngine.Resources.Load("Prefabs/UI/MagicShopPanel/MagicShopPanel") as UnityEngine.GameObject, parent) as GameObject;


            panel.transform.localPosition = new UnityEngine.Vector3(0, -23, -521);
            panel.transform.localScale = new UnityEngine.Vector3(1, 1, 1);
            transform = panel.transform;
        }
        goldfishLabel = transform.FindChild("goldfish/Label").GetComponent<UILabel>();
        // Registers the ticket and gold-fish labels in AccountPanel's lists; because Init runs
        // only once per instance, each label is added a single time.
        AccountPanel.GetInstance().refreshticket.Add(transform.FindChild("refreshticket").FindChild("Label").GetComponent<UILabel>());
        AccountPanel.GetInstance().goldfish.Add(goldfishLabel);
        mianfei1 = transform.FindChild("mianfei1").GetComponent<UILabel>();
        mianfei2 = transform.FindChild("mianfei2").GetComponent<UILabel>();
        closebtn = transform.FindChild("CloseBtn").GetComponent<UIButton>();

        // Both buttons share OnClick, which tells them apart by GameObject name.
        closebtn.GetComponent<UIEventListener>().onClick += OnClick;

         refbtn = transform.FindChild("ref").GetComponent<UIButton>();

        refbtn.GetComponent<UIEventListener>().onClick += OnClick;


        time = transform.FindChild("time").GetComponent<UILabel>();


        // Binds the nine fixed slots shopitem1 to shopitem9 under the grid path; the count of nine
        // is assumed throughout the class.
        for (int i = 0; i < 9; ++i)
        {
            Transform slot = transform.FindChild("ltemList/Scroll View/UIGrid/shopitem" + (i + 1));
            MagicShopItem item = new MagicShopItem();
            item.transform = slot;
            item.Init();
            items.Add(item);
        }
        // Builds the TV navigation table from the nine slot buttons plus the refresh button, ten
        // buttons in all.
        List<TVBtn> btns = items.ConvertAll(item => item.transform.GetComponent<TVBtn>());
        btns.Add(refbtn.GetComponent<TVBtn>());
        transform.GetComponent<ControlUITV>().refreshButtonsTable(btns.ToArray(), btns.Count, 3, 4, 0, 0);



        //检测是否有本地数据.
        if (DataManager.GetInstance().catsavedata.mysterysave.Count == 0)
        {
            // No saved stock exists, so a new one is rolled and saved, and the shop time is
            // stamped.
            ResetShop();
            DataManager.GetInstance().SetMysteryTime();
        }
      else
        {
           
          // Saved stock exists, so the slots are rebuilt from it without rerolling.
          InitFromSaveData();
        }






    }
    public override void Show(bool b)
    {
        // The panel is initialised lazily on first show, so the prefab is built only when the
        // panel opens.
        if(b && !hasInit)
        {
            Init();
        }
       
        base.Show(b);
       
    }
    /// <summary>
    /// Shows remaining free refreshes; non-VIP players see 0/0, VIP players e.g. 3 allowed and 1 used
    /// show 2/3.
    /// </summary>
    public void IsSeeFree() {
        // ResetShop may call this before Init has bound the labels; in that case it does nothing.
        if (!hasInit || mianfei1 == null) return;
        if (DataManager.GetInstance().GetVIPLevel() == 0)
        {
            mianfei1.text = "0";
            mianfei2.text = "/0";
        }
        else {
            int total = VIPData.GetInstance().GetResetMysteryCurrent();
            int current = DataManager.GetInstance().GetFreeMystoryCount();


            mianfei1.text = total - current + "";
            mianfei2.text = "/" + total;
        }
    }

    public void InitFromSaveData() {
        IsSeeFree();
        // Bubble-sorts the saved entries in place by their Mystery's BiaoQian, in ascending order,
        // so slot order matches the order RandomMystery produces; for example, BiaoQian values 3,
        // 1, 2 become 1, 2, 3.
        for (int i = 0; i < DataManager.GetInstance().catsavedata.mysterysave.Count - 1; ++i) {
            for (int j = 0; j < DataManager.GetInstance().catsavedata.mysterysave.Count - 1 - i; ++j) {
                MysterySave save = DataManager.GetInstance().catsavedata.mysterysave[j];
                MysterySave nextSave = DataManager.GetInstance().catsavedata.mysterysave[j + 1];
                Mystery m1 = DataManager.GetInstance().GetMystery(save.id);
                Mystery m2 = DataManager.GetInstance().GetMystery(nextSave.id);
                if (m1.BiaoQian > m2.BiaoQian)
                {
                    MysterySave entry = DataManager.GetInstance().catsavedata.mysterysave[j];
                    DataManager.GetInstance().catsavedata.mysterysave[j] = DataManager.GetInstance().catsavedata.mysterysave[j + 1];
                    DataManager.GetInstance().catsavedata.mysterysave[j + 1] = entry;
                }
            }
        }

        // Fills the nine slots by index: an entry with hasBuy equal to 1 hides its slot, and any
        // other entry shows its offer looked up through GetMystery.
        for (int i = 0; i < 9;++i) {

            MysterySave m = DataManager.GetInstance().catsavedata.mysterysave[i];
            if (m.hasBuy == 1)
            {
                items[i].Hide();
            }else
            {
                Mystery info = DataManager.GetInstance().GetMystery(m.id);
                items[i].Reset(info);
            }
        

    }



    }

    //Mystery挑选规则
    public void RandomMystery()
    {
        int score = 0;
        ret.Clear();
        TargetID.Clear();


        // Cat offers are gathered separately because the random fill below adds nothing for
        // RewardType.CAT, so cats enter the stock only through the two passes that follow.
        List<Mystery> catOffers = new List<Mystery>();
        
        foreach(Mystery m in DataManager.GetInstance().catdata.mysterys)
        {
            if(m.rewardtype == RewardType.CAT)
            {
                catOffers.Add(m);
            }
        }
        int specialMark = 0;
        // roll falls in 0 to 99: below 5 (5%) selects quality 3, 5 to 14 (10%) selects quality 2,
        // and anything else gives no special cat; for example, a roll of 12 gives specialMark 2.
        int roll = UnityEngine.Random.Range(0, 100);
        if(roll < 5)
        {
            specialMark = 3;
        }
        else if( roll < 15)
        {
            specialMark = 2;
        }
        if(specialMark != 0)
        {
            // Only the first cat offer of that quality is tried; break stops the loop after it
            // whether or not a cat was found, and a target of 0 adds nothing.
            foreach (Mystery m in catOffers)
            {
              
                if(m.quailty == specialMark)
                {
                    int targetId = DataManager.GetInstance().randomCatByQualityMagic((CatQuality) specialMark);
                    if(targetId != 0)
                    {
                        score++;
                        ret.Add(m);
                        TargetID.Add(targetId);
                    }
                    break;

                }
            }
        }
     
        // The same single attempt is made for a quality-1 cat offer on every roll.
        foreach (Mystery m in catOffers)
        {
            if(m.quailty == 1)
            {
                int targetId = DataManager.GetInstance().randomCatByQualityMagic((CatQuality)m.quailty);
                if (targetId != 0)
                {
                    score++;
                    ret.Add(m);
                    TargetID.Add(targetId);
                }
                break;
            }
        }
        // Draws random catalogue entries until ten offers exist. ret.Contains skips duplicates and
        // CAT draws add nothing, so the catalogue must hold enough distinct non-cat entries for
        // the loop to finish.
        while (ret.Count < 10)
        {
            int index = UnityEngine.Random.Range(0, DataManager.GetInstance().catdata.mysterys.Count);
            Mystery m = DataManager.GetInstance().catdata.mysterys[index];
            switch (m.rewardtype)
            {
                case RewardType.GOLDFISH:
                    if (!ret.Contains(m))
                    {
                        ret.Add(m);
                        TargetID.Add(0);
                    }


                    break;
                case RewardType.SILVERFISH:
                    if (!ret.Contains(m))
                    {
                        ret.Add(m);
                        TargetID.Add(0);
                    }
                    break;
                case RewardType.CAN:
                    if (!ret.Contains(m))
                    {
                        ret.Add(m);
                        TargetID.Add(0);
                    }
                    break;
                // Nut offers get a concrete nut id of the offer's quality from GetNutByQuilty.
                case RewardType.NUT:
                    if (!ret.Contains(m))
                    {
                        ret.Add(m);
                        TargetID.Add(GetNutByQuilty(m.quailty));
                    }
                    break;
                case RewardType.CAT:
                    
                    break;
                case RewardType.ACCOUNTTOY01:
                    if (!ret.Contains(m))
                    {
                        ret.Add(m);
                        TargetID.Add(0);
                    }
                    break;
                case RewardType.ACCOUNTTOY02:
                    if (!ret.Contains(m))
                    {
                        ret.Add(m);
                        TargetID.Add(0);
                    }
                    break;
                case RewardType.ACCOUNTTOY03:
                    if (!ret.Contains(m))
                    {
                        ret.Add(m);
                        TargetID.Add(0);
                    }
                    break;
                case RewardType.REFRESHTICKET:
                    if (!ret.Contains(m))
                    {
                        ret.Add(m);
                        TargetID.Add(0);
                    }
                    break;
                case RewardType.EGGTICKET:
                    if (!ret.Contains(m))
                    {
                        ret.Add(m);
                        TargetID.Add(0);
                    }
                    break;
                case RewardType.ROPE:
                    if (!ret.Contains(m))
                    {
                        ret.Add(m);
                        TargetID.Add(0);
                    }
                    break;

            }


           

        }
        // Bubble-sorts by BiaoQian in ascending order, swapping TargetID alongside ret so each
        // target id stays with its offer.
        for (int i = 0; i < ret.Count - 1; ++i)
        {
            for (int j = 0; j < ret.Count - 1 - i; ++j)
            {
                if (ret[j].BiaoQian > ret[j + 1].BiaoQian)
                {
                    Mystery offer = ret[j];
                    ret[j] = ret[j + 1];
                    ret[j + 1] = offer;
                    int targetId = TargetID[j];
                    TargetID[j] = TargetID[j + 1];
                    TargetID[j + 1] = targetId;
                }
            }
        }

    }
    /// <summary>
    /// Picks a random owned cat of quality qu whose level is below GameManager.catmaxlevel,
    /// returning 0 when no cat qualifies.
    /// </summary>
    public int  GetCatByQuilty(int qu) {
        int itemid = 0;
        List<int> ids = new List<int>();
        foreach (CatSave catsave in DataManager.GetInstance().catsavedata.catssave)
        {
            CatInfo info = DataManager.GetInstance().GetCat(catsave.id);
            if (catsave.lv < GameManager.catmaxlevel && (int)info.quality == qu)
            {
                itemid = catsave.id;
                ids.Add(catsave.id);
            }
        }
        int index = UnityEngine.Random.Range(0, ids.Count);
        if (ids.Count > 0)
        {
            itemid = ids[index];
        }

        return itemid;
    }
    /// <summary>
    /// Collects the ids of nuts with quality qu, leaving out ids 19 and 22, and returns one of them
    /// through Random.Range, whose integer upper bound is exclusive.
    /// </summary>
    public int GetNutByQuilty(int qu) {
        int itemid = 0;
        List<int> ids = new List<int>();

        foreach(Nut nut in DataManager.GetInstance().catdata.nutsinfo){
            if ( (int)nut.quality ==qu && nut.id!=19 &&nut.id!=22)
            {
                itemid = nut.id;
                ids.Add(nut.id);
            }
        }
        int index = UnityEngine.Random.Range(0, ids.Count);
        itemid = ids[index];
        return itemid; 
    }
    public void AfterRandom() {
        // Clears the saved stock, then stores the first nine rolled offers with their target ids;
        // the tenth offer is not saved.
        DataManager.GetInstance().DeleteShop();
        for(int i = 0;i<9;++i){
            DataManager.GetInstance().AddShop(ret[i].id,0,TargetID[i]);
        }
    }
    public void ResetShop() {
        IsSeeFree();
        RandomMystery();
        AfterRandom();
        // Save data is rerolled and written first, and the slots are repainted only once the panel
        // has been built.
        if (!hasInit || transform == null) return;

        for (int i = 0; i < 9; ++i)
        {
            if (i < items.Count)
            {
                items[i].Reset(ret[i]);
            }
        }
    }
    public void Ref() {
        if (!hasInit) return;
        IsSeeFree();

        // Updates each slot through RefInfo with the saved entry at the same index, without
        // rerolling.
        for (int i = 0; i < 9; ++i)
        {
            MysterySave m = DataManager.GetInstance().catsavedata.mysterysave[i];
            items[i].RefInfo(DataManager.GetInstance().GetMystery(m.id));
        }
    }
    public void RefByGoldFish() {
        // Used as the notice dialog's confirm callback, so the cost of 10 gold fish matches the
        // amount the dialog shows.
        if (GameManager.IsMoneyEnough(CostType.GOLDFISH, 10, true))
        {
            ResetShop();
        }
    }
    private void OnClick(UnityEngine.GameObject obj)
    {
        if (obj.name == "CloseBtn")
        {
            // Hides the panel, then passes its GameObject to UIControl.ClosePanelUITV.
            Show(false);
            UIControl.GetInstance().ClosePanelUITV(GetInstance().transform.gameObject);
        }
        if ( obj.name == "ref")
        {
           

            if (DataManager.GetInstance().GetVIPLevel() > 0)
            {
                // VIP players use free refreshes first while the allowed count exceeds the used
                // count; for example, 3 allowed and 2 used still refreshes for free, and the use
                // and time are recorded before the reroll.
                if (VIPData.GetInstance().GetResetMysteryCurrent() > DataManager.GetInstance().GetFreeMystoryCount())
                {
                    DataManager.GetInstance().SetFreeMystroyCount();
                    DataManager.GetInstance().SetMysteryTime();
                    ResetShop();
                    SoundManager.GetInstance().PlaySound("getsomething");

                }
                else
                {
                    // The first call with false only checks the balance; the second call with true
                    // spends the ticket.
                    if (GameManager.IsMoneyEnough(CostType.REFRESHTICKET, 1, false))
                    {
                        GameManager.IsMoneyEnough(CostType.REFRESHTICKET, 1, true);
                        ResetShop();
                        SoundManager.GetInstance().PlaySound("getsomething");
                    }
                    else
                    {
                        // With no ticket left, a notice offers a refresh for 10 gold fish, with
                        // RefByGoldFish as the confirm callback.
                        NoticePanel.GetInstance().Notice04(RefByGoldFish, null, "刷新神秘喵屋", CostType.GOLDFISH, 10, true);

                    }
                }
            }
            else
            {
                // Non-VIP players have no free refreshes, so they go straight to tickets and then
                // to gold fish.
                if (GameManager.IsMoneyEnough(CostType.REFRESHTICKET, 1, false))
                {
                    GameManager.IsMoneyEnough(CostType.REFRESHTICKET, 1, true);
                    ResetShop();
                    SoundManager.GetInstance().PlaySound("getsomething");
                }
                else
                {
                    NoticePanel.GetInstance().Notice04(RefByGoldFish, null, "刷新神秘喵屋", CostType.GOLDFISH, 10, true);

                }

            }

        }
    }



}
