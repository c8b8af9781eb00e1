/*
 * Builds the two scenes in code and registers their builders with Player by name. BuildStart
 * assembles the start menu under an inactive root, setting the fields StartMenu reads and the
 * label texts, then activates the root so StartMenu starts with everything in place. BuildMain
 * sets up the UI root with UIControl and the GameManager. Child, Label, Button and Panel look up a
 * path under a parent and set its active state, its text or its control.
 */
using UnityEngine;

/// <summary>
/// The scenes the player stand-in loads: "start" (StartMenu) and "main".
/// </summary>
public static class Scenes
{
	public const string StartScene = "start";
	public const string MainScene = "main";

	/// <summary>
	/// Must run before a scene by one of these names is loaded; Program registers them before
	/// loading StartScene.
	/// </summary>
	public static void RegisterAll()
	{
		Player.RegisterScene(StartScene, BuildStart);
		Player.RegisterScene(MainScene, BuildMain);
	}

	/// <summary>
	/// Looks up the path under the parent and shows or hides it.
	/// </summary>
	static Transform Child(Transform parent, string path, bool active)
	{
		Transform t = parent.FindChild(path);
		t.gameObject.SetActive(active);
		return t;
	}

	static Transform Label(Transform parent, string path, string text)
	{
		Transform t = parent.FindChild(path);
		t.GetComponent<UILabel>().text = text;
		return t;
	}

	/// <summary>
	/// A button starts with its choose highlight hidden and the given caption on its Label child.
	/// </summary>
	static Transform Button(Transform parent, string path, string text)
	{
		Transform t = parent.FindChild(path);
		t.GetComponent<TVBtn>();
		Child(t, "choose", false);
		Label(t, "Label", text);
		return t;
	}

	// A panel with its own remote control, hidden until opened.
	static Transform Panel(Transform parent, string path)
	{
		Transform t = Child(parent, path, false);
		// A disabled component gets no Update, so this control reads no keys while the panel is
		// closed.
		t.GetComponent<ControlUITV>().enabled = false;
		return t;
	}

	static void BuildStart()
	{
		GameObject audio = new GameObject("Audio Source");
		audio.AddComponent<AudioSource>();
		// Kept across scene loads.
		Object.DontDestroyOnLoad(audio);
		new GameObject("PHPRequest").AddComponent<MonoComponent>();

		// Built inactive so StartMenu's Awake runs with its fields set.
		GameObject root = new GameObject("StartMenu");
		root.SetActive(false);
		Transform t = root.transform;
		root.AddComponent<ControlUITV>().enabled = false;
		StartMenu menu = root.AddComponent<StartMenu>();

		Transform starting = t.FindChild("starting");
		// The start button is the first button chosen on the menu's control.
		root.GetComponent<ControlUITV>().nowBtn = Button(starting, "startBtn", "开始游戏").GetComponent<TVBtn>();
		Button(starting, "findbackBtn", "找回存档");
		Button(starting, "quickLoginBtn", "快速登录");
		Button(starting, "WXLoginBtn", "微信登录");
		Label(starting, "Btn/Label", "进入游戏");
		Label(starting, "privateBtn/Label", "隐私政策");
		Label(starting, "closebtn/Label", "退出");
		Label(starting, "Label_renyi", "按任意键进入游戏");
		Label(starting, "agenotice", "本游戏适合8岁以上用户使用");
		starting.FindChild("edition").gameObject.AddComponent<setVersion>();
		menu.starting = starting.gameObject;
		menu.agenotice = starting.FindChild("agenotice").gameObject;

		Transform loading = Child(t, "loading", false);
		Label(loading, "Label", "正在进入游戏...");
		menu.loading = loading.gameObject;
		menu.progressSlider = loading.FindChild("progress").GetComponent<UISlider>();
		// Progress starts empty.
		menu.progressSlider.value = 0;
		menu.loadingPanel = Child(t, "loadingPanel", false).gameObject;
		Label(menu.loadingPanel.transform, "Label", "加载中...");
		menu.error = Child(t, "error", false).gameObject;
		Label(menu.error.transform, "Label", "网络错误");

		Transform notice = Panel(t, "notice");
		notice.FindChild("Scroll View/title01").GetComponent<UILabel>();
		notice.FindChild("Scroll View/content01").GetComponent<UILabel>();
		notice.FindChild("scrollbar/Sprite_s").GetComponent<UIScrollBar>();
		Label(notice, "nf", "请先继续往下完成阅读");
		Button(notice, "OkBtn", "确定");
		// The notice's OK button is the only entry in its control's table, in one column.
		notice.GetComponent<ControlUITV>().refreshButtonsTable(1, "OkBtn");
		menu.noticeObj = notice.gameObject;

		menu.noticepanel = t.FindChild("NoticePanel").gameObject;
		menu.noticepanel.GetComponent<MonoComponent>();

		Transform list = Panel(t, "SaveListPanel");
		Label(list, "title", "云存档列表");
		Label(list, "closebtn/Label", "关闭");
		// The note for an empty list starts hidden.
		Label(list, "note2", "该账号没有云存档").gameObject.SetActive(false);
		// The save row stays hidden, and so does its choose highlight.
		Transform row = Child(list, "save", false);
		row.GetComponent<UIButton>();
		Child(row, "choose", false);
		list.FindChild("DragPanel-4/list").GetComponent<UIGrid>();
		menu.savelistPanel = list.gameObject;

		Transform detail = Panel(t, "SaveDetailPanel");
		Label(detail, "closebtn/Label", "关闭");
		Button(detail, "findBackBtn", "恢复此存档");
		menu.savedetailPanel = detail.gameObject;

		// Activating the root last runs StartMenu's start-up with every field above assigned.
		root.SetActive(true);
	}

	static void BuildMain()
	{
		GameObject ui = new GameObject("UI Root");
		ui.transform.FindChild("Common");
		// The house menu is placed at y = -180.
		ui.transform.FindChild("HouseOperationPanel/Anchor/Menu").localPosition = new Vector3(0, -180);
		ui.AddComponent<UIControl>();
		new GameObject("GameManager").AddComponent<GameManager>();
	}
}
