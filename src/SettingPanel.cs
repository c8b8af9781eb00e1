/*
 * Runs the settings panel: sound and music toggles, a gift-code input with a submit button, the
 * account ID label, and a cat head-icon picker built on demand. GetInstance hands out one shared
 * instance, and Init must run once to create or bind the UI before any other method touches
 * transform. Every button click goes to the single OnClick handler, which branches on the clicked
 * object's name. TV remote focus is managed through ControlUITV, whose updata callback
 * (oninputbtn) and the per-frame update together move keyboard focus into and out of the input
 * field.
 */
using UnityEngine;
using System.Collections.Generic;

public class SettingPanel:PanelBase
{

	private UIButton closebtn;

	private UISprite soundbtn, musicbtn, exchangeBtn;

	private bool isopenInput;//用来记录关闭输入框时的状态
	private bool waitEnterKeyUp = false;//激物通信让输入框强制打开
	private MonoComponent mono;
	private Transform ChooseCatPhotoPanel;
	/// <summary>
	/// Picker cells in grid child order; index i is matched to catssave[i] in both showList and
	/// OnClick.
	/// </summary>
	private List<UISprite> headiconlist = new List<UISprite>();
	public SettingPanel ()
	{
	}
	static SettingPanel _instance = new SettingPanel ();
	/// <summary>
	/// Returns the shared instance, creating a new one only if the static field has become null.
	/// </summary>
	public static SettingPanel GetInstance()
	{

		if (_instance == null) {
			_instance = new SettingPanel();
			
		}
		return _instance;
	}
	/// <summary>
	/// Makes Init a one-time setup; Show checks it so the panel is built lazily on first display.
	/// </summary>
	bool isinit=false;
	GameObject inputbtn;
	public void Init()
	{
		// A second call returns at once, so handlers are never subscribed twice.
		if (!isinit) {
			isinit=true;}else{return;}
		// With no bound transform, any leftover clone under Common is destroyed before a fresh
		// prefab is instantiated, so only one copy exists.
		if(transform==null)
		{
			Transform parent = UIControl.GetInstance().transform.FindChild("Common");
			if( parent.FindChild("SettingPanel(Clone)"))
			{
				GameObject.Destroy(parent.FindChild("SettingPanel(Clone)").gameObject);
			}
			GameObject go=Object.Instantiate(Resources.Load("Prefabs/UI/SettingPanel/SettingPanel") as GameObject, parent) as GameObject;
			go.transform.localPosition= new Vector3(0f,-23,0f);
			go.transform.localScale= new Vector3(1f,1f,1f);	
			transform = go.transform ;
		}
		// MonoComponent's OnUpdate is given update, which watches for the Enter key release that
		// opens the input field.
		mono = this.transform.gameObject.AddComponent<MonoComponent>();
		mono.OnUpdate = update;
		closebtn=transform.FindChild("CloseBtn").GetComponent<UIButton>();
		closebtn.GetComponent<UIEventListener>().onClick+=OnClick;
		soundbtn = transform.FindChild("move/SoundBtn").GetComponent<UISprite>();
		musicbtn = transform.FindChild("move/MusicBtn").GetComponent<UISprite>();
		transform.FindChild("move/ChangeBtn").GetComponent<UIEventListener>().onClick += OnClick;
		exchangeBtn = transform.FindChild("move/Btn").GetComponent<UISprite>();
		exchangeBtn.GetComponent<UIEventListener>().onClick += OnClick;
		musicbtn.GetComponent<UIEventListener>().onClick += OnClick;
		soundbtn.GetComponent<UIEventListener>().onClick += OnClick;
		//输入框
		inputbtn = transform.FindChild("move/Jihuoma").gameObject;
		inputbtn.GetComponent<TVBtn>().tvonclick = tvonclick;
		EventDelegate.Add(inputbtn.GetComponent<UIInput>().onChange,inputonchange);
		
		
		
		// oninputbtn becomes the ControlUITV callback, so selection changes of the input field are
		// noticed while the panel is active.
		GetInstance().transform.GetComponent<ControlUITV>().updata=oninputbtn;
		GetInstance().transform.GetComponent<ControlUITV>().refreshButtonsTable(3,"move/SoundBtn","move/MusicBtn","move/ChangeBtn","move/Jihuoma","move/Btn","CloseBtn");
		RefShow();

		// On the internal network platform without local gift codes, the code label, input, submit
		// button and user ID are all hidden.
		if (GameManager.IsInternalNetworkPlatform&&!GameManager.isLocalGift()) {
			transform.FindChild("move/Background/Label (1)").gameObject.SetActive(false);
			transform.FindChild("move/Jihuoma").gameObject.SetActive(false);
			transform.FindChild("move/Btn").gameObject.SetActive(false);
			transform.FindChild("move/userID").gameObject.SetActive(false);
		}
	}
	//显示隐藏
	public override void Show (bool b)
	{
		if (b) {
			// Init runs before base.Show so that transform exists when the panel is shown.
			if(!isinit) Init();
		}
		
		base.Show (b);
		if (b) {
			// Clears any pending Enter release left from a previous showing.
			waitEnterKeyUp=false;
			refreshUserId();
		}
	}
	void InitChooseCatPanel()
	{
		// Reuses an existing picker; OnClick destroys it and sets it to null on CloseBtn2, so the
		// next open rebuilds it.
		if (ChooseCatPhotoPanel != null)
			return;
		if (transform.FindChild ("ChooseCat(Clone)"))
						Object.Destroy (transform.FindChild ("ChooseCat(Clone)").gameObject);
		GameObject go=Object.Instantiate(Resources.Load("Prefabs/UI/SettingPanel/ChooseCat") as GameObject, transform) as GameObject;
		go.transform.localPosition= new Vector3(0,0,-1227);
		go.transform.localScale= new Vector3(1,1,1);	
		ChooseCatPhotoPanel = go.transform ;
		Transform grid = ChooseCatPhotoPanel.FindChild ("Scroll View").FindChild ("UIGrid");
		int i = 0;
		float zore = -30;
		headiconlist.Clear ();
		foreach (Transform tra in grid) {
			// Lays cells out six per row, 100 units apart from y = -30; the seventh cell (i = 6)
			// sits in row 1 at y = -130.
			tra.localPosition=new Vector3(tra.localPosition.x,zore-100*(i/6),tra.localPosition.z);
			i++;
			headiconlist.Add(tra.GetComponent<UISprite>());
			tra.GetComponent<TVBtn>().isScrollViewBTN=true;
			tra.GetComponent<TVBtn>().canEndToEnd=false;
			tra.GetComponent<UIEventListener>().onClick += OnClick;
		}
		ChooseCatPhotoPanel.FindChild ("CloseBtn2").GetComponent<UIEventListener> ().onClick += OnClick;
		List<TVBtn> btns = new List<TVBtn>();
		foreach (UISprite head in headiconlist)
			btns.Add(head.GetComponent<TVBtn>());
		// Registers the cells as a 6-column table with a rounded-up row count; 14 cells give (14 +
		// 5) / 6 = 3 rows.
		ChooseCatPhotoPanel.GetComponent<ControlUITV>().refreshButtonsTable(btns.ToArray(), btns.Count, 6, (btns.Count + 5) / 6, 0, 0);
	}

