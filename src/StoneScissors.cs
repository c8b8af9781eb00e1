/*
 * Runs a best-of-three stone, scissors, cloth match between a chosen cat and a random boss inside
 * the stone panel. StartGame resets hit points, round results and both models. Each button click
 * goes through OnClick and Choose to the pkAnim coroutine, which picks the opponent's hand, plays
 * a shuffle, applies the result and redraws hearts and round ticks. After three decisive rounds it
 * may record a win, counts the stone daily mission, closes the panel and reports the score. The
 * isanim flag blocks new choices while a round animates, and the close button pauses time behind a
 * confirmation dialog.
 */
using UnityEngine;
using System.Collections;

public class StoneScissors : PanelBase
{
    public StoneScissors()
    {
        
    }


    /// <summary>
    /// One entry per decisive round, seen from the player's side, with NULL marking a slot not yet
    /// played. Draws never fill a slot.
    /// </summary>
    private GameResult[] roundresult = new GameResult[3];
    private GameObject[] heartself = new GameObject[3];
    private GameObject[] heartthem = new GameObject[3];
    private UIToggle[] toggleself = new UIToggle[3];
    private UIToggle[] togglethem = new UIToggle[3];
    /// <summary>
    /// Both start at 3 and drop by one for each round that side loses. The hearts shown match these
    /// counts.
    /// </summary>
    private int hpself;
    private int hpthem;
    /// <summary>
    /// Index of the next empty slot in roundresult. It advances only on a win or a loss, so a match
    /// can take more than three throws.
    /// </summary>
    private int round;
    private bool isanim;
    private CatInfo catinfo;
    private MonoComponent mono;
    private UISprite attackself;
    private UISprite attackthem;
    private GameObject selfwin;
    private GameObject selflose;
    private GameObject themwin;
    private GameObject themlose;
    private GameObject draw;
    private UISprite headiconself;
    private UISprite headiconthem;
    private GameObject catself;
    private GameObject catthem;
    /// <summary>
    /// Number of draws in a row. StartGame does not reset it, so a streak carries into the next
    /// match.
    /// </summary>
    private int drawcount;

    private bool hasInit;
    private static StoneScissors _instance;


    public static StoneScissors GetInstance()
    {
        if (_instance == null)
        {
            _instance = new StoneScissors();
        }
        return _instance;
    }

    public void Init()
    {
        // Guards the whole setup, so the listeners are added only once even though Show and
        // StartGame both call Init.
        if (!hasInit)
        {
            hasInit = true;
        }
        else
        {
            return;
        }
        // With no transform set, the Gaming prefab is built under the stone panel. Any earlier
        // copy is destroyed first, so only one exists there.
        if (transform == null)
        {
            Transform fatha = UIControl.GetInstance().transform.FindChild("Common/GamePanel(Clone)/StonePanel(Clone)");
            if (fatha.FindChild("Gaming(Clone)"))
            {
                Object.Destroy(fatha.FindChild("Gaming(Clone)").gameObject);
            }
            GameObject gaming = Object.Instantiate(Resources.Load("Prefabs/UI/GamePanel/Gaming") as GameObject, fatha) as GameObject;
            gaming.transform.localPosition = new Vector3(0, 34, -1699);
            gaming.transform.localScale = new Vector3(1, 1, 1);
            transform = gaming.transform;
        }

        // pkAnim is started on this component.
        mono = transform.GetComponent<MonoComponent>();
        transform.FindChild("CloseBtn").GetComponent<UIEventListener>().onClick += OnClick;
        transform.FindChild("caozuo").FindChild("StoneBtn").GetComponent<UIEventListener>().onClick += OnClick;
        transform.FindChild("caozuo").FindChild("ScissorsBtn").GetComponent<UIEventListener>().onClick += OnClick;
        transform.FindChild("caozuo").FindChild("ClothBtn").GetComponent<UIEventListener>().onClick += OnClick;
        draw = transform.FindChild("draw").gameObject;

        Transform self = transform.FindChild("Self");
        // Children are named heart1 to heart3 and check1 to check3, and they are stored at indices
        // 0 to 2.
        for (int i = 1; i <= 3; i++)
        {
            heartself[i - 1] = self.FindChild("heart" + i).gameObject;
            toggleself[i - 1] = self.FindChild("check" + i).GetComponent<UIToggle>();
        }
        attackself = self.FindChild("attack").GetComponent<UISprite>();
        selfwin = self.FindChild("win").gameObject;
        selflose = self.FindChild("lose").gameObject;
        headiconself = self.FindChild("headicon").GetComponent<UISprite>();

        Transform them = transform.FindChild("Them");
        for (int i = 1; i <= 3; i++)
        {
            heartthem[i - 1] = them.FindChild("heart" + i).gameObject;
            togglethem[i - 1] = them.FindChild("check" + i).GetComponent<UIToggle>();
        }
        attackthem = them.FindChild("attack").GetComponent<UISprite>();
        themwin = them.FindChild("win").gameObject;
        themlose = them.FindChild("lose").gameObject;
        headiconthem = them.FindChild("headicon").GetComponent<UISprite>();

    }

