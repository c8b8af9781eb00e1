/*
 * Shows one cat's detail panel: a spawned animated cat model, level, name, favor bar, five
 * attribute values, up to three skills, and a five-sided radar mesh drawn from the cat's growth
 * values. The panel is reached through a static instance; Show initializes it on first display,
 * and Init looks up and caches every child widget once. Each refresh goes through RefreshDetail.
 * On its first run, RefreshDetail builds the mesh object and the outer radar corners. It then
 * fills the labels, writes the radar values and calls ChangeMesh and ApplyMesh, in that order, to
 * rebuild the polygon.
 */
using UnityEngine;
using DG.Tweening;

public class CatInfoPanel : PanelBase
{
	private const int PointCout = 6;
	/// <summary>
	/// Scale of a radar value: a value equal to max puts that vertex exactly on its outer corner in
	/// PointsPos, and a value of 100 puts it 0.4 of the way out from the centre.
	/// </summary>
	private const float max = 250f;

	private GameObject _MeshObj;
	/// <summary>
	/// Outer radar corners, set once from transform.position on the first RefreshDetail; the last
	/// entry repeats the first, and ChangeMesh reads only the first five.
	/// </summary>
	Vector3[] PointsPos;
	/// <summary>
	/// One value per radar axis, overwritten in RefreshDetail before each mesh rebuild; ChangeMesh
	/// reads all five entries by index.
	/// </summary>
	public float[] _SliderValue = new float[]{100f,100f,100f,100f,100f};

	/// <summary>
	/// Set by the first Init call, so later calls return at once and the click handlers are not
	/// added twice.
	/// </summary>
	public bool hasInit = false;
	MeshFilter _Mesh;

	/// <summary>
	/// Built by ChangeMesh and pushed to the mesh by ApplyMesh; ApplyMesh needs ChangeMesh to have
	/// run at least once.
	/// </summary>
	Vector3[] newVertices;
	Vector2[] newUV;
	int[] newTriangles;

	private GameObject catObj;
	private UISprite qualitySprite;
	private UILabel nameLabel;
	private UILabel lvLabel;
	private UILabel favorLabel;
	private UILabel personalLabel;
	private UILabel friendshipLvLabel;
	private UILabel cattotalmoeLabel;
	private UISprite favorSprite;
	private UISprite choosecatdi;
	private UISprite choosecaticon;
	private UISprite choosecatquality;
	private UnityEngine.GameObject noCat;
	private UILabel totalMoeLabel;
	private GameObject rulepanel;
	/// <summary>
	/// These array lengths drive Init's loops, which build child names from the index: three skill
	/// slots and five attribute rows.
	/// </summary>
	private UILabel[] skillnameLabelsOut = new UILabel[3];
	private UILabel[] skilllevelLabelsOut = new UILabel[3];
	private UISprite[] skilliconOut = new UISprite[3];
	private UILabel[] skilldes = new UILabel[3];
	private UILabel[] attupLabels = new UILabel[5];
	private UILabel[] attLabels = new UILabel[5];
	private UILabel[] attLabelA = new UILabel[5];
	private UILabel[] attLabelB = new UILabel[5];

	/// <summary>
	/// Shared instance that other panels use to reach this one.
	/// </summary>
	private static CatInfoPanel _instance = new CatInfoPanel();
	public static CatInfoPanel GetInstance()
	{
		return _instance;
	}
	/// <summary>
	/// Swaps in a fresh, uninitialized instance; references taken earlier from GetInstance still
	/// point at the old one.
	/// </summary>
	public void Clear()
	{
		_instance = new CatInfoPanel();
	}

	public CatInfoPanel()
	{

	}