	///输入框事件
	private void inputonchange()
	{
		// Removes newlines, carriage returns and spaces from the code as it is typed and writes
		// the cleaned text back.
		string change=inputbtn.GetComponent<UIInput>().value;
		change=change.Replace("\n",string.Empty);
		change=change.Replace("\r",string.Empty);
		change=change.Replace(" ",string.Empty);
		inputbtn.GetComponent<UIInput>().value=change;
	}
	public void oninputbtn()
	{
		if (GetInstance ().transform == null || !GetInstance().transform.gameObject.activeInHierarchy) {
			return;		
		}
		// Acts only when the selection state changes; on becoming selected, key input is routed to
		// onGetkey.
		if(isopenInput!=inputbtn.GetComponent<UIInput>().isSelected)
		{
			isopenInput=inputbtn.GetComponent<UIInput>().isSelected;
			if(isopenInput) GetInstance().transform.GetComponent<ControlUITV>().SetOutKeyUI(true,new System.Action<ControlUITV.enterKey>(onGetkey));
		}		
	}

	public void onGetkey(ControlUITV.enterKey key)
	{
		// Back or Enter ends editing: if the focused button is the submit button it is clicked,
		// then the field is deselected, key routing is released and focus moves to the submit
		// button.
		if(key==ControlUITV.enterKey.Back||key==ControlUITV.enterKey.Enter)
		{
			if(transform.GetComponent<ControlUITV>().nowBtn.gameObject.name=="Btn")
			{transform.GetComponent<ControlUITV>().nowBtn.gameObject.SendMessage("OnClick");}
			inputbtn.GetComponent<UIInput>().isSelected=false;
			GetInstance().transform.GetComponent<ControlUITV>().SetOutKeyUI(false,null);
			transform.GetComponent<ControlUITV>().ChangeChooseBtn(exchangeBtn.transform.GetComponent<TVBtn>());
		}
	}