    public override void Show(bool b)
    {
        if (b && !hasInit)
        {
            Init();
        }
        base.Show(b);
    }

    private void refreshBattleUI()
    {
        // A heart shows while its index is below the hit points, so hpself 2 shows hearts 0 and 1
        // and hides heart 2.
        for (int i = 0; i < heartself.Length; i++)
        {
            if (i < hpself)
            {
                heartself[i].SetActive(true);
            }
            else
            {
                heartself[i].SetActive(false);
            }

            if (roundresult[i] == GameResult.WIN)
            {
                toggleself[i].transform.FindChild("Sprite").GetComponent<UISprite>().spriteName = "duigou";
                toggleself[i].value = true;

            }
            else if (roundresult[i] == GameResult.LOSE)
            {
                toggleself[i].transform.FindChild("Sprite").GetComponent<UISprite>().spriteName = "cha";
                toggleself[i].value = true;
            }
            else
            {
                toggleself[i].value = false;
            }
        }
        for (int i = 0; i < heartthem.Length; i++)
        {
            if (i < hpthem)
            {
                heartthem[i].SetActive(true);
            }
            else
            {
                heartthem[i].SetActive(false);
            }

            // The opponent side mirrors the player's result: a round the player won shows cha here
            // and duigou on the player's side.
            if (roundresult[i] == GameResult.WIN)
            {
                togglethem[i].transform.FindChild("Sprite").GetComponent<UISprite>().spriteName = "cha";
                togglethem[i].value = true;
            }
            else if (roundresult[i] == GameResult.LOSE)
            {
                togglethem[i].transform.FindChild("Sprite").GetComponent<UISprite>().spriteName = "duigou";
                togglethem[i].value = true;
            }
            else
            {
                togglethem[i].value = false;
            }
        }
    }

    void showBtns(bool b)
    {
        transform.FindChild("caozuo").gameObject.SetActive(b);
    }

    void refreshResult(GameResult result)
    {
        // Win and lose each show one side's win marker and the other side's lose marker, and a
        // draw shows only the draw marker. NULL hides all five; it is used at match start and when
        // a new throw begins.
        if (result == GameResult.WIN)
        {
            selfwin.SetActive(true);
            selflose.SetActive(false);
            themwin.SetActive(false);
            themlose.SetActive(true);
            draw.SetActive(false);
        }
        else if (result == GameResult.LOSE)
        {
            selfwin.SetActive(false);
            selflose.SetActive(true);
            themwin.SetActive(true);
            themlose.SetActive(false);
            draw.SetActive(false);
        }
        else if (result == GameResult.DRAW)
        {
            selfwin.SetActive(false);
            selflose.SetActive(false);
            themwin.SetActive(false);
            themlose.SetActive(false);
            draw.SetActive(true);
        }
        else if (result == GameResult.NULL)
        {
            selfwin.SetActive(false);
            selflose.SetActive(false);
            themwin.SetActive(false);
            themlose.SetActive(false);
            draw.SetActive(false);
        }
    }
    public void StartGame(CatInfo cat)
    {
        if (!hasInit)
        {
            Init();
        }
        headiconself.spriteName = cat.image;

        isanim = false;
        Show(true);
        catinfo = cat;
        // A fresh match puts both sides at 3 hit points, empties every round slot and sets round
        // to 0.
        hpself = hpthem = 3;

        for (int i = 0; i < roundresult.Length; i++)
        {
            roundresult[i] = GameResult.NULL;
        }
        round = 0;
        refreshBattleUI();
        refreshResult(GameResult.NULL);
        showBtns(true);
        attackself.enabled = false;
        attackthem.enabled = false;

        // A model from a previous match is returned to the pool first if it is still spawned.
        if (catself && OutSide.GetInstance().pool.IsSpawned(catself.transform))
        {
            OutSide.GetInstance().pool.Despawn(catself.transform);
        }

        catself = OutSide.GetInstance().pool.Spawn("Cat0" + catinfo.id).gameObject;
        catself.transform.position = transform.FindChild("catPos1").position;
        catself.transform.parent = transform;
        // The negative x mirrors the player's cat to face the boss. Both models use a scale of 80.
        catself.transform.localScale = new Vector3(-1, 1, 1) * 80;
        SkeletonAnimation skeleton = catself.transform.FindChild("Skeleton").GetComponent<SkeletonAnimation>();
        skeleton.state.SetAnimation(0, catinfo.tujiananim, true);
        skeleton.GetComponent<Renderer>().sortingOrder = 6;

        // The integer Range excludes its upper bound, so bossId is 1 to 5 and the prefab is Boss01
        // to Boss05.
        int bossId = UnityEngine.Random.Range(1, 6);
        headiconthem.spriteName = GameManager.GetSpriteNameByBossID(bossId);

        if (catthem && OutSide.GetInstance().pool.IsSpawned(catthem.transform))
        {
            OutSide.GetInstance().pool.Despawn(catthem.transform);
        }
        catthem = OutSide.GetInstance().pool.Spawn("Boss0" + bossId).gameObject;
        catthem.transform.position = transform.FindChild("catPos2").position;
        catthem.transform.parent = transform;
        catthem.transform.localScale = new Vector3(1, 1, 1) * 80;
        skeleton = catthem.transform.FindChild("Skeleton").GetComponent<SkeletonAnimation>();
        skeleton.GetComponent<Renderer>().sortingOrder = 6;
    }




