/*
 * Shows the player's cats as icons in a grid and lets each icon toggle whether that cat is placed
 * in the house scene. PutCatPanel is a singleton whose Init, run from the first Show(true), wraps
 * one PutCatIcon around each prefab cell "Cat0"+id, registers the icons for TV navigation and
 * fills them through ResetCats. An icon click flips the cat's putinscene flag in DataManager, adds
 * the cat to House or removes it, then asks the panel to refresh its count text. The cap on placed
 * cats comes from GetNum applied to the furniture count.
 */
using System.Collections.Generic;
using UnityEngine;

public class PutCatIcon: PanelBase {

	public UILabel lvLabel;

	public UILabel shangzhen;

	private UISprite iconSprite;
	private UISprite qualitySprite;
	private UISprite bgSprite;

	public UISprite duihao;

	public int id;

	public bool isscene;


	public void Init()
	{
		
		isscene = false;
		
		// The listener sits on the cell itself, so OnClick compares obj.transform with its own
		// transform.
		transform.GetComponent<UIEventListener>().onClick += OnClick;

		bgSprite = transform.GetComponent<UISprite> ();
		lvLabel = transform.FindChild ("lvLabel").GetComponent<UILabel> ();
		duihao = transform.FindChild ("duihao").GetComponent<UISprite> ();
		iconSprite = transform.FindChild ("icon").GetComponent<UISprite> ();
		qualitySprite = transform.FindChild ("Sprite").GetComponent<UISprite> ();
		shangzhen = transform.FindChild ("shangzhen").GetComponent<UILabel> ();

	}
	/*
	 * false 没有入场 就不显示 ，，true 入场就显示
	 * */
	public void ShowInfo(bool b)
	{
		// Both branches clear shangzhen and keep it active; only the check mark, duihao, differs.
		if (b) {
			shangzhen.text = string.Empty;

			shangzhen.gameObject.SetActive (true);
			duihao.gameObject.SetActive (true);
		}
		if (!b) {
			shangzhen.text = string.Empty;
			shangzhen.gameObject.SetActive (true);
			duihao.gameObject.SetActive (false);
		}
	}

	public void OnClick(GameObject obj)
	{
		
		if (obj.transform == transform) {
			Debug.Log ("id" + id);

			var save = DataManager.GetInstance().GetCatSave (id);

			if (!save.putinscene) {
				// Placing is allowed while catobj's count plus the cats already in the current
				// indoor scene stays below GetNum(FunrNum); with 4 furniture the cap is 2, so a
				// third cat gets the notice instead.
				if (PutCatPanel.GetInstance().catobj.Count  + GetCount() < PutCatPanel.GetInstance ().GetNum (House.GetInstance ().FunrNum)) {
					DataManager.GetInstance ().SetCatPutInScene (id, 1);
					House.GetInstance ().AddCat(save);
					ShowInfo (true);

					// Only the first daily mission of type PutCat is counted, once per placement.
					foreach (var item in DataManager.GetInstance().catsavedata.dailybagssave) {
						if (DataManager.GetInstance ().GetDailyMission (item.id).type == (int)DailyType.PutCat) {
							DataManager.GetInstance ().DailyCount (DataManager.GetInstance ().GetDailyMission (item.id).id, 1);
							JiangliPanel.GetInstance ().RefRedInfo ();
							break;
						}
					}
				}
				else {
					NoticePanel.GetInstance ().Notice01("已经不能再放置猫咪了");
				}
			}
			else {
				DataManager.GetInstance ().SetCatPutInScene (id, 0);
				House.GetInstance ().RemoveCat (id);
				ShowInfo (false);
			}

			// Runs after placing, removing or a refused placement alike.
			PutCatPanel.GetInstance ().refreshInfo ();
			HouseOperationPanel.GetInstance().SetRedPointPutCat ();
		}
	}
	public int GetCount()
	{
		var count = 0;
		// indoorscene values 1 to 4 pick that scene's cat list; any other value gives 0.
		switch (DataManager.GetInstance ().catsavedata.account.indoorscene) {
			case 1:
			count = House.GetInstance ().scene1cat.Count;
			break;
			case 2:
			count = House.GetInstance ().scene2cat.Count;
			break;
			case 3:
			count = House.GetInstance ().scene3cat.Count;
			break;
			case 4:
			count = House.GetInstance ().scene4cat.Count;
			break;
		}
		return count;

	}
	public void Reset(CatSave cs)
	{
		Show (true);
		var cat = DataManager.GetInstance ().GetCat (cs.id);
		this.id = cs.id;

		string qualityStr = cat.quality.ToString ();
		bgSprite.spriteName = qualityStr;
		qualitySprite.spriteName = "level" + qualityStr.ToLower ();
		qualitySprite.MakePixelPerfect ();

		// Level text and icon are set only for levels above 0; ResetCats only passes such cats.
		if (cs.lv > 0) {
			lvLabel.text = "等级" + cs.lv;
			iconSprite.spriteName = cat.image;
		}
	}
}