	void update(float t)
	{
		// tvonclick sets waitEnterKeyUp, so the field is cleared and selected on the key release
		// that follows the press rather than on the press itself.
		if(waitEnterKeyUp)
		{
			if(Input.GetKeyUp(KeyCode.Return)||Input.GetKeyUp(GameManager.DPAD_CENTER)||Input.GetKeyUp(KeyCode.JoystickButton8))
			{
				waitEnterKeyUp=false;
				inputbtn.GetComponent<UIInput>().value=null;
				inputbtn.GetComponent<UIInput>().isSelected=true;

			}
		}
	}

	public void tvonclick(object obj)
	{
		if(!inputbtn.GetComponent<UIInput>().isSelected)
			waitEnterKeyUp=true;
	}
	/// <summary>
	/// 刷新文字
	/// </summary>
	public void RetSoundMusic()
	{
		// A stored value of 1 means on; any other value shows the off sprite and label.
		if (DataManager.GetInstance().GetSoundOn() == 1)
		{
			soundbtn.spriteName = "chongzhi";
			soundbtn.transform.FindChild("Label").GetComponent<UILabel>().text = "已开启";
		}
		else
		{
			soundbtn.spriteName = "anniou";
			soundbtn.transform.FindChild("Label").GetComponent<UILabel>().text = "已关闭";
		}
		if (DataManager.GetInstance().GetMusicOn() == 1)
		{
			musicbtn.spriteName = "chongzhi";
			musicbtn.transform.FindChild("Label").GetComponent<UILabel>().text = "已开启";
		}
		else
		{
			musicbtn.spriteName = "anniou";
			musicbtn.transform.FindChild("Label").GetComponent<UILabel>().text = "已关闭";
		}
		// Pushes the stored flags into SoundManager and applies the background music state at
		// once.
		SoundManager.openBackgroundMusic = DataManager.GetInstance().GetSoundOn() == 1 ? true : false;
		SoundManager.openGameSound = DataManager.GetInstance().GetMusicOn() == 1 ? true : false;
		SoundManager.GetInstance().SetPlayBackgroundMusic(SoundManager.openBackgroundMusic);
	}
	public void RefShow()
	{
		//刷新文字显示，可删除
		RetSoundMusic();
		//刷新头像和id
		transform.FindChild ("move/headicon").GetComponent<UISprite> ().spriteName = DataManager.GetInstance ().catsavedata.account.headicon;
		refreshUserId ();

	}

	public void refreshUserId(){
		// A user ID of 0 leaves the label empty instead of showing an ID.
		if(DataManager.GetInstance().catsavedata.account.userid==0){
			transform.FindChild("move/userID").GetComponent<UILabel>().text=string.Empty;
		}else{
			transform.FindChild("move/userID").GetComponent<UILabel>().text="帐号ID:"+DataManager.GetInstance().catsavedata.account.userid;
		}

	}

