/*
 * Runs the startup menu of the game: on first launch it initialises the GSDK, reads Android
 * storage paths and device IDs, then waits for the local config DB and the save data before
 * building the menu, and on later loads of the same scene it builds the menu at once. SelfStart
 * wires the buttons, picks a login layout, and requests an announcement whose reply arrives in
 * ShowNotice, with a three-second coroutine as a fallback. Update and FixedUpdate page and scroll
 * the notice panel from TV remote or gamepad input. OnClick routes every button to entering the
 * game, WX login, account recovery or exit. ChangeTVControl hands remote focus between the menu
 * and the notice panel.
 */
using UnityEngine;
using System;
using UnityEngine.SceneManagement;
using System.Reflection.Emit;
using System.Collections;
using LitJson;
using System.Collections.Generic;
using System.Runtime.InteropServices;//windows下的api 引用空间
using Random = UnityEngine.Random;
using GSDKUnityLib;
using System.IO;
using GSDKUnityLib.Account.WXLogin;
/// <summary>
/// 游戏入口的主菜单类 资源加载
/// </summary>
public class StartMenu : MonoBehaviour
{


	/// <summary>
	/// The ControlUITV that currently has remote focus; ChangeTVControl disables the old one before
	/// enabling the next, so only one navigates at a time.
	/// </summary>
	public ControlUITV controlTV;
	/// <summary>
	/// The ControlUITV that had focus before the latest switch in ChangeTVControl.
	/// </summary>
	public ControlUITV lastcontrolTV;
    private AsyncOperation Asyn;
    private IEnumerator closeload;
    /// <summary>
    /// Progress shown on the loading slider; LoadScene moves it toward the real async progress in
    /// small steps so the bar moves smoothly.
    /// </summary>
    private float displayProgress = -0.1f;
    public UISlider progressSlider;
    public GameObject loading;
    public GameObject starting;
    public GameObject error;
    public GameObject agenotice;
    public GameObject savelistPanel;
    public GameObject savedetailPanel;
    public GameObject noticepanel;
    /// <summary>
    /// When true, gotomain quits the application instead of loading the main scene.
    /// </summary>
    private bool isbroken;
    private GameObject nowChooseBtn;
    private GameObject[] ChooseBtnList;
    /// <summary>
    /// 0 shows the single any-key enter button for a known account or channel, 1 shows the start
    /// and recovery buttons; chosen in SelfStart.
    /// </summary>
    private int LoginType;
    private GameObject quickLoginBtn;
    private GameObject WXLoginBtn;
    private GameObject startBtn;
    private GameObject findbackBtn;
    public GameObject noticeObj;
    /// <summary>
    /// Static, so a WX account found in the save or returned by login stays available after the
    /// menu scene reloads.
    /// </summary>
    public static string WXLoginAccount;
    /// <summary>
    /// Set when the stored WX login time is more than 30 days before server time, which makes
    /// wxlogin ask the SDK to log in again.
    /// </summary>
    private bool WXLoginTimeEnd;
   

	/// <summary>
	/// Static, so it survives scene reloads: only the first Awake initialises the SDK and loads the
	/// databases, and later Awakes go straight to SelfStart.
	/// </summary>
	public static bool hasInitGsdk = false; 

    private static StartMenu _instance;
    /// <summary>
    /// Returns the instance stored by the latest Awake; it is null until a StartMenu has woken.
    /// </summary>
    public static StartMenu GetInstance()
    {
        return _instance;
    }
    /// <summary>
    /// Scrollbar of the notice panel; assigned in ShowPrivateLaw and ShowNotice in the same step
    /// that makes willToValue non-negative, so FixedUpdate only reads it once it is set.
    /// </summary>
    private UIScrollBar scro;
    /// <summary>
    /// Scroll target that FixedUpdate eases toward; -1 means no target and FixedUpdate does
    /// nothing.
    /// </summary>
    private float willToValue = -1;
    /// <summary>
    /// Scrollbar change per fixed step while easing toward willToValue, derived from the notice
    /// label height.
    /// </summary>
    private float sudu = 0.01f;
    /// <summary>
    /// Page of the notice that the last Up or Down reached, counted from 0.
    /// </summary>
    private int pageIndex = 0;
    private UILabel labelNotice;
    /// <summary>
    /// Scrollbar value of one page step; -1 when the text fits without paging, which turns off key
    /// paging in NoticeUitv.
    /// </summary>
    private float onePageValue = -1;
    public GameObject loadingPanel;
    /// <summary>
    /// Time of the last accepted paging input in NoticeUitv, used to throttle stick input to one
    /// step per 0.4 s.
    /// </summary>
    float timeCounting = 0;
    /// <summary>
    /// Time of the last accepted left/right input in startUITV, with the same 0.4 s throttle.
    /// </summary>
    float loginTimeCounting = 0;

    /// <summary>
    /// Stores the instance before anything else so GetInstance works during the rest of startup.
    /// </summary>
    void Awake()
    {       
        _instance = this;

        // A reload of this scene skips SDK init, asset unloading, storage lookup and database
        // loading, because the static flag and the loaded data persist.
        if (hasInitGsdk)
        {
            SelfStart();
            return;
        }        

        //初始化时释放掉所有的资源 static类型
        Resources.UnloadUnusedAssets();

        if (!hasInitGsdk)
        {
            // The flag is set before Initialize runs, so a failing init is not retried on a later
            // load.
            hasInitGsdk = true;
			#region 初始化GSDK
			GSDK.Instance.Initialize(null);
            // Cached here because SelfStart and later code read
            // GameManager.IsInternalNetworkPlatform.
            GameManager.IsInternalNetworkPlatform = GSDK.Instance.IsInternalNetworkPlatform();
            #endregion
        }




        // Asks the Android activity, through the Java Storage class, for storage paths and device
        // identifiers; any failure is caught and logged, and the paths and IDs are then not
        // assigned here.
        try
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            AndroidJavaClass stoage = new AndroidJavaClass("com.daldemex.catfight.Storage");
            //调用java代码 获取外部存储的路径
            string externalDir = stoage.CallStatic<string>("GetExternalStoragePath", jo);//SD卡路径
            string internalDir = stoage.CallStatic<string>("GetInternalStoragePath", jo);//内部路径



            // Both database paths are only logged; only the internal directory is kept, in
            // DataManager.persistendatapath.
            string externalDbPath = Path.Combine(externalDir, "SaveData.db");//组合SD卡的路径
			string internalDbPath = Path.Combine(internalDir, "SaveData.db");//组合内部路径
            Debug.Log("通过安卓获取外gamea部路径:" + externalDbPath);
			Debug.Log("通过安卓获取内部路径:" + internalDbPath);

			DataManager.persistendatapath = internalDir;//赋值内存路径
		
            GameManager.serialNum = stoage.CallStatic<string>("GetSerialNum", jo);
            GameManager.deviceID = stoage.CallStatic<string>("GetAndroidID", jo);
        }
        catch (Exception e)
        {
            NGUIDebug.Log(new object[] { "异常" + e.ToString() });
        }


