/*
 * Drives one row of the daily mission list: its description, progress, reward preview and a single
 * button that either claims a finished reward or jumps to the screen where the mission is done.
 * Init wires the row's child widgets once. Refresh then loads the mission data for a save record
 * and picks the button state. OnClick relies on the mission and save that the last Refresh stored.
 * Claiming marks the mission taken, grants the reward and refreshes the activity list. Going to a
 * mission closes the activity panel and navigates according to the mission type and the current
 * game mode.
 */
using UnityEngine;
using System.Collections.Generic;

public class dailyMissionUI
{
	public Transform trans;
	private UILabel progressLabel;
	private UILabel nameLabel;
	private UISprite iconSprite;

	/// <summary>
	/// Reward preview widget; Init binds it to the item child, and refreshUI fills it.
	/// </summary>
	private itemRewardPanel item = new itemRewardPanel();

	private GameObject finish;

	/// <summary>
	/// Set by Refresh and read by OnClick, so a click before any non-null Refresh has no mission or
	/// save to use.
	/// </summary>
	public DailyMission mission;
	private DailyBagSave save;
	private GameObject btn;

	public dailyMissionUI()
	{
	}

	/// <summary>
	/// The id argument is not used here; the row's content comes from the later Refresh call.
	/// </summary>
	public void Init(Transform row,int id)
	{
		trans = row;
		btn = trans.FindChild("btn").gameObject;
		btn.GetComponent<UIEventListener>().onClick += OnClick;

		finish = trans.FindChild("info").gameObject;
		finish.SetActive(false);
		item.Init(trans.FindChild("item"));
	}

	private void refreshUI(int id)
	{
		mission = DataManager.GetInstance().GetDailyMission(id);
		trans.FindChild("icon").GetComponent<UISprite>().spriteName = mission.image;
		progressLabel = trans.FindChild("jindu").GetComponent<UILabel>();
		// With a non-empty note2, the target count is inserted between the two notes; for example,
		// note1 "Feed ", target 3 and note2 " cats" give "Feed 3 cats".
		if(mission.note2 != string.Empty)
		{
			trans.FindChild("des").GetComponent<UILabel>().text = mission.note1 + mission.targetcount + mission.note2;
		}else{
			trans.FindChild("des").GetComponent<UILabel>().text = mission.note1;
		}

		trans.FindChild("des (1)").GetComponent<UILabel>().text = mission.name;

		trans.FindChild("jianglicount2").GetComponent<UILabel>().text = "x"+mission.livecount;
		nguisprite rewardSprite = GameManager.GetRewardTypeSprite(mission.rewardtype,mission.targetid);
		item.Refresh(rewardSprite,GameManager.GetRewardTypeName(mission.rewardtype,mission.targetid),mission.count,false,0.5f,true);

	}

	public void Refresh(DailyBagSave dbs)
	{
		// A null record hides the whole row, which is the button's parent, and leaves the mission
		// and save from the earlier Refresh in place.
		if(dbs == null)
		{
			btn.transform.parent.gameObject.SetActive(false);
			return;
		}else{
			btn.transform.parent.gameObject.SetActive(true);
		}
		refreshUI(dbs.id);
		save = dbs;
		progressLabel.text = dbs.currentcount+"/"+mission.targetcount;
		finish.SetActive(false);

		// The states are checked in order: already claimed shows the finish marker; progress at or
		// over the target shows the claim button; otherwise a go button is shown.
		if(dbs.taken == 1)
		{
			btn.SetActive(false);
			finish.SetActive(true);
		}else if(dbs.currentcount >= mission.targetcount)
		{
			btn.SetActive(true);
			btn.GetComponent<UISprite>().spriteName = "anniu01";
			btn.GetComponent<UIButton>().normalSprite = "anniu01";
			btn.transform.FindChild("Label").GetComponent<UILabel>().text = "领取";
		}else{
			//招猫喂食没有前往按钮
			bool hasbtn = true;
			// These two mission types get no go button, and OnClick's switch does nothing for
			// them.
			if(mission.type == (int)DailyType.ZhaoMao || mission.type == (int)DailyType.CatFeed)
			{
				hasbtn = false;
			}
			
			if(hasbtn)
			{
				btn.SetActive(true);
				btn.GetComponent<UISprite>().spriteName = "anniu02";
				btn.GetComponent<UIButton>().normalSprite = "anniu02";
				btn.transform.FindChild("Label").GetComponent<UILabel>().text = "前往";
			}else{
				btn.SetActive(false);
			}
				
				
		}
	}