	public void Init()
	{
		Debug.Log("CatInfoPanel ~~~~~~~~~~~~~~~~ init");
		// Guard so the lookups and listener registration below run once per instance.
		if(!hasInit)
		{
			hasInit = true;
		}else{
			return;
		}
		// CloseBtn is wired to the same OnClick as the rule buttons, but OnClick acts only on the
		// names RuleBtn and CloseBtn6.
		transform.FindChild("rule/RuleBtn").GetComponent<UIEventListener>().onClick += OnClick;
		rulepanel = transform.FindChild("rulep/RulePanel").gameObject;
		rulepanel.transform.FindChild("CloseBtn6").GetComponent<UIEventListener>().onClick += OnClick;
		transform.FindChild("CloseBtn").GetComponent<UIEventListener>().onClick += OnClick;

		Transform detail = transform.FindChild("CatDetail").transform.FindChild("detail");
		qualitySprite = detail.FindChild("Quality").FindChild("bg").FindChild("Sprite").GetComponent<UISprite>();
		nameLabel = detail.FindChild("nameLabel").GetComponent<UILabel>();
		lvLabel = detail.FindChild("LvLabel").GetComponent<UILabel>();
		favorLabel = detail.FindChild("Favor").FindChild("favorLabel").GetComponent<UILabel>();
		favorSprite = detail.FindChild("Favor").FindChild("favorSprite").GetComponent<UISprite>();
		noCat = detail.FindChild("no").gameObject;
		friendshipLvLabel = detail.FindChild("friendlv").GetComponent<UILabel>();
		cattotalmoeLabel = detail.FindChild("totalmoe").GetComponent<UILabel>();

		Transform attribute = transform.FindChild("CatDetail").transform.FindChild("Attribute");
		personalLabel = attribute.FindChild("PersonalLabel").GetComponent<UILabel>();

		Transform radar = transform.FindChild("CatDetail").transform.FindChild("wubianxing");
		for(int i  = 0; i < attupLabels.Length; i++)
		{
			// Children are named with a leading zero and a one-based index, so index 0 finds
			// attupLabel01 and index 4 finds attupLabel05.
			attupLabels[i] = radar.FindChild("attupLabel0"+(i+1)).GetComponent<UILabel>();
		}
		for(int i  = 0; i < attLabels.Length; i++)
		{
			attLabels[i] = attribute.FindChild("attLabel0" + (i+1)).GetComponent<UILabel>();
			// Each attribute row has three labels: the total, the level-based part (suffix a) and
			// the bonus part (suffix b).
			attLabelA[i] = attribute.FindChild("attLabel0" + (i+1) +"a").GetComponent<UILabel>();
			attLabelB[i] = attribute.FindChild("attLabel0" + (i+1) +"b").GetComponent<UILabel>();
		}
		for(int i = 0; i < skillnameLabelsOut.Length; i++)
		{
			skillnameLabelsOut[i] = attribute.FindChild("skill").FindChild("skill"+(i+1)).FindChild("namelabel").GetComponent<UILabel>();
			skilllevelLabelsOut[i] = attribute.FindChild("skill").FindChild("skill"+(i+1)).FindChild("lvLabel").GetComponent<UILabel>();
			skilliconOut[i] = attribute.FindChild("skill").FindChild("skill"+(i+1)).FindChild("icon").GetComponent<UISprite>();
			skilldes[i] = attribute.FindChild("skill").FindChild("skill"+(i+1)).FindChild("des").GetComponent<UILabel>();
		}
	}

	public override void Show(bool b)
	{
		// Init runs only when the panel is being shown and has not been set up, so hiding an
		// uninitialized panel touches no widgets.
		if(b && !hasInit)
			Init();

		base.Show(b);
	}

	/// <summary>
	/// Last cat passed in. RefreshCatDetail compares the next cat's id with it to decide whether a
	/// redraw can be skipped.
	/// </summary>
	private CatInfo catinfo = new CatInfo();
	
	/// <summary>
	/// Always redraws, then records the cat. Use this when the selection itself changes.
	/// </summary>
	public void RefreshCatDetailOnChoose(CatInfo ci,CatSave cs)
	{
		RefreshDetail(ci,cs);
		catinfo = ci;
	}

	public void RefreshCatDetail(CatInfo ci,CatSave cs)
	{
		// The redraw is skipped only when all three hold: the cat is the one already shown, the
		// cat list's chooseOperation is hidden, and this panel is active. In any other case the
		// detail is rebuilt.
		if(ci.id == catinfo.id && !CatListPanel.GetInstance().chooseOperation.activeSelf &&gameObject.activeSelf)
		{

		}else{
			RefreshDetail(ci,cs);
		}
		catinfo = ci;
	}