    public void Choose(StoneType mytype)
    {
        // Once three decisive rounds are recorded, further choices are ignored.
        if (round >= 3)
        {
            return;
        }
        mono.StartCoroutine(pkAnim(mytype));
    }

    IEnumerator pkAnim(StoneType mytype)
    {
        isanim = true;
        refreshResult(GameResult.NULL);
        showBtns(false);

        // The integer Range gives 0, 1 or 2, each cast to a hand.
        StoneType themtype = (StoneType)UnityEngine.Random.Range(0, 3);

        // After a draw, an opponent hand equal to the player's is replaced by losepk of the
        // player's hand.
        if (drawcount > 0)
        {
            while (mytype == themtype)
            {
                themtype = losepk(mytype);
            }
        }

        if (mytype == themtype)
        {
            drawcount++;
        }
        else
        {
            drawcount = 0;
        }

        // The result is fixed before the shuffle; the animation only delays showing it.
        GameResult result = pk(mytype, themtype);
        attackself.enabled = true;
        attackthem.enabled = true;
        transform.FindChild("caozuo").gameObject.SetActive(false);
        // Fifteen frames of 0.2 seconds give about three seconds of shuffling. Each frame rerolls
        // until both sprites differ from what they showed, so the images change every frame.
        for (int i = 0; i < 15; i++)
        {
            StoneType selfrand = (StoneType)UnityEngine.Random.Range(0, 3);
            while (attackself.spriteName == getSpriteName(selfrand))
            {
                selfrand = (StoneType)UnityEngine.Random.Range(0, 3);
            }
            StoneType themrand = (StoneType)UnityEngine.Random.Range(0, 3);
            while (attackthem.spriteName == getSpriteName(themrand))
            {
                themrand = (StoneType)UnityEngine.Random.Range(0, 3);
            }
            attackself.spriteName = getSpriteName(selfrand);
            attackthem.spriteName = getSpriteName(themrand);
            attackself.MakePixelPerfect();
            attackthem.MakePixelPerfect();
            // The 0.8 scale is applied again after every MakePixelPerfect call.
            attackself.transform.localScale = Vector3.one * 0.8f;
            attackthem.transform.localScale = Vector3.one * 0.8f;
            // WaitForSeconds runs on scaled time, so the shuffle halts while the close dialog has
            // set timeScale to 0.
            yield return new WaitForSeconds(0.2f);
        }

        attackself.spriteName = getSpriteName(mytype);
        attackthem.spriteName = getSpriteName(themtype);
        attackself.MakePixelPerfect();
        attackthem.MakePixelPerfect();
        attackself.transform.localScale = Vector3.one * 0.8f;
        attackthem.transform.localScale = Vector3.one * 0.8f;

        // A win costs the boss a heart and plays the cat's sound. A draw changes no state, so the
        // player throws again for the same slot.
        if (result == GameResult.WIN)
        {
            hpthem--;
            roundresult[round] = result;
            round++;
            SoundManager.GetInstance().PlaySound(catinfo.soundname);
        }
        else if (result == GameResult.DRAW)
        {
        }
        else
        {
            hpself--;
            roundresult[round] = result;
            round++;
        }
        refreshBattleUI();
        refreshResult(result);

        // Three decisive rounds leave 3 hit points in total, so the two counts never tie. A 2 to 1
        // win leaves hpself 2 and hpthem 1 and records a win, while a 1 to 2 loss leaves hpthem 2
        // and records none.
        if (round >= 3)
        {
            if (hpthem > hpself)
            {
            }
            else
            {
                DataManager.GetInstance().AddCatTotalWin(catinfo.id, 1);
            }

            // Only the first saved daily entry whose mission has the stone type gets one count,
            // and then the red-dot state is refreshed.
            foreach (var item in DataManager.GetInstance().catsavedata.dailybagssave)
            {
                DailyMission mission = DataManager.GetInstance().GetDailyMission(item.id);
                if (mission.type == (int)DailyType.STONE)
                {
                    DataManager.GetInstance().DailyCount(mission.id, 1);
                    JiangliPanel.GetInstance().RefRedInfo();
                    break;
                }
            }

            // The result stays on screen for two seconds before the panel closes. 3 - hpthem is
            // the number of rounds the player won, for example 2 after a 2 to 1 win.
            yield return new WaitForSeconds(2f);
            Show(false);
            UIControl.GetInstance().ClosePanelUITV(transform.gameObject);
            NoticePanel.GetInstance().NoticeGame01(catinfo, 3 - hpthem);
            StonePanel.GetInstance().RefreshCatDetail(catinfo);
        }
        // This also runs after a finished match and turns the buttons back on in the hidden panel.
        // Choose still ignores them there, because round stays at 3 until StartGame.
        yield return new WaitForSeconds(1f);
        isanim = false;
        showBtns(true);
    }