	private void OnClick(GameObject obj)
	{
		// When progress has reached the target, the click claims the reward, but only once. A save
		// already marked taken does nothing here.
		if(save.currentcount >= mission.targetcount)
		{
			//领取
			if(save.taken == 0)
			{
				// The mission is marked taken before the reward is granted and the notice is
				// shown, then the activity list and the red marker are refreshed.
				DataManager.GetInstance().DailyBagTaken(mission.id);

				rewardInfo ri = new rewardInfo();
				ri.type = mission.rewardtype;
				ri.count = mission.count;
				ri.targetid = mission.targetid;
				List<rewardInfo> rewards = new List<rewardInfo>();
				rewards.Add(ri);

				DataManager.GetInstance().GetReward(ri.type,ri.targetid,ri.count);
				NoticeRewardPanel.GetInstance().refresh(rewards);

				ActivityPanel.GetInstance().RefreshDailyMission();
				JiangliPanel.GetInstance().RefRedInfo();
			}
		}else{

			// The activity panel is hidden and removed from UIControl's stack before navigating.
			// This happens even for branches below that only show a notice.
			ActivityPanel.GetInstance().Show(false);
			UIControl.GetInstance().DeleteAfterPanelUITV(ActivityPanel.GetInstance().gameObject);
			UIControl.GetInstance().ClosePanelUITV(ActivityPanel.GetInstance().gameObject);


			switch((DailyType)mission.type)
			{
			case DailyType.ChooseCat:           //选猫
				switch (GameManager.gamemode)
				{
				case GameMode.OUTSIDE: OutSideOperationPanel.GetInstance().ChooseCatBtn(); break;
				case GameMode.HOUSE: HouseOperationPanel.GetInstance().ChooseCatBtn(); break;
				}
				break;
			case DailyType.PlantFruit:        // 种果
				// If tutorial progress is at or before the garden step, the jump is blocked with a
				// notice.
				if (Guide.GetInstance().getCurrentNormalGuide() <= NormalGuideType.GuideGarden)
				{
					NoticePanel.GetInstance().Notice01("请先完成农场教学");
					
				}
				else{
					// The first-open flag is cleared while the mode switches and the tree button
					// is pressed. It is then restored, and onOpenGarden is called explicitly
					// afterwards.
					bool needreopengarden = false;
					if(Garden.GetInstance().isFirstOpenGarden)
					{
						needreopengarden = true;
						Garden.GetInstance().isFirstOpenGarden = false;
					}
					GameManager.application.resetGamePanel(GameMode.GARDEN);
					GardenOperationPanel.GetInstance().TreeBtn();

					if(needreopengarden)
					{
						Garden.GetInstance().isFirstOpenGarden = true;
						Garden.GetInstance().onOpenGarden();
					}
						
				}
				break;
			case DailyType.CatUpgrade://猫咪升级
			case DailyType.FeedFruit://投喂果子
			case DailyType.FetterUpgrade://羁绊升级
			case DailyType.SkillUpgrade://技能升级
				switch (GameManager.gamemode)
				{
				case GameMode.OUTSIDE: OutSideOperationPanel.GetInstance().CatBtn(); break;
				case GameMode.HOUSE: HouseOperationPanel.GetInstance().CatBtn(); break;
				}
				break;
			// Requires tutorial progress past the put-cat step. From outside, the game first
			// switches to the house mode.
			case DailyType.PutCat://放猫
				if (Guide.GetInstance().getCurrentNormalGuide() <= NormalGuideType.GuidePutCat)
				{
					NoticePanel.GetInstance().Notice01("请先完成猫宅教学");
				}
				else{
					switch (GameManager.gamemode)
					{
					case GameMode.OUTSIDE: 
						GameManager.application.resetGamePanel(GameMode.HOUSE);
						HouseOperationPanel.GetInstance().PutCatBtn(); // 打开放猫界面
						break; 
					case GameMode.HOUSE: HouseOperationPanel.GetInstance().PutCatBtn(); break;
					}
				}
				break;
			case DailyType.ZhaoMao:			// 招猫宝典
				break;
			case DailyType.CatFeed:			// 喂猫
				break;
			case DailyType.STONE:			// 石头小游戏
				switch (GameManager.gamemode)
				{
				case GameMode.OUTSIDE: OutSideOperationPanel.GetInstance().GameBtn(); break;
				case GameMode.HOUSE: HouseOperationPanel.GetInstance().GameBtn(); break;
				}
				break;
			case DailyType.NiuDan:			// 扭蛋
				switch (GameManager.gamemode)
				{
				case GameMode.OUTSIDE: OutSideOperationPanel.GetInstance().EggBtn(); break;
				case GameMode.HOUSE: HouseOperationPanel.GetInstance().EggBtn(); break;
				}
				break;
			case DailyType.BeautBattle:		// 萌力比拼
				switch (GameManager.gamemode)
				{
				case GameMode.OUTSIDE: OutSideOperationPanel.GetInstance().MatchBtn(); break;
				case GameMode.HOUSE: HouseOperationPanel.GetInstance().MatchBtn();  break;
				}
				break;
			case DailyType.TopBattle:		// 巅峰比拼
				// Fewer than four cats shows a notice and returns without opening the match
				// screen.
				if (DataManager.GetInstance().GetCatCount() < 4)
				{NoticePanel.GetInstance().Notice01("拥有4只猫咪后开放");return;}
				switch (GameManager.gamemode)
				{
				case GameMode.OUTSIDE: OutSideOperationPanel.GetInstance().TopMatchBtn(); break;
				case GameMode.HOUSE: HouseOperationPanel.GetInstance().TopMatchBtn(); break;
				}
				break;
			case DailyType.MagicShop:			// 杂货店
				switch (GameManager.gamemode)
				{
				case GameMode.OUTSIDE: OutSideOperationPanel.GetInstance().MagicShopBtn(); break;
				case GameMode.HOUSE: HouseOperationPanel.GetInstance().MagicShopBtn(); break;
				}
				break;
			case DailyType.BuyToy:			// 购买玩具消耗初级鱼干
				switch (GameManager.gamemode)
				{
				case GameMode.OUTSIDE:
					OutSideOperationPanel.GetInstance().ToyBtn();
					break;
				case GameMode.HOUSE:
					// The toy shop opens through the outside panel, so the house mode is switched
					// to outside first.
					GameManager.application.resetGamePanel(GameMode.OUTSIDE);  // 打开商店界面
					OutSideOperationPanel.GetInstance().ToyBtn();
					break;
				}
				break;
			case DailyType.BuyFurniture:
				if (Guide.GetInstance().getCurrentNormalGuide() <= NormalGuideType.GuidePutCat)
				{
					NoticePanel.GetInstance().Notice01("请先完成猫宅教学");
				}
				else
				{
					// Like PutCat, the furniture screen lives in the house mode, so an outside
					// click switches modes first.
					switch (GameManager.gamemode)
					{
					case GameMode.OUTSIDE: 
						GameManager.application.resetGamePanel(GameMode.HOUSE);
						HouseOperationPanel.GetInstance().FurnitureBtn();
						break; 
					case GameMode.HOUSE: HouseOperationPanel.GetInstance().FurnitureBtn(); break;
					}
				}
				break;
			}
			
			
			
		}
	
	}
}