	private void RefreshDetail(CatInfo ci,CatSave cs)
	{
		// The radar object is created once and reused. PointsPos is taken from transform.position
		// at this moment, so later moves of the panel do not change it.
		if(_MeshObj == null)
		{
			//mesh initialization
			PointsPos = new Vector3[]{
				new Vector3(transform.position.x,transform.position.y+ 200.0f/1.2f,transform.position.z),
				new Vector3(transform.position.x+ 200.0f/1.2f,transform.position.y+ 50.0f/1.2f,transform.position.z),
				new Vector3(transform.position.x+ 125.0f/1.2f,transform.position.y- 200.0f/1.2f,transform.position.z),
				new Vector3(transform.position.x- 125.0f/1.2f,transform.position.y- 200.0f/1.2f,transform.position.z),
				new Vector3(transform.position.x- 200.0f/1.2f,transform.position.y+ 50.0f/1.2f,transform.position.z),
				new Vector3(transform.position.x,transform.position.y+ 200.0f/1.2f,transform.position.z)
			};

			_MeshObj = new GameObject("_MeshObj");
			_MeshObj.transform.parent = transform;
			// Placed at the center child's local position, shifted by (-15, 10), at half scale.
			_MeshObj.transform.localPosition= transform.FindChild("center").localPosition + new Vector3(-15,10);
			_MeshObj.transform.localScale=Vector3.one * 0.5f;
			_Mesh = _MeshObj.AddComponent<MeshFilter>();
			_Mesh.mesh = new Mesh();
			MeshRenderer _Renderer = _MeshObj.AddComponent<MeshRenderer>();
			// Sorting order 3 keeps the radar below the cat skeleton, which is set to 4 further
			// down.
			_Renderer.sortingOrder = 3;
			_Renderer.material = Resources.Load("Material/MeshMat") as Material;
		}
		// The previous model goes back to the pool only if the pool still counts it as spawned, so
		// it is not despawned twice.
		if(catObj && OutSide.GetInstance().pool.IsSpawned(catObj.transform))
		{
			OutSide.GetInstance().pool.Despawn(catObj.transform);
		}
		// A model is shown for adopted cats (level above 0) and for cats that have appeared but
		// are not adopted; otherwise no model is spawned.
		if(cs.lv > 0 || cs.appear)
		{
            float offset = 0f;
            // These five cat ids are raised by 22 local units after parenting; all other cats keep
            // offset 0.
            if (ci.id == 30 || ci.id == 43 || ci.id == 37 || ci.id == 35 || ci.id == 38)
                offset = 22f;
			// The prefab name is built from the id, so id 30 spawns "Cat030".
			catObj = OutSide.GetInstance().pool.Spawn("Cat0"+ci.id).gameObject;
			Transform detail = transform.FindChild("CatDetail").FindChild("detail");
			catObj.transform.position = detail.FindChild("catPos").position;
			catObj.transform.parent = detail;
			catObj.transform.localScale = Vector3.one * 90;
			SkeletonAnimation skeleton = catObj.transform.FindChild("Skeleton").GetComponent<SkeletonAnimation>();
			skeleton.GetComponent<Renderer>().sortingOrder = 4;
            if (ci.id == 43)
            {
                // Cat 43 picks one of two looping animations with even odds on each refresh; the
                // others loop their tujiananim.
                skeleton.state.SetAnimation(0, Random.Range(0, 100) < 50 ? "action01" : "action02", true);
            }
            else
                skeleton.state.SetAnimation(0, ci.tujiananim, true);
            catObj.transform.localPosition = new Vector3(catObj.transform.localPosition.x, catObj.transform.localPosition.y+offset, 
                                                         catObj.transform.localPosition.z);
		}
		noCat.SetActive(false);
		// Level 0 means not adopted. The name is shown only if the cat has appeared; otherwise the
		// no marker is shown and every number becomes a question mark.
		if(cs.lv == 0)
		{
			lvLabel.text = "未领养";
			if(cs.appear)
			{
				nameLabel.text = cs.name;
			}else{
				noCat.SetActive(true);
				nameLabel.text = "???";
			}
			for(int i = 0; i < attLabels.Length;i++)
			{
				attLabels[i].text = "?";
				attLabelA[i].text = "?";
				attLabelB[i].text = "?";
				friendshipLvLabel.text = "羁绊:??";
				cattotalmoeLabel.text = "总萌力:??";
			}
		}else{
			lvLabel.text = "等级:"+cs.lv;
			nameLabel.text = cs.name;
			friendshipLvLabel.text = "羁绊:"+cs.friendshiplevel;
			cattotalmoeLabel.text = "总萌力:"+DataManager.GetInstance().getCatMoeTotal(cs);
			for(int i = 0; i < attLabels.Length;i++)
			{
				// Level growth counts from level 1. For example, with startmoe 10, updatemoe 2,
				// moeLvAdd 1, level 5 and add 3: the total is 10 + 4·2·1 + 3 = 21, the a label is
				// 18 and the b label is 3.
				int lvx = cs.lv -1;
				if(lvx < 0)
					lvx = 0;
				attLabels[i].text = (ci.startmoe[i]+lvx*ci.updatemoe[i]*GameManager.moeLvAdd+cs.add[i]).ToString("f0");
				attLabelA[i].text = (ci.startmoe[i]+lvx*ci.updatemoe[i]*GameManager.moeLvAdd).ToString("f0");
                attLabelB[i].text = cs.add[i] +"";
			}
		}
		// The quality's name in lower case picks the sprite, so a quality named A gives "levela".
		qualitySprite.spriteName = "level"+ci.quality.ToString().ToLower();
		qualitySprite.MakePixelPerfect();
		nameLabel.color = GameManager.GetQualityColor(ci.quality);
		// Below the max level the label shows current over required favor; at max it shows a fixed
		// text instead. The fill bar is set from the same ratio either way.
		if(cs.lv < GameManager.catmaxlevel)
		{
			favorLabel.text = cs.favor+"/"+ci.favor;
		}else{
			favorLabel.text = "满级";
		}
		favorSprite.fillAmount =(float)cs.favor / (float)ci.favor;
		personalLabel.text = "("+ci.GetPersonality()+")";

		// The three slots are filled from the cat's skill list; slots past its count are hidden.
		for(int i = 0; i < skilllevelLabelsOut.Length;i++)
		{
			if(i < ci.skillList.Count)
			{
				skilllevelLabelsOut[i].transform.parent.gameObject.SetActive(true);
				// For an unadopted cat, skills are shown as a preview: white icon, no level text,
				// and the unlock hint hidden.
				if(cs.lv == 0)
				{
					skilliconOut[i].color = Color.white;
					CatSkillInfo cskills = DataManager.GetInstance().GetCatSkill(ci.skillList[i]);
					skillnameLabelsOut[i].text = cskills.skillname;
					skilliconOut[i].spriteName = cskills.image;
					skilllevelLabelsOut[i].text = string.Empty;
					skilldes[i].text = DataManager.GetInstance().getCatskillNote(ci.id,cskills.id,cs.skillslevel[i]);
					skilldes[i].color = new Color(0.37254903f,0.25490198f,0.16470589f);
					skilllevelLabelsOut[i].transform.parent.FindChild("unlocklevel").gameObject.SetActive(false);
				}else{
					// Skill i unlocks at level i·10. At level 15, skills 0 and 1 show their level,
					// while skill 2 is greyed and shows its unlock hint.
					if(cs.lv < i*10)
					{
						skilliconOut[i].color = Color.grey;
						skilllevelLabelsOut[i].text = "未学会";
						skilllevelLabelsOut[i].color = new Color(0.79607844f,0,0);
						skilldes[i].color = new Color(0.39607844f,0.47843137f,0.4627451f);
						skilllevelLabelsOut[i].transform.parent.FindChild("unlocklevel").gameObject.SetActive(true);
					}else{
						skilliconOut[i].color = Color.white;
						skilllevelLabelsOut[i].text = "等级"+(cs.skillslevel[i]);
						skilllevelLabelsOut[i].color = new Color(0.37254903f,0.25490198f,0.16470589f);
						skilldes[i].color = new Color(0.37254903f,0.25490198f,0.16470589f);
						skilllevelLabelsOut[i].transform.parent.FindChild("unlocklevel").gameObject.SetActive(false);
					}
					CatSkillInfo cskills = DataManager.GetInstance().GetCatSkill(ci.skillList[i]);
					skillnameLabelsOut[i].text = cskills.skillname;
					skilliconOut[i].spriteName = cskills.image;
					skilldes[i].text = DataManager.GetInstance().getCatskillNote(ci.id,cskills.id,cs.skillslevel[i]);
				}
			}else{
				skilllevelLabelsOut[i].transform.parent.gameObject.SetActive(false);
			}
		}

		for(int i = 0; i < attupLabels.Length;i++)
		{
			// The growth value is scaled by 200. For example, 0.5 gives 100, which puts that radar
			// vertex at 100/250 = 0.4 of the way to its corner.
			_SliderValue[i] = ci.showupdatemoe[i] / 1f * 200f;
			attupLabels[i].text = string.Empty;
		}
		ChangeMesh();
		ApplyMesh();
	}