public class PutCatPanel : PanelBase {
	public bool hasInit = false;

	private static PutCatPanel _instance= new PutCatPanel();
	public UILabel des;


	public UILabel info;

	//头像上的猫
	public  List<PutCatIcon> caticonpanelList = new List<PutCatIcon>();

	private List<CatSave> catsaves = new List<CatSave>();

	//更改的猫
	public List<HouseCat> catobj = new List<HouseCat>();
	public List<Furniture> hascat = new List<Furniture>();

	public static PutCatPanel GetInstance()
	{
		return _instance;
	}

	public void Clear()
	{
		// GetInstance then returns a fresh, uninitialised panel, so hasInit is false again.
		_instance = new PutCatPanel ();
	}

	/// <summary>
	/// Maps furniture count to the maximum number of cats: 1→1, 2–4→2, 5–8→3, 9–12→4, 13–15→5,
	/// 16–17→6, 18→7. Any other value, including 0 or more than 18, gives 0.
	/// </summary>
	public int GetNum(int furn)
	{
		if (furn == 18) {
			return 7;
		}
		else if(furn < 18 && furn >= 16) {
			return 6;
		}
		else if(furn < 16 && furn >= 13) {
			return 5;
		}
		else if(furn < 13 && furn >= 9) {
			return 4;
		}
		else if(furn < 9 && furn >= 5) {
			return 3;
		}
		else if(furn < 5 && furn >= 2) {
			return 2;
		}
		else if(furn == 1) {
			return 1;
		}
		else {
			return 0;
		}
	}

	/// <summary>
	/// Furniture still needed to reach the next cap step; 6 gives 9 - 6 = 3. From 16 upward it
	/// counts toward 18, so 18 gives 0.
	/// </summary>
	public int GetNextNum(int furn)
	{
		if (furn < 1) {
			return 1;
		}
		else if(furn < 2) {
			return 2-furn;
		}
		else if(furn < 5) {
			return 5-furn;
		}
		else if(furn < 9) {
			return 9-furn;
		}
		else if(furn < 13) {
			return 13-furn;
		}
		else if(furn < 16) {
			return 16-furn;
		}
		else {
			return 18-furn;
		}
	}

	public void Init()
	{
		Debug.Log ("PutCatPanel ~~~~~~~~~~~~~~~~~~~~~  init");
		// hasInit is set before the work, so repeated Show(true) calls never add a second CloseBtn
		// handler or duplicate icons.
		if (!hasInit) {
			hasInit = true;
		}
		else {
			return;
		}

		transform.FindChild ("CloseBtn").GetComponent<UIEventListener> ().onClick += OnClick;
		info = transform.FindChild ("info").GetComponent<UILabel>();
		des = transform.FindChild ("des").GetComponent<UILabel>();

		InitCats ();
	}

	public override void Show(bool b)
	{
		if (b && !hasInit) {
			Init ();
		}

		base.Show (b);
	}