    string getSpriteName(StoneType type)
    {
        switch (type)
        {
            case StoneType.Scissors:
                return "jiandao";
            case StoneType.Cloth:
                return "bu";
            case StoneType.Stone:
                return "quantou";
            default:
                // Any value outside the three hands yields an empty name.
                return string.Empty;
        }
    }
    /// <summary>
    /// A win is when my is one above them, or when my is Scissors against Cloth; this wraps the cycle.
    /// Equal values are a draw and everything else is a loss.
    /// </summary>
    GameResult pk(StoneType my, StoneType them)
    {
        if (my - them == 1 || (my == StoneType.Scissors && them == StoneType.Cloth))
        {
            return GameResult.WIN;
        }
        if (my == them)
        {
            return GameResult.DRAW;
        }
        return GameResult.LOSE;
    }

    /// <summary>
    /// Steps one value down, wrapping a negative result to Cloth: the hand that loses to my.
    /// </summary>
    StoneType losepk(StoneType my)
    {
        int next = (int)my - 1;
        if (next < 0) { return StoneType.Cloth; }
        else
        {
            return (StoneType)next;
        }
    }
    void Yes()
    {
        // Time is unpaused before leaving, then the cat selection is shown again.
        Time.timeScale = 1;
        Show(false);
        UIControl.GetInstance().ClosePanelUITV(transform.gameObject);
        StonePanel.GetInstance().showChooseCat(true);
    }
    void No()
    {
        // Declining only unpauses, so the match continues where it stopped.
        Time.timeScale = 1;
    }

    public void OnClick(GameObject obj)
    {
        if (obj.name == "CloseBtn")
        {
            // Time is paused while the confirmation is open, and both Yes and No restore timeScale
            // to 1.
            Time.timeScale = 0;
            NoticePanel.GetInstance().Notice04(Yes, No, "是否退出游戏", CostType.FREE, 0, true);
        }
        if (obj.name == "StoneBtn")
        {
            // Ignored while a round is animating.
            if (isanim)
            {
                return;
            }
            Choose(StoneType.Stone);
        }
        if (obj.name == "ScissorsBtn")
        {
            if (isanim)
            {
                return;
            }
            Choose(StoneType.Scissors);

        }
        if (obj.name == "ClothBtn")
        {
            if (isanim)
            {
                return;
            }
            Choose(StoneType.Cloth);
        }
    }
}