	//Get New Verts of Mesh
	public void ChangeMesh()
	{
		// Vertex 0 is the centre, transform.position as captured with PointsPos. Vertex k+1 moves
		// from the centre toward corner k by _SliderValue[k]/max. The UVs below follow the same
		// six-entry order, with each outer x scaled by the same ratio.
		newVertices = new Vector3[]
		{
			PointsPos[0]-new Vector3(0,200.0f/1.2f),
				new Vector3(PointsPos[0].x,PointsPos[0].y-200.0f/1.2f +200.0f/1.2f *(_SliderValue[0] / max),PointsPos[0].z),
				new Vector3(PointsPos[0].x + (PointsPos[1].x - PointsPos[0].x) * _SliderValue[1] / max,PointsPos[0].y-200.0f/1.2f+(PointsPos[1].y-(PointsPos[0].y-200.0f/1.2f))*(_SliderValue[1] / max),PointsPos[1].z),
				new Vector3(PointsPos[0].x + (PointsPos[2].x - PointsPos[0].x) * _SliderValue[2] / max,PointsPos[0].y-200.0f/1.2f+(PointsPos[2].y-(PointsPos[0].y-200.0f/1.2f))*(_SliderValue[2] / max),PointsPos[2].z),
				new Vector3(PointsPos[0].x + (PointsPos[3].x - PointsPos[0].x) * _SliderValue[3] / max,PointsPos[0].y-200.0f/1.2f+(PointsPos[3].y-(PointsPos[0].y-200.0f/1.2f))*(_SliderValue[3] / max),PointsPos[3].z),
				new Vector3(PointsPos[0].x + (PointsPos[4].x - PointsPos[0].x) * _SliderValue[4] / max,PointsPos[0].y-200.0f/1.2f+(PointsPos[4].y-(PointsPos[0].y-200.0f/1.2f))*(_SliderValue[4] / max),PointsPos[4].z)
		};
		
		//Get New UVs of Mesh
		newUV = new Vector2[]
		{
			PointsPos[0] - new Vector3(0,200.0f/1.2f),
				new Vector3(PointsPos[0].x * _SliderValue[0] / max,PointsPos[0].z),
				new Vector3(PointsPos[1].x * _SliderValue[1] / max,PointsPos[1].z),
				new Vector3(PointsPos[2].x * _SliderValue[2] / max,PointsPos[2].z),
				new Vector3(PointsPos[3].x * _SliderValue[3] / max,PointsPos[3].z),
				new Vector3(PointsPos[4].x * _SliderValue[4] / max,PointsPos[4].z)
		};
		
		// A fan of five triangles around centre vertex 0; the last one closes the shape by
		// returning to vertex 1.
		newTriangles = new int[] {0,1,2,
			0,2,3,
			0,3,4,
			0,4,5,
			0,5,1};
	}
	public void ApplyMesh()
	{
		// Vertices are assigned before triangles, so the indices 0 to 5 in the triangle list
		// already point at existing vertices.
		_Mesh.mesh.vertices = newVertices;
		_Mesh.mesh.uv = newUV;
		_Mesh.mesh.triangles = newTriangles;
	}

	private void OnClick(GameObject obj)
	{
		// Chooses the action by the sender's name. Opening registers the rule panel with
		// UIControl, and closing unregisters it with the matching call.
		if(obj.name == "RuleBtn")
		{
			rulepanel.SetActive(true);
			UIControl.GetInstance().AddPanelUITV(rulepanel);
		}
		if(obj.name == "CloseBtn6")
		{
			rulepanel.SetActive(false);
			UIControl.GetInstance().ClosePanelUITV(rulepanel);
		}
	}
}