	/// <summary>
	/// 打开更换猫头像的界面
	/// </summary>
	void showList()
	{
		if(ChooseCatPhotoPanel==null)
			InitChooseCatPanel();
		ChooseCatPhotoPanel.gameObject.SetActive (true);
		// Each cell shows catssave[i]: adopted cats (lv > 0) in white with a check mark when their
		// image is the current head icon, seen but unadopted cats in grey, and others with a
		// placeholder sprite.
		for (int i = 0; i < headiconlist.Count; i++) {
			List<CatSave> catList = DataManager.GetInstance().catsavedata.catssave;
			CatInfo cat = DataManager.GetInstance().GetCat(catList[i].id);
			if(catList[i].lv>0){
				//已捡到的
				headiconlist[i].spriteName=cat.image;
				headiconlist[i].color=Color.white;
				//打钩的处理
				if(DataManager.GetInstance().catsavedata.account.headicon==cat.image){
					headiconlist[i].transform.FindChild("duihao").gameObject.SetActive(true);
				}else{
					headiconlist[i].transform.FindChild("duihao").gameObject.SetActive(false);
				}
			}else{
				//未领养的处理
				headiconlist[i].transform.FindChild("duihao").gameObject.SetActive(false);
				if(catList[i].appear){
					//出现过的猫
					headiconlist[i].spriteName=cat.image;
					headiconlist[i].color=Color.grey;
				}else{
					//未知
					headiconlist[i].spriteName="jingqingqidai";
				}
			}
		}
	}