	/// <summary>
	/// 默认
	/// </summary>
	void InitCats()
	{
		GameObject catPrefab = Resources.Load ("Prefabs/UI/Cat") as GameObject;
		if (catPrefab) {

			Transform grid = transform.FindChild ("Scroll View").FindChild ("UIGrid");

			int i = 0;

			foreach (var cs in DataManager.GetInstance().catsavedata.catssave) {
			
				// Each save needs a matching grid child; for example, id 12 looks up "Cat012".
				GameObject cat = grid.FindChild ("Cat0"+cs.id).gameObject;

				cat.transform.localScale = new Vector3 (1, 1, 0);
			
				// Six cells per row, 110 units apart: index 7 lands in column 1, row 1, at
				// (-170.4, -73.69).
				cat.transform.localPosition = new Vector3 (-280.4f + 110 * (i % 6), 36.31f-110*(i / 6) , 0);
			
				// The icon is a plain object given the cell's transform, not a component added to
				// it.
				var pic = new PutCatIcon();
				pic.transform = cat.transform;
				pic.Init ();

				caticonpanelList.Add (pic);

				i++;
			}

			TVBtn[] btnList = new TVBtn[caticonpanelList.Count];
			for (int k = 0; k < caticonpanelList.Count; k++) {
				btnList [k] = caticonpanelList [k].transform.GetComponent<TVBtn> ();
				btnList [k].touchToOnClick = false;
				btnList [k].isScrollViewBTN = true;
			}
			transform.FindChild("Scroll View").GetComponent<ControlUITV> ().refreshButtonsTable (btnList, caticonpanelList.Count, 6, 0, 0, 0);

			ResetCats ();
		}
	}

	/// <summary>
	/// Counts furniture saves whose level is above 0.
	/// </summary>
	public int GetFurnInScene()
	{
		int count = 0;
		foreach (var fs in DataManager.GetInstance ().catsavedata.furnituresave) {
			if (fs.lv > 0) {
				count++;
			}
		}
		return count;
	}

	public int GetCatInScene()
	{
		int count = 0;
		foreach (var cs in  DataManager.GetInstance ().catsavedata.catssave) {
			if (cs.lv >= 1 && cs.putinscene) {
				count++;
			}
		}
		return count;
	}

	public void RefreshCatPut()
	{

	}

	public void ResetCats()
	{
		if (!hasInit) {
			return;
		}

		// Only cats with a level are shown, sorted by GameManager.SortHouseCat, and unused cells
		// are hidden. Cells are filled by position, so each cell's id follows whichever cat lands
		// in its slot.
		catsaves.Clear ();
		foreach (var cs in DataManager.GetInstance().catsavedata.catssave) {
			if (cs.lv >= 1) {
				catsaves.Add (cs);
			}
		}
		GameManager.SortHouseCat (catsaves);

		for (int i = 0; i < caticonpanelList.Count; i++) {
			if (i < catsaves.Count) {
				caticonpanelList [i].Reset (catsaves [i]);
			} 
			else {
				caticonpanelList [i].Show (false);
			}
		}


		// Sets each check mark from the save of the id the cell holds now.
		for (int i = 0; i < caticonpanelList.Count; i++) {
			var data = DataManager.GetInstance ().GetCatSave (caticonpanelList [i].id);
			if (data.putinscene) {
				caticonpanelList [i].duihao.gameObject.SetActive (true);
			}
			else {
				caticonpanelList [i].duihao.gameObject.SetActive (false);
			}
		}

	}

	public void refreshInfo()
	{
		if (!hasInit) {
			return;
		}

		// The cap here uses FunCount, the furniture owned now, as the placement check in PutCatIcon does through FunrNum.
		int maxCats = GetNum (House.GetInstance ().FunCount ());

		info.text = "[42220CFF](" + "[FF5249FF]" +  DataManager.GetInstance().GetHouseCatCount() + "[42220CFF]/" + maxCats + ")";
		des.text = string.Format ("[42220CFF]拥有家具[FF5249FF]{0}[42220CFF]个，可最多放置[FF5249FF]{1}[42220CFF]只猫咪", House.GetInstance().FunCount(), maxCats);
	}

	private void OnClick(GameObject obj)
	{
		if (obj.name == "CloseBtn") {
			Show (false);
			UIControl.GetInstance ().ClosePanelUITV (PutCatPanel.GetInstance ().transform.gameObject);
			// Closing the panel also raises the movement menu held by HouseOperationPanel.
			HouseOperationPanel.GetInstance().menu.Up (false, false);
		}

	}
}