        // Database loading runs as a coroutine because DataManager reports readiness through flags
        // that are polled once a second.
        StartCoroutine(loadDB());
		
			
    }

    /// <summary>
    /// Shows the loading panel, loads the local config DB, then the save data, waiting on each
    /// ready flag in that order, and finally hides the panel and calls SelfStart, so the menu is
    /// never built before the save data it reads exists.
    /// </summary>
    IEnumerator loadDB()
    {

        Debug.Log("loaddb start");
        loadingPanel.SetActive(true);

        //md5list
        if (GameManager.md5List.Count == 0)
        {
            //正式服的md5
            GameManager.md5List.Add("96F0A257B3ADB1787411006A84FF3314");
            // The list is static, so it is seeded only when empty and does not grow on later
            // loads.
            GameManager.md5List.Add("DD7F7B5D7B9A81B25168CADB45599263");
        }

        //加载配置表
		if (!DataManager.GetInstance().InitLocalDB(this))
        {
        }

        // The return value of InitLocalDB is not used; readiness comes only from initlocal, polled
        // each second, so a load that never sets the flag keeps the loading panel up.
        while (!DataManager.GetInstance().initlocal)
        {

            yield return new WaitForSeconds(1);
        }


        //加载local数据
        //加载Data数据
        if (!DataManager.GetInstance().InitSaveData(this))
        {
        }

        // Save data is requested only after the local DB is ready, and SelfStart waits for
        // initsave in the same way.
        while (!DataManager.GetInstance().initsave)
        {

            yield return new WaitForSeconds(1);
        }



        // The loading panel must be off before SelfStart, because Update, FixedUpdate and
        // ShowNotice treat an active panel as busy.
        loadingPanel.SetActive(false);
        SelfStart();
        Debug.Log("SelfStart end");
    }

    /// <summary>
    /// Builds the menu once data is ready: finds and hooks the buttons, picks the login layout,
    /// sets up sound, guide, request helpers and panels, and starts the announcement request. The
    /// request helpers must get their PHPRequest transform before GetAnnounce is called, and ctv
    /// layouts are set only after the matching buttons are shown or hidden.
    /// </summary>
    void SelfStart()
    {
        Debug.Log("SelfStart start");

        GetSeverTime.GetInstance().GetServerTimeForPHP();
        // Keeps the screen awake on the TV devices while the menu waits for input.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        #region Get登录按钮
        quickLoginBtn = starting.transform.FindChild("quickLoginBtn").gameObject;
        WXLoginBtn = starting.transform.FindChild("WXLoginBtn").gameObject;

        startBtn = starting.transform.FindChild("startBtn").gameObject;
        findbackBtn = starting.transform.FindChild("findbackBtn").gameObject;
        starting.transform.FindChild("closebtn").GetComponent<UIEventListener>().onClick += OnClick;
        startBtn.GetComponent<UIEventListener>().onClick += OnClick;
        findbackBtn.GetComponent<UIEventListener>().onClick += OnClick;
        quickLoginBtn.GetComponent<UIEventListener>().onClick += OnClick;
        WXLoginBtn.GetComponent<UIEventListener>().onClick += OnClick;
        // Two slots for the buttons that ChangeChooseBtn moves between with left and right.
        ChooseBtnList = new GameObject[2];
        #endregion

        #region ui导航键盘自动登录判断
        // LoginType result: the Windows editor always gets 1; an internal network platform or the
        // channel named here gets 0; otherwise a save with account "0" or id 0 counts as no
        // account (1), and any other save gets 0.
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            LoginType = 1;
        }
        else if (GSDK.Instance.IsInternalNetworkPlatform() || GSDK.Instance.GSDKChannelName == "cyberTV")
        {
            LoginType = 0;
        }
        else
        {
            if (DataManager.GetInstance().catsavedata.account.saveaccount == "0" || DataManager.GetInstance().catsavedata.account.saveid == 0)
            {
                LoginType = 1;
            }
            else
            {
                LoginType = 0;
            }
        }
        // The menu's own ControlUITV, given a button table further down for the chosen layout.
        ControlUITV ctv = transform.GetComponent<ControlUITV>();

        #endregion

        #region 微信登录判断

        // A saved WX account other than "0" hides quick login, marks the WX button with the sprite
        // named here and makes it the chosen one.
        if (WXLoginBtn.activeSelf && !string.IsNullOrEmpty(DataManager.GetInstance().catsavedata.account.WXLoginAccount) && DataManager.GetInstance().catsavedata.account.WXLoginAccount != "0")
        {
            WXLoginAccount = DataManager.GetInstance().catsavedata.account.WXLoginAccount;
            quickLoginBtn.SetActive(false);
            WXLoginBtn.GetComponent<UISprite>().spriteName = "weixindenglu02";
            nowChooseBtn = WXLoginBtn;
            DateTime resultTime;
            DateTime nowTime = GetSeverTime.GetInstance().GetTime();
            // Expiry check: a saved time of 31 days before the current server time gives TotalDays
            // about 31, over 30, so WXLoginTimeEnd is set; a time that does not parse leaves the
            // flag false.
            if (DateTime.TryParse(DataManager.GetInstance().catsavedata.account.WXLoginTime, out resultTime))
            {
                TimeSpan span = nowTime - resultTime;
                double totaldays = span.TotalDays;
                if (totaldays > 30)
                {
                    WXLoginTimeEnd = true;
                }
            }
        }
        // Two visible login buttons are placed at x -200 and 200; with one visible both are
        // centred at x 0, keeping their y.
        if (quickLoginBtn.activeSelf && WXLoginBtn.activeSelf)
        {
            quickLoginBtn.transform.localPosition = new Vector2(-200, quickLoginBtn.transform.localPosition.y);
            WXLoginBtn.transform.localPosition = new Vector2(200, WXLoginBtn.transform.localPosition.y);
        }
        else
        {
            quickLoginBtn.transform.localPosition = new Vector2(0, quickLoginBtn.transform.localPosition.y);
            WXLoginBtn.transform.localPosition = new Vector2(0, WXLoginBtn.transform.localPosition.y);
        }
        // Turns on the "choose" marker of the chosen button and off on the other listed buttons;
        // null slots and buttons without that child are skipped.
        for (int i = 0; i < ChooseBtnList.Length; i++)
        {
            if (nowChooseBtn != null && ChooseBtnList[i] != null)
            {
                if (ChooseBtnList[i].transform.FindChild("choose"))
                {
                    if (ChooseBtnList[i] == nowChooseBtn)
                    {
                        ChooseBtnList[i].transform.FindChild("choose").gameObject.SetActive(true);
                    }
                    else ChooseBtnList[i].transform.FindChild("choose").gameObject.SetActive(false);
                }
            }
        }
        #endregion

        #region GSdk预加载
        // Collects the channel name and package version code into a JsonData object.
        JsonData jd = new JsonData();
        jd["ChannelName"] = GSDK.Instance.GSDKChannelName;
        jd["CurVersionCode"] = GSDK.Instance.PackageVersionCodeStr; //当前安装包的版本号		
        #endregion

        #region 初始化声音
        // The AudioSource comes from the scene object named "Audio Source"; background music then
        // follows the stored SoundManager setting.
        SoundManager.GetInstance().InitAudioSource(GameObject.Find("Audio Source").transform.GetComponent<AudioSource>());

        SoundManager.GetInstance().SetPlayBackgroundMusic(SoundManager.openBackgroundMusic);
        #endregion

        #region 新手引导单例初始化
        Guide.GetInstance().Init();

        #endregion

        #region 开始按钮
        starting.transform.FindChild("Btn").GetComponent<UIEventListener>().onClick += OnClick;
        noticeObj.transform.FindChild("OkBtn").GetComponent<UIEventListener>().onClick += OnClick;




        #endregion

        // Both request helpers run on the "PHPRequest" object; the fallback coroutine below is
        // started on its MonoComponent, so StopCoroutine calls on that same component are the ones
        // that end it.
        requestFunction.GetInstance().transform = GameObject.Find("PHPRequest").transform;

        RequestForPHP.GetInstance().Init(GameObject.Find("PHPRequest").transform);

        // On the channel named here the privacy button is shown, and the privacy policy opens once
        // per install with reading required, tracked by the "ShowPrivate" PlayerPrefs key; on
        // later launches the announcement is requested instead.
        if (GSDK.Instance.GSDKChannelName == "andTV")
        {
            starting.transform.Find("privateBtn").gameObject.SetActive(true);
            starting.transform.Find("privateBtn").GetComponent<UIEventListener>().onClick += OnClick;
            int privateShown = PlayerPrefs.GetInt("ShowPrivate", 0);
            if (privateShown == 0)
            {
                ShowPrivateLaw(true);
                PlayerPrefs.SetInt("ShowPrivate", 1);
            }
            else
            {
                loadingPanel.SetActive(true);
                // Fallback in case the announcement reply does not come: after 3 s
                // waitTimeCloseload hides the loading panel; ShowNotice stops it when the reply
                // arrives first.
                requestFunction.GetInstance().transform.GetComponent<MonoComponent>().StartCoroutine(closeload = waitTimeCloseload());
                requestFunction.GetInstance().GetAnnounce(ShowNotice);
            }
        }
        else
        {
            starting.transform.Find("privateBtn").gameObject.SetActive(false);
            // Off the internal network the announcement is fetched; on it no request is made and
            // the menu takes remote focus at once.
            if (!GameManager.IsInternalNetworkPlatform)
            {
                loadingPanel.SetActive(true);
                requestFunction.GetInstance().transform.GetComponent<MonoComponent>().StartCoroutine(closeload = waitTimeCloseload());
                requestFunction.GetInstance().GetAnnounce(ShowNotice);
            }
            else
            {
                ChangeTVControl(transform.gameObject);
            }
        }

        // LoginType 0 shows one enter button; outside the channel named below, any direction on
        // the remote also enters the game.
        if (LoginType == 0)//自动登录
        {

            if (GSDK.Instance.GSDKChannelName == "andTV")
            {
                startBtn.SetActive(true);
                startBtn.transform.localPosition = new Vector3(30, -278);
                findbackBtn.SetActive(false);
                starting.transform.FindChild("Btn").gameObject.SetActive(false);
                starting.transform.FindChild("Label_renyi").gameObject.SetActive(false);
                // Button table of two entries, privacy then start, in the shape
                // ControlUITV.refreshButtonsTable expects.
                ctv.refreshButtonsTable(new TVBtn[2] { starting.transform.Find("privateBtn").GetComponent<TVBtn>(), startBtn.GetComponent<TVBtn>() }, 2, 2, 1, 1, 0);
            }
            else
            {

                startBtn.SetActive(false);
                findbackBtn.SetActive(false);
                starting.transform.FindChild("Btn").gameObject.SetActive(true);
                starting.transform.FindChild("Label_renyi").gameObject.SetActive(true);
                // Every arrow on the remote calls gotomain, so any key enters the game.
                ctv.upAction = ctv.downAction = ctv.leftAction = ctv.rightAction = delegate(object o) { gotomain(); };
                ctv.refreshButtonsTable(new TVBtn[1] { starting.transform.FindChild("Btn").GetComponent<TVBtn>() }, 1, 1, 1, 0, 0);
            }

        }
        else
        {

            if (GSDK.Instance.GSDKChannelName == "andTV")
            {
                startBtn.SetActive(true);
                findbackBtn.SetActive(true);
                starting.transform.FindChild("Btn").gameObject.SetActive(false);
                starting.transform.FindChild("Label_renyi").gameObject.SetActive(false);
                // Three entries: privacy, start and recovery.
                ctv.refreshButtonsTable(new TVBtn[3] { starting.transform.Find("privateBtn").GetComponent<TVBtn>(), startBtn.GetComponent<TVBtn>(), findbackBtn.GetComponent<TVBtn>() }, 3, 3, 1, 1, 0);
            }
            else
            {
                startBtn.SetActive(true);
                findbackBtn.SetActive(true);
                starting.transform.FindChild("Btn").gameObject.SetActive(false);
                starting.transform.FindChild("Label_renyi").gameObject.SetActive(false);
            }

        }
        starting.transform.FindChild("agenotice").gameObject.SetActive(true);
        starting.transform.FindChild("edition").gameObject.SetActive(true);


        FxManager.GetInstance().Init();
        OutSide.GetInstance().AddCatToPool();
        // The analytics agent is started and the entry event sent only when GameManager.openData
        // is set.
        if (GameManager.openData)
        {
            DCAgent.setDebugMode(false);
            DCAgent.getInstance().initWithAppIdAndChannelId("YOUR_DC_APP_ID", "MiTV");//此处为你在数数获取的APPID
            DCEvent.onEvent("进入游戏");
        }
        // Must run before the save and notice panels are set up, since it fills
        // GameManager.platformID and platformStr from the SDK.
        getPlatformID();
        SaveListPanel.GetInstance().Init(savelistPanel.transform);
        SaveDetailPanel.GetInstance().Init(savedetailPanel.transform);
        HttpLoadingPanel.GetInstance().Init(this.loadingPanel.transform);
        NoticePanel.GetInstance().transform = noticepanel.transform;
        NoticePanel.GetInstance().Init();

    }
    /// <summary>
    /// Fallback started in SelfStart: after 3 s, if the loading panel is still up it is hidden, and
    /// the menu takes remote focus unless the notice is already showing.
    /// </summary>
    IEnumerator waitTimeCloseload()
    {
        yield return new WaitForSeconds(3f);
        if (loadingPanel != null && loadingPanel.activeSelf)
        {
            loadingPanel.SetActive(false);
            if (!noticeObj.activeSelf)
            {
                ChangeTVControl(transform.gameObject);
            }
        }
    }

    /// <summary>
    /// Eases the notice scrollbar toward willToValue by sudu per fixed step and snaps when closer
    /// than one step. Example: value 0.3, target 0.375, sudu 0.0565 gives 0.3565, then the gap
    /// 0.0185 is under a step so it becomes 0.375. Nothing moves while the loading panel is
    /// visible.
    /// </summary>
    void FixedUpdate()
    {
        if (this.loadingPanel != null)
        {
            if (this.loadingPanel.activeSelf)
            {
                return;
            }
        }
        if (willToValue != -1)
        {
            if (scro.value < willToValue)
            {
                if (willToValue - scro.value >= sudu)
                    scro.value += sudu;
                else scro.value = willToValue;
            }
            else if (scro.value > willToValue)
            {
                if (scro.value - willToValue >= sudu)
                    scro.value -= sudu;
                else scro.value = willToValue;
            }
        }
    }


    /// <summary>
    /// Pages the notice with keys and sticks while it is shown and its text needs paging
    /// (onePageValue not -1). Up and Down move willToValue one page, Escape closes only once the OK
    /// button is visible, and stick input is throttled to one step per 0.4 s; key presses are not
    /// throttled but reset the timer.
    /// </summary>
    void NoticeUitv()
    {
        if (noticeObj != null)
        {
            if (noticeObj.activeSelf)
            {
                if (scro != null)
                {
                    if (onePageValue != -1)
                        {
                            string keyStr = "nothing";
                            if (Input.GetKeyDown(KeyCode.UpArrow))
                            {
                                keyStr = "Up";
                            }
                            // Down also comes from Return, the D-pad centre and the first two
                            // joystick buttons, so confirm keys scroll the text forward.
                            if (Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(GameManager.DPAD_CENTER) || Input.GetKeyDown(KeyCode.JoystickButton0) || Input.GetKeyDown(KeyCode.JoystickButton1))
                            {
                                keyStr = "Down";
                            }
                            if (Input.GetKeyDown(KeyCode.Escape))
                            {
                                // While the OK button is hidden the text is unread, so Escape only
                                // shows a reminder, and only when the notice's own ControlUITV has
                                // focus; it never closes the notice in that state.
                                if (!noticeObj.transform.Find("OkBtn").gameObject.activeSelf)
                                {
                                    if (controlTV == noticeObj.GetComponent<ControlUITV>())
                                        NoticePanel.GetInstance().Notice04(null, null, "请先继续往下完成阅读", CostType.FREE, 0, false);
                                    return;
                                }
                                else OnClick(noticeObj.transform.Find("OkBtn").gameObject);
                            }
                            // Stick axes are read only when no key was pressed and 0.4 s have
                            // passed since the last step.
                            if (keyStr == "nothing")
                            {
                                if (Time.realtimeSinceStartup - timeCounting > 0.4f)
                                {
                                    if (Input.GetAxisRaw("Axis 2") > 0.1 || Input.GetAxis("Axis 6") < -0.2f)
                                    {
                                        keyStr = "Up";
                                    }
                                    else if (Input.GetAxisRaw("Axis 2") < -0.1 || Input.GetAxis("Axis 6") > 0.2f)
                                    {
                                        keyStr = "Down";
                                    }
                                }
                            }
                            if (keyStr != "nothing")
                            {
                                timeCounting = Time.realtimeSinceStartup;
                                // Up moves one page back, bottoming at 0. Example with
                                // onePageValue 0.375 at pageIndex 2: target 0.375, pageIndex 1;
                                // again gives 0, pageIndex 0.
                                if (keyStr == "Up")
                                {
                                    keyStr = "nothing";
                                    if (pageIndex <= 1)
                                    {
                                        willToValue = 0;
                                        pageIndex = 0;
                                    }
                                    else
                                    {
                                        if (pageIndex - 1 <= 0)
                                        {
                                            willToValue = 0;
                                            pageIndex = 0;
                                        }
                                        else
                                        {
                                            willToValue = (pageIndex - 1) * onePageValue;
                                            pageIndex = pageIndex - 1;
                                        }
                                    }
                                }
                                else if (keyStr == "Down")
                                {
                                    keyStr = "nothing";
                                    if (scro.value >= 1 || willToValue >= 1)
                                    {
                                        willToValue = 1;
                                    }
                                    else if (willToValue >= 1)
                                    {
                                        willToValue = 1;
                                    }
                                    else if ((pageIndex + 1) * onePageValue >= 1 && willToValue < 1)
                                    {
                                        willToValue = 1;
                                        pageIndex += 1;
                                    }
                                    else if ((pageIndex + 1) * onePageValue < 1)
                                    {
                                        willToValue = (pageIndex + 1) * onePageValue;
                                        pageIndex += 1;
                                    }
                                    // Checked after each Down so the OK button appears once the
                                    // reader is near the end.
                                    RefreshNoticeStatus();
                                }
                            }

                        }
                }
            }
        }
    }

    /// <summary>
    /// Once the scrollbar's current value reaches 0.95, reveals the OK button, hides "nf" and
    /// highlights the notice's current button; it does nothing if OK is already shown.
    /// </summary>
    private void RefreshNoticeStatus()
    {
        if (scro.value >= 0.95f)
        {
            if (!noticeObj.transform.Find("OkBtn").gameObject.activeSelf)
            {
                noticeObj.transform.Find("OkBtn").gameObject.SetActive(true);
                noticeObj.transform.Find("nf").gameObject.SetActive(false);
                noticeObj.GetComponent<ControlUITV>().nowBtn.Choose(true);
            }
        }
    }

    /// <summary>
    /// Opens the privacy text in the notice panel and gives it remote focus. nf true is the
    /// first-launch mode: "nf" shown and OK hidden until RefreshNoticeStatus finds the end reached;
    /// nf false hides "nf" and leaves OK as it was.
    /// </summary>
    private void ShowPrivateLaw(bool nf)
    {
        string title = "隐私政策";
        string content = "[44230DFF]星河科技重视用户的隐私。您在使用我们的服务时，我们可能会收集和使用您的相关信息。我们希望通过本《隐私政策》向您说明，在使用我们的服务时，我们如何收集、使用、储存、分享这些信息，以及我们为您提供的访问、更新、控制和保护这些信息的方式。信息安全可靠。我们致力于维持您对我们的信任，恪守以下原则，保护您的个人信息：权责一致原则、目的明确原则、选择同意原则、最少够用原则、确保安全原则、主体参与原则、公开透明原则等。同时，我们承诺，我们将按业界成熟的安全标准，采取相应的安全保护措施来保护您的个人信息。\n本《隐私政策》与您所使用的星河科技服务息息相关，请在使用我们服务，仔细阅读并了解本《隐私政策》。如果您不同意本隐私政策的任何内容，您应立即停止使用我们服务。当您使用我们提出的任一服务时，即代表您已同意我们按照本隐私政策来收集、使用、储存、分享和保护您的个人信息。\n一、我们收集哪些信息\n为了向您提供我们的服务，我们将在法律允许的范围内和当且仅使用某些功能或者服务时，根据本政策规定收集您的个人信息和用户信息。如果您不提供这些信息，我们可能无法向您提供我们的产品或服务。\n1.您提供给我们的信息： 在您使用我们的服务时，我们可能会建议您注册一个帐号，以方便您充分利用我们的服务及其优势。当您注册帐号时，我们会收集您所提供的可识别您身份的信息，这些信息包括您的帐号名称、移动电话号码等注册帐号所必须的信息。\n2.设备信息: 当您在终端设备上使用我们的服务时，我们收集与您设备相关的信息。例如，国际移动电话设备识别码（“IMEI”）、广告标识符（“IDFA”与“IDFV”）、集成电路卡识别码（“ICCID”）和介质访问控制（“MAC”）地址、设备型号与设备分辨率，方便我们统计使用我们产品与服务的设备数量并进行设备机型数据分析与图形适配分析。\n3.网络信息: 当您在连网状态下使用我们的服务时，我们收集您所使用的运营商名称与网络类型，目的是为了解用户的运营商和网络分布的情况，此外，我们还收集接入WIFI名称与WIFI接入时间以了解您使用服务的用户场景。\n4.日志信息: 当您使用某些我们的服务，包括参与、生成、浏览与我们的服务相关的内容时，我们将会自动收集我们的应用程序产品内某些相关的日志信息，这些信息包括：(1)关于您的使用时间与使用频率的细节；(2)设备统计信息、关键操作路径、错误日志、崩溃记录、语言和时区等。这些日志信息能够帮助我们更好的了解和改善我们的服务，并非用于识别任何特定的个人。\n5.图片信息: 当您选择使用我们的服务中的个人头像功能时，需要获取您的相册权限，以便上传图片作为头像，以满足用户的您的个性化头像展示需求。\n6.元数据: 元数据通常是与用户内容相关联的技术数据，简而言之，它是描述数据的数据。正常情况下，这些元数据无法用于识别任何特定的个人。这些元数据是为了改进服务目的，并非用于识别任何特定的个人。 \n7.笔记展示信息: 我们的应用程序提供面向公众的笔记展示服务。请知悉，如果您在应用程序上公开发布了信息，任何登录我们的应用程序的用户都将可以阅读到您的信息，或收集、使用。您可以自己在我们的应用程序内删除或选择“仅自己可见”。有时，我们可能无法删除您的个人信息，在这种情况下我们会将这一情况及其原因告知于您。\n8.位置信息，指您开启设备定位功能并使用我们基于位置提供的相关服务时，收集的有关您位置的信息，包括：您通过具有定位功能的移动设备使用我们的服务时，通过GPS或WiFi等方式收集的您的地理位置信息；您或其他用户提供的包含您所处地理位置的实时信息，例如您提供的账户信息中包含的您所在地区信息，您或其他人上传的显示您当前或曾经所处地理位置的共享信息，您或其他人共享的照片包含的地理标记信息；您可以通过关闭定位功能，停止对您的地理位置信息的收集。\n9.广告信息：我们可能在服务中放映广告并且可能出于追踪广告目的收集并使用有关您的信息，例如您的设备标识符、MAC地址、IMEI、地理位置及IP地址。这些信息是为了用于创建内部用户编号以帮助我们更好地计数和追踪基于语言、地理位置和其他细节的广告。我们不会将这些信息出售给第三方。\n10.第三方服务收集的信息: 我们提供的服务可能包括属于我们的服务供应商的第三方追踪工具。该第三方可能会在我们提供的服务中使用cookies、APIs（应用程序编程接口）及SDKs（软件程序开发包），由此代表我们收集并分析用户信息。第三方可能会访问诸如您的设备标识符、MAC（媒体访问控制）地址、IMEI（移动设备国际身份码）、区域（使用给定语言的特定地点）、地理位置信息及IP地址等信息，旨在实现在其各自隐私政策下提供服务。我们的隐私政策不会覆盖到第三方追踪工具的使用。我们没有权限访问或控制这些第三方。\n11.用户体验计划收集的信息: 我们可能在我们的产品中发布相应的用户体验计划，旨在帮助改善产品技术与服务、提升用户体验。当您同意参与相应产品的用户体验计划之后，我们将根据相应用户体验计划收集您的信息。这些信息为了帮助我们更好的了解和改善我们的技术和服务，并非用于识别任何特定的个人。\n12.其他信息: 我们还可能收集其他各类与个人没有关联的信息。例如，操作系统类型与版本号以了解系统升级情况、系统语言以用于语言适配、应用列表以了解用户的兴趣偏好等。收集此类信息的目的在于改善我们向您提供的服务。\n二、我们如何使用信息\n收集用户信息和个人信息的目的在于向您提供我们的产品和服务，并且保证我们遵守适用法律。在“我们收集哪些信息”章节基础上，我们将您的用户信息与个人信息用于下列目的：\n1. 产品服务。提供、处理、维护、改善、开发我们提供给您的服务，包括客户支持，以及通过设备或网站提供的其他服务。\n2. 统计分析。分析和开发与我们产品及我们的服务的使用相关的统计信息，以更好地改进我们的产品和服务。\n3. 创建您的账号。在通过我们的服务创建账号时收集的个人信息用于建立用户的个人账户和资料页。\n4. 方便您使用笔记展示信息。与笔记有关的个人信息可能被用于个人资料页面展示、与其他用户互动、发布信息。\n5. 改善用户体验。某些选择性加入功能，例如用户体验计划，允许我们的用户如何使用我们产品和服务的数据，以改善用户体验。\n6.提供推送服务。账号和设备信息可能用于提供我们的推送服务，以评估广告表现和软件更新或新产品发布的通知。您可以随时通过更改“设置”项下的偏好选项来关闭这一功能。\n7.验证用户身份。帐号登录时短信验证，确保未经授权的人员无法登录。\n8.收集用户反馈。您的反馈意见对帮助我们改进服务而言极为珍贵。为了跟踪您的反馈，我们可能会使用您所提供的个人信息与您联系，并保留记录。\n9. 其他《用户协议》中约定的使用情形及储存并维护与您相关的信息，用于我们运营业务或履行法律义务。\n三、信息分享与披露\n我们不会将任何个人信息出售给第三方。除非下列情形发生时，我们无权向第三方共享和/或披露您的全部或部分个人信息：\n1. 为保护他人的人身或财产安全。\n2. 为防止或解决网络欺诈。\n3. 维护星河科技的合法权利及权益。\n4. 实现“我们收集哪些信息”部分所述目的，前提条件为该等披露接收方应同等接受本政策约束并可以提供信息充分保护。\n5.根据法律、法规的规定，或遵从政府部门、司法机关的要求；通常前述要求都是为了保护网络安全和保护我们、我们的用户和第三方的权利、财产和安全。\n6.其他《用户协议》中约定的分享与披露情形。\n四、信息安全保障\n我们使用合理措施，以防信息的丢失、不当使用、未经授权阅览或披露。例如，在某些服务中，我们将利用加密技术（例如SSL）来保护您的个人信息。但请您理解（在互联网行业）即便竭尽所能加强安全措施，也不可能始终保证信息百分之百的安全。您需要了解，您接入我们的服务所用的系统和通讯网络，有可能因我们可控范围外的因素而出现问题。\n五、隐私政策的更新\n1.公司有权随时修改本协议的任何条款，一旦本协议的内容发生变动，公司将会在其所属的产品上公布修改之后的协议内容，公司也可选择通过其他适当方式（比如系统通知）向用户通知修改内容。\n2.如果不同意公司对本协议相关条款所做的修改，用户有权停止使用公司服务。如果用户继续使用公司服务，则视为用户接受公司对本协议相关条款所做的修改。\n六、其它\n1.法律适用\n            1.1 本协议的订立、执行和解释及争议的解决均应适用中华人民共和国大陆地区法律并受中国大陆地区法院管辖。\n            1.2 如双方就本协议内容或其执行发生任何争议，双方应尽量友好协商解决；协商不成时，任何一方均可向人民法院提起诉讼。\n2. 其他规定\n2.1 本协议构成双方对本协议之约定事项及其他有关事宜的完整协议，除本协议规定的之外，未赋予本协议各方其他权利。\n2.2 如本协议中的任何条款无论因何种原因完全或部分无效或不具有执行力，本协议的其余条款仍应有效并且有约束力。\n2.3 本协议中的标题仅为方便而设，在解释本协议时应被忽略，不能作为本协议条款解释的依据。";
        if (noticeObj.transform.FindChild("Scroll View/title01") != null)
        {
            UILabel titleLabel = noticeObj.transform.FindChild("Scroll View/title01").GetComponent<UILabel>();
            UILabel contentLabel = noticeObj.transform.FindChild("Scroll View/content01").GetComponent<UILabel>();
            titleLabel.text = title;
            contentLabel.text = content;
            labelNotice = contentLabel;
        }
        // Paging math: text up to 390 high needs no paging. Example height 1240: 425 / 850 = 0.5,
        // halved to 0.25, times 1.5 gives 0.375 per page; sudu = 7 / 1240 × 10 ≈ 0.0565 per fixed
        // step.
        if (labelNotice != null)
        {
            if (labelNotice.height <= 390)
            {
                onePageValue = -1;
            }
            else
            {

                onePageValue = 425f / (labelNotice.height - 390);
                onePageValue = onePageValue / 2f;
                onePageValue *= 1.5f;
            }
            sudu = 7f / labelNotice.height;
            sudu = sudu * 10;
        }
        // Resetting willToValue, pageIndex and the scrollbar to 0 starts each showing at the top.
        scro = noticeObj.transform.FindChild("scrollbar/Sprite_s").GetComponent<UIScrollBar>();
        willToValue = 0;
        pageIndex = 0;
        noticeObj.SetActive(true);
        scro.value = 0;

        // Focus moves to the notice before the OK and "nf" states are set.
        ChangeTVControl(noticeObj);
        if (nf)
        {
            noticeObj.transform.Find("nf").gameObject.SetActive(true);
            noticeObj.transform.Find("OkBtn").gameObject.SetActive(false);
        }
        else noticeObj.transform.Find("nf").gameObject.SetActive(false);
    }

    /// <summary>
    /// reply is expected to be the JSON reply string. An empty string, "Error" or a reply that cannot
    /// be shown returns control to the menu and leaves the notice closed.
    /// </summary>
    public void ShowNotice(object reply)
    {
        // Closing the loading panel and stopping the 3 s fallback first means a reply arriving in
        // time replaces the fallback's own focus change.
        try
        {
            if (loadingPanel != null)
            {
                if (loadingPanel.activeSelf)
                {
                    loadingPanel.SetActive(false);
                    requestFunction.GetInstance().transform.GetComponent<MonoComponent>().StopCoroutine(closeload); 
                }
            }
            if (noticeObj == null)
            {
                return;
            }
            // The notice is not opened when the scene-loading view is already active, so it cannot
            // cover the loading bar.
            if (loading != null && !loading.activeSelf)
            {
                    string jsonstr = (string)reply;
                    if (jsonstr != string.Empty && jsonstr != "Error")
                    {
                        // Expects a "data" array whose items have "title" and "content"; a reply
                        // that does not fit, or bad JSON, throws and is handled by the catch
                        // below.
                        JsonData jsonbackdata = JsonMapper.ToObject(jsonstr);
                        if (jsonbackdata["data"].Count > 0)
                        {
                            for (int i = 0; i < jsonbackdata["data"].Count; i++)
                            {
                                string title = jsonbackdata["data"][i]["title"].ToString();
                                string content = jsonbackdata["data"][i]["content"].ToString();
                                // Each entry's title goes to the label title0N, with N counted
                                // from 1; its content always goes to content01.
                                if (noticeObj.transform.FindChild("Scroll View/title0" + (i + 1)) != null)
                                {
                                    UILabel titleLabel = noticeObj.transform.FindChild("Scroll View/title0" + (i + 1)).GetComponent<UILabel>();
                                    UILabel contentLabel = noticeObj.transform.FindChild("Scroll View/content01").GetComponent<UILabel>();
                                    titleLabel.text = title;
                                    contentLabel.text = content;
                                    labelNotice = contentLabel;
                                }
                                // Same paging math as ShowPrivateLaw without the 1.5 and 10
                                // factors. Example height 1240: 425 / 850 / 2 = 0.25 per page,
                                // sudu ≈ 0.00565.
                                if (labelNotice != null)
                                {
                                    if (labelNotice.height <= 390)
                                    {
                                        onePageValue = -1;
                                    }
                                    else
                                    {
                                        onePageValue = 425f / (labelNotice.height - 390);
                                        onePageValue = onePageValue / 2f;
                                    }
                                    sudu = 7f / labelNotice.height;
                                }
                            }
                            scro = noticeObj.transform.FindChild("scrollbar/Sprite_s").GetComponent<UIScrollBar>();
                            willToValue = 0;
                            pageIndex = 0;
                            noticeObj.SetActive(true);
                            scro.value = 0;
                            noticeObj.transform.Find("nf").gameObject.SetActive(false);
                            ChangeTVControl(noticeObj);
                        }
                        else
                        {
                            ChangeTVControl(transform.gameObject);
                        }
                    }
                    else
                    {
                        ChangeTVControl(transform.gameObject);
                    }
            }
            else
            {
                WriteDebugLog.debuglog("正在加载 不打开公告");
            }
        }
        catch (Exception e)
        {
            WriteDebugLog.debuglog(e.Message);
            if (loadingPanel != null)
            {
                if (loadingPanel.activeSelf)
                {
                    loadingPanel.SetActive(false);
                    requestFunction.GetInstance().transform.GetComponent<MonoComponent>().StopCoroutine(closeload);
                }
            }
            ChangeTVControl(transform.gameObject);
        }
    }

    /// <summary>
    /// Maps the SDK platform ID string to the server platform ID and short name in GameManager. An
    /// unlisted ID leaves both unchanged, "9" sets only the ID, and "25" sets an empty ID.
    /// </summary>
    private void getPlatformID()
    {
		switch (GSDK.Instance.GSDKPlatformIDStr)
        {
            case "1":
                GameManager.platformID = "96"; GameManager.platformStr = "ali"; break;
            case "2":
                GameManager.platformID = "97"; GameManager.platformStr = "mi"; break;
            case "3":
                GameManager.platformID = "98"; GameManager.platformStr = "le"; break;
            case "4":
                GameManager.platformID = "102"; GameManager.platformStr = "domy"; break;
            case "5":
                GameManager.platformID = "100"; GameManager.platformStr = "atet"; break;
            case "6":
                GameManager.platformID = "93"; GameManager.platformStr = "egame"; break;
            case "7":
                GameManager.platformID = "103"; GameManager.platformStr = "hisense"; break;
            case "8":
                GameManager.platformID = "101"; GameManager.platformStr = "coocaa"; break;
            case "9":
                GameManager.platformID = "99"; break;
            case "10":
                GameManager.platformID = "105"; GameManager.platformStr = "Cyber"; break;
            case "11":
                GameManager.platformID = "104"; GameManager.platformStr = "tencent"; break;
            case "12":
                GameManager.platformID = "119"; GameManager.platformStr = "topwaytv"; break;
            case "13":
                GameManager.platformID = "107"; GameManager.platformStr = "db"; break;
            case "14":
                GameManager.platformID = "117"; GameManager.platformStr = "the9"; break;
            case "15":
                GameManager.platformID = "106"; GameManager.platformStr = "sf"; break;
            case "17":
                GameManager.platformID = "116"; GameManager.platformStr = "liantongtv"; break;
            case "18":
                GameManager.platformID = "113"; GameManager.platformStr = "tjlttv"; break;
            case "19":
                GameManager.platformID = "118"; GameManager.platformStr = "andtv"; break;
            case "21":
                GameManager.platformID = "109"; GameManager.platformStr = "putao"; break;
            case "22":
                GameManager.platformID = "108"; GameManager.platformStr = "netctr"; break;

            case "23":
                GameManager.platformID = "142"; GameManager.platformStr = "daldemexTV"; break;
            case "24":
                GameManager.platformID = "120"; GameManager.platformStr = "konkatv"; break;
            case "25":
                GameManager.platformID = ""; GameManager.platformStr = "shunwang"; break;

            case "26":
                GameManager.platformID = "167"; GameManager.platformStr = "qianxunTV"; break;
            case "27":
                GameManager.platformID = "164"; GameManager.platformStr = "qhtongfangTV"; break;
            case "28":
                GameManager.platformID = "144"; GameManager.platformStr = "bestTV"; break;
            case "40":
                GameManager.platformID = "149"; GameManager.platformStr = "tcltv"; break;
            case "67":
                GameManager.platformID = "147"; GameManager.platformStr = "dawantv"; break;
            case "68":
                GameManager.platformID = "148"; GameManager.platformStr = "hwtv"; break;
        }
    }

    /// <summary>
    /// Moves the chosen login button left or right: finds the current one in ChooseBtnList, then
    /// takes the nearest active slot in that direction and moves the "choose" marker to it. It
    /// returns unchanged when nothing is chosen, the current button is not in the list, or no
    /// active slot lies that way.
    /// </summary>
    private void ChangeChooseBtn(string key)
    {
        if (nowChooseBtn == null)
        {
            return;
        }
        if (key == "left")
        {
            int nowIndex = -1;
            for (int i = 0; i < ChooseBtnList.Length; i++)
            {
                if (ChooseBtnList[i] != null)
                {
                    if (ChooseBtnList[i] == nowChooseBtn)
                    {
                        nowIndex = i;
                        break;
                    }
                }
            }
            if (nowIndex != -1)
            {
                for (int i = nowIndex - 1; i >= 0; i--)
                {
                    if (ChooseBtnList[i] != null)
                    {
                        if (ChooseBtnList[i].activeSelf)
                        {
                            if (ChooseBtnList[i] != nowChooseBtn)
                            {
                                if (nowChooseBtn.transform.FindChild("choose"))
                                {
                                    nowChooseBtn.transform.FindChild("choose").gameObject.SetActive(false);
                                }
                                nowChooseBtn = ChooseBtnList[i];
                                if (nowChooseBtn.transform.FindChild("choose"))
                                {
                                    nowChooseBtn.transform.FindChild("choose").gameObject.SetActive(true);
                                }
                                return;
                            }
                        }
                    }
                }
            }
        }
        else if (key == "right")
        {
            int nowIndex = -1;
            for (int i = 0; i < ChooseBtnList.Length; i++)
            {
                if (ChooseBtnList[i] != null)
                {
                    if (ChooseBtnList[i] == nowChooseBtn)
                    {
                        nowIndex = i;
                        break;
                    }
                }
            }
            if (nowIndex != -1)
            {
                for (int i = nowIndex + 1; i < ChooseBtnList.Length; i++)
                {
                    if (ChooseBtnList[i] != null)
                    {
                        if (ChooseBtnList[i].activeSelf)
                        {
                            if (ChooseBtnList[i] != nowChooseBtn)
                            {
                                if (nowChooseBtn.transform.FindChild("choose"))
                                {
                                    nowChooseBtn.transform.FindChild("choose").gameObject.SetActive(false);
                                }
                                nowChooseBtn = ChooseBtnList[i];
                                if (nowChooseBtn.transform.FindChild("choose"))
                                {
                                    nowChooseBtn.transform.FindChild("choose").gameObject.SetActive(true);
                                }
                                return;
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Reads left and right from arrow keys or stick axes and passes them to ChangeChooseBtn. Arrow
    /// keys act at once; stick axes act only 0.4 s after the last accepted input and not on the
    /// platform named below. Up and down only count as input for that timer.
    /// </summary>
    private void startUITV()
    {
        bool pressed = false;
        if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            pressed = true;
        }
        else if (Input.GetKeyDown(KeyCode.DownArrow))
        {
            pressed = true;
        }
        else if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            pressed = true;
            ChangeChooseBtn("left");
        }
        else if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            pressed = true;
            ChangeChooseBtn("right");
        }

        if ((Time.realtimeSinceStartup - loginTimeCounting) >= 0.4f)
        {
            if (!pressed)
            {
                if (GSDK.Instance.GSDKPlatformName != "cyberTV")
                {

                    if (Input.GetAxisRaw("Axis 2") > 0.1 || Input.GetAxis("Axis 6") < -0.2f)
                    {
                        pressed = true;       //up
                    }
                    if (Input.GetAxisRaw("Axis 2") < -0.1 || Input.GetAxis("Axis 6") > 0.2f)
                    {
                        pressed = true;	  //down
                    }
                    if (Input.GetAxis("Axis 5") < -0.5f || Input.GetAxisRaw("Axis 1") < -0.5)
                    {
                        pressed = true;	  //left
                        ChangeChooseBtn("left");
                    }
                    if (Input.GetAxis("Axis 5") > 0.5f || Input.GetAxisRaw("Axis 1") > 0.5)
                    {
                        pressed = true;		//right
                        ChangeChooseBtn("right");
                    }
                }
            }
        }
        if (pressed)
        {
            loginTimeCounting = Time.realtimeSinceStartup;
        }



    }
    /// <summary>
    /// The Home key on the channel named here calls the activity's GoHome through Java. Notice
    /// paging runs only when no loading panel is up and the notice is visible.
    /// </summary>
    void Update()
    {
        if (GSDK.Instance.GSDKChannelName == "coocaaTV")
        {
            if (Input.GetKeyDown(KeyCode.Home))
            {
                AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                jo.Call("GoHome");
            }
        }
        if (loadingPanel != null)
        {
            if (loadingPanel.activeSelf)
            {
                return;
            }
        }
        if (noticeObj.activeSelf)
        {
            NoticeUitv();
        }

    }
    /// <summary>
    /// Starts account recovery by asking SaveSettingPanel for its list.
    /// </summary>
    public void FindBack()
    {
        SaveSettingPanel.GetInstance().GetListBtn();
    }
    /// <summary>
    /// Enters the game: starts LoadScene once, as the loading view being active blocks repeat
    /// calls. Before loading it stops the announcement fallback, hides the start screen and clears
    /// NoticePanel.
    /// </summary>
    public void gotomain()
    {
        if (isbroken)
        {
            Application.Quit();
            return;
        }
        Debug.Log("start loading main scene0");
        if (!loading.activeSelf)
        {
            requestFunction.GetInstance().transform.GetComponent<MonoComponent>().StopCoroutine(closeload);
            starting.SetActive(false);
            loading.SetActive(true);
            StartCoroutine(LoadScene());
            NoticePanel.GetInstance().Clear();
        }
    }
    /// <summary>
    /// 点击也会进入游戏
    /// </summary>
    /// <param name="obj"></param>
    private void OnClick(GameObject obj)
    {
        if (obj.name == "OkBtn")
        {
            noticeObj.SetActive(false);
            Debug.Log("notice off");
            ChangeTVControl(transform.gameObject);
        }
        else if (obj.name == "Btn")
        {
            gotomain();
        }
        else if (obj.name == "quickLoginBtn")
        {
            noticeObj.SetActive(false);
            gotomain();
        }
        else if (obj.name == "WXLoginBtn")
        {
            noticeObj.SetActive(false);
            wxlogin();
        }
        else if (obj.name == "startBtn")
        {
            gotomain();
        }
        else if (obj.name == "findbackBtn")
        {
            FindBack();
        }
        else if (obj.name == "closebtn")
        {
            if (GSDK.Instance.GSDKChannelName == "andTV")
            {
                GSDK.Instance.platformExitGame((b) =>
                {
                    if (b)
                    {
                        Application.Quit();
                    }
                });
                return;
            }
            if (GSDK.Instance.GSDKChannelName == "coocaaTV")
            {
                AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                jo.Call("GoHome");
                return;
            }
            GSDK.Instance.OnAppExiting();
            Application.Quit();
        }
        else if (obj.name == "privateBtn")
        {
            ShowPrivateLaw(false);
        }
    }

    /// <summary>
    /// A stored WX account that is not expired enters the game directly. Otherwise, only on
    /// Android, the SDK login GUI opens; on success the account ID and server time are saved
    /// through DataManager, the time being the string that SelfStart later parses for the 30-day
    /// check, and the game starts. A failed login only logs.
    /// </summary>
    private void wxlogin()
    {
        if (!string.IsNullOrEmpty(WXLoginAccount) && !WXLoginTimeEnd)
        {
            gotomain();
            return;
        }

        if (Application.platform == RuntimePlatform.Android)
        {
            Debug.Log("开始调用微信登录");
            GSDKUnityLib.GSDK.Instance.StartWXLoginWithGUI(
                (WXLoginResultInfo info) =>
                {
                    Debug.Log("微信登录 !!!!!!!!!!!!!!!!!!!!!!!" + info.Status);
                    if (info.Status == GSDKUnityLib.Account.WXLogin.EWXLoginResultStatus.Success)
                    {
                        Debug.Log("AccountInfo.AccountID：" + info.wxAccountInfo.AccountID);
                        Debug.Log("AccountInfo.AccountName：" + info.wxAccountInfo.AccountName);
                        Debug.Log("AccountInfo.Game：" + info.wxAccountInfo.Game);
                        Debug.Log("AccountInfo.LoggedIn：" + info.wxAccountInfo.LoggedIn);
                        Debug.Log("AccountInfo.LoginTime：" + info.wxAccountInfo.LoginTime);
                        WXLoginAccount = info.wxAccountInfo.AccountID;
                        DataManager.GetInstance().SetWXLoginAccount(WXLoginAccount);
                        DataManager.GetInstance().SetWXLoginTime(GetSeverTime.GetInstance().GetTime().ToString());
                        gotomain();
                    }
                    else
                    {
                        Debug.Log("微信登录失败");
                    }
                }
            );
        }
    }

    /// <summary>
    /// Loads "main" in the background with activation held back. The slider follows the real
    /// progress in steps of 0.01 per fixed update until progress reaches 0.9; Unity holds it there
    /// while allowSceneActivation is false. It then rises by 0.007 per step to 1.0 (about 15 steps
    /// from 0.9), waits one second and activates the scene.
    /// </summary>
    IEnumerator LoadScene()
    {

        Debug.Log("start loading main scene1");

        yield return new WaitForSeconds(0.1f);
        // Clears catdata.shieldName only when the guide's current normal step is above 0.
        if ((int)Guide.GetInstance().getCurrentNormalGuide() > 0)
        {
            DataManager.GetInstance().catdata.shieldName.Clear();
        }







        yield return new WaitForFixedUpdate();

        Debug.Log("start loading main scene2");

        // Sound is set up again before the main scene loads.
        SoundManager.GetInstance().Init();

        Debug.Log("start loading main scene3");
        //开始加载场景
        Asyn = SceneManager.LoadSceneAsync("main");
        Asyn.allowSceneActivation = false;
        Debug.Log("start loading main scene4");

        while (Asyn.progress < 0.9f)
        {
            while (displayProgress < Asyn.progress)
            {
                displayProgress += 0.01f;
                if (displayProgress > Asyn.progress)
                {
                    displayProgress = Asyn.progress;
                }
                progressSlider.value = displayProgress;
                yield return new WaitForFixedUpdate();
            }
            yield return new WaitForFixedUpdate();
        }

        while (displayProgress < 1.0f)
        {
            progressSlider.value = displayProgress;
            displayProgress += 0.007f;
            yield return new WaitForFixedUpdate();
        }
        progressSlider.value = 1.0f;
        yield return new WaitForSeconds(1.0f);
        Asyn.allowSceneActivation = true;

    }

    /// <summary>
    /// Warms the cat pool: for each cat in catdata it spawns "Cat0" plus the index from 1, despawns
    /// it at once and waits 0.5 s before the next.
    /// </summary>
    IEnumerator slowlyInitCat()
    {
        for (int i = 1; i <= DataManager.GetInstance().catdata.catsinfo.Count; i++)
        {
            Transform catobj = OutSide.GetInstance().pool.Spawn("Cat0" + i);
            OutSide.GetInstance().pool.Despawn(catobj);
            yield return new WaitForSeconds(.5f);
        }
    }
    /// <summary>
    /// Posts the form to the URL with WWW and logs either the error or the reply text.
    /// </summary>
    IEnumerator SendPost(string _url, WWWForm _wForm)
    {
        WWW postData = new WWW(_url, _wForm);
        yield return postData;
        if (postData.error != null)
        {
            Debug.Log(postData.error);
        }
        else
        {
            Debug.Log(postData.text);
        }

    }


    /// <summary>
    /// Gives remote focus to next only when it has a ControlUITV: the current controller is
    /// disabled and its button unselected, remembered as lastcontrolTV, and the new one is enabled
    /// with its chosen button shown. Objects without one leave focus unchanged.
    /// </summary>
    public void ChangeTVControl(GameObject next)
    {
        if (next.GetComponent<ControlUITV>())
        {
            lastcontrolTV = controlTV;
            if (controlTV)
            {
                controlTV.enabled = false;
                if (controlTV.nowBtn)
                    controlTV.nowBtn.Choose(false);
            }
            controlTV = next.GetComponent<ControlUITV>();
            controlTV.enabled = true;
            controlTV.showChooseBtn(true);
        }

    }

}