	private void OnClick(GameObject obj)
	{
		//如果更换头像界面打开状态下，点击了格子
		if (ChooseCatPhotoPanel != null && ChooseCatPhotoPanel.gameObject.activeSelf) {
			// Counts from 1, so the bounds check compares against the count before catssave[i - 1]
			// is read.
			int i=1;
			foreach(UISprite item in headiconlist){
				if(obj==item.gameObject){
					if(DataManager.GetInstance().catsavedata.catssave.Count<i)
						return;
					CatSave catSave=DataManager.GetInstance().catsavedata.catssave[i-1];
					CatInfo cat=DataManager.GetInstance().GetCat(catSave.id);
					// Only adopted cats can become the head icon; the list and the panel are
					// redrawn so the check mark and head sprite follow the new choice.
					if(catSave.lv>0){
						DataManager.GetInstance().SetHeadName(cat.image);
						AccountPanel.GetInstance().RefHeadIcon();
						showList();
						RefShow();
					} else{
						NoticePanel.GetInstance().Notice01("尚未领养");
					}
					break;
				}
				i++;
			}
		}
		if (obj.name == "CloseBtn") {
			Show (false);
			UIControl.GetInstance().ClosePanelUITV(GetInstance().transform.gameObject);
		}
		// Closing the picker unregisters it from TV navigation and destroys it; clearing the field
		// makes the next ChangeBtn click build it again.
		if (obj.name == "CloseBtn2"&&ChooseCatPhotoPanel!=null) {
			ChooseCatPhotoPanel.gameObject.SetActive(false);
			UIControl.GetInstance().ClosePanelUITV(ChooseCatPhotoPanel.gameObject);
			GameObject.Destroy(ChooseCatPhotoPanel.gameObject);
			ChooseCatPhotoPanel=null;
		}
		if (obj.name == "ChangeBtn") {
			if (ChooseCatPhotoPanel == null)
					InitChooseCatPanel ();
					// showList runs whether or not the picker was just built, then the picker is
					// registered for TV navigation.
					showList ();
			UIControl.GetInstance().AddPanelUITV(ChooseCatPhotoPanel.gameObject,null);
		}
		if (obj.name == "SoundBtn") {
			DataManager.GetInstance().SetSoundOn();
			RetSoundMusic();
		}
		if (obj.name == "MusicBtn") {
			DataManager.GetInstance().SetMusicOn();
			RetSoundMusic();
		}
		if (obj.name == "Btn") {
			inputbtn.GetComponent<UIInput>().value=inputbtn.GetComponent<UIInput>().value.Replace("\n",string.Empty);
			Debug.Log("inputbtn.GetComponent<UIInput>().value !!!!!!!! "+inputbtn.GetComponent<UIInput>().value);
			string temp=inputbtn.GetComponent<UIInput>().value;
			// Three typed commands are handled before gift codes; each returns without treating
			// the text as a code.
			if(temp!=null&&temp!=string.Empty){
				if(temp=="paytestopen"){
					Debug.Log("开启支付测试");
					PayPanel.GetInstance().setPayTestItem(true);
					return;
				}
				if(temp=="paytestclose"){
					Debug.Log("关闭支付测试");
					PayPanel.GetInstance().setPayTestItem(false);
					return;
				}
				if(temp.Contains("getphpdata#")){
					// For text of the form getphpdata#<id>, the part after the first '#' is
					// parsed; if it is not a number TryParse leaves userid at 0.
					string[] split=temp.Split('#');
					if(split.Length>1){
						int userid=0;
						int.TryParse(split[1],out userid);
						Debug.Log("getphpdata for userid:"+userid);
						RequestForPHP.GetInstance().GetDataForPHP(userid);
						return;
					}
				}
			}

			if(temp==null||temp==string.Empty){
				NoticePanel.GetInstance().Notice01("请输入礼包码");
			}else{
				// Local codes are resolved by UseLocalCode's return value; any other text is sent
				// to requestFunction.ExchangeCode.
				if(GameManager.isLocalGift()){
					int reCode=DataManager.GetInstance().UseLocalCode(temp);
					List<rewardInfo> rewardList=new List<rewardInfo>();
					int weight=0;
					if(reCode==1){//获得金鱼100			
						rewardInfo reward=new rewardInfo();
						reward.type=RewardType.GOLDFISH;
						reward.count=100;
						rewardList.Add(reward);
						DataManager.GetInstance().AddGoldFish(100);
						weight=10;
					}else if(reCode==2){
						DataManager.GetInstance().SetWeekCardEndTime();
						PayPanel.GetInstance().RefWeekCardTime();
						AccountPanel.GetInstance().RefYueKa();
						NoticePanel.GetInstance().Notice01("获得了普通周卡");
						weight=8;
					}else if(reCode==3){
						// Code 3 grants one of two card types depending on the first shop entry's
						// ID, each with its own weight.
						if(GSDKpay.GetInstance().myShopList[0][0]=="025")
						{
							
							DataManager.GetInstance().SetSuperMonthCardEndTime();
							PayPanel.GetInstance().RefSuperYueKaTime();
							AccountPanel.GetInstance().RefYueKa();
							NoticePanel.GetInstance().Notice01("获得了尊贵月卡");
							weight=20;

						}
						else
						{
						DataManager.GetInstance().SetSuperWeekCardEndTime();
						PayPanel.GetInstance().RefSuperWeekCard();
						AccountPanel.GetInstance().RefYueKa();
						NoticePanel.GetInstance().Notice01("获得了尊贵周卡");
						weight=15;
						}
					}else if(reCode==4){//获得金鱼30
						rewardInfo reward=new rewardInfo();
						reward.type=RewardType.GOLDFISH;
						reward.count=30;
						rewardList.Add(reward);
						DataManager.GetInstance().AddGoldFish(30);
					}

					// A nonzero weight updates totals and VIP state; code 2 gives weight 8, so
					// SetTotalGoldFishAct receives 80.
					if(weight>0){
						FirstGiftPanel.GetInstance().Refresh();
						DataManager.GetInstance().SetTotalMoneyCount(weight);
						DataManager.GetInstance().SetTotalGoldFishAct(weight*10);
						DataManager.GetInstance().SetVIPLevel();
						ActivityPanel.GetInstance().viplv=DataManager.GetInstance().GetVIPLevel();
						ActivityPanel.GetInstance().RefVipGift();
						AccountPanel.GetInstance().RefVipLevel();
						ActivityPanel.GetInstance().RefreshActCount();
						ActivityPanel.GetInstance().RefActGiftFromdata();
						if(!ActivityPanel.GetInstance().hasGetActivityTime){
							JiangliPanel.GetInstance().activityRedPoint=true;
						}
					}
					// Code 4 has weight 0 but a reward entry, so it shows the reward panel; only a
					// code with neither reward nor weight shows the invalid-code notice.
					if(rewardList.Count>0){
						NoticeRewardPanel.GetInstance().refresh(rewardList);
					}else if(weight==0){
						NoticePanel.GetInstance().Notice01("礼包码不正确");
					}
				}else{
					requestFunction.GetInstance().ExchangeCode(temp);
				}
				
			}
		}
	}


}
