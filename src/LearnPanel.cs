/*
 * Builds a help panel lazily, with twenty buttons that each open one page prefab into a shared
 * "Panels" container behind a "black" overlay. Init creates the panel under UIControl's "Common"
 * node when no transform is set yet, wires the clicks and registers TV navigation tables; Refresh
 * runs Init once and shows the panel. While the overlay is active, the left and right arrows step
 * through pages 1 to 20. CloseBtn first closes an open page, and a second press closes the whole
 * panel.
 */
using System.Collections.Generic;
using UnityEngine;

public class LearnPanel : PanelBase
{
	private static LearnPanel _instance = new LearnPanel();

	private bool isinit = false;

	/// <summary>
	/// Page number counted from 1; OpenPanel receives currentid - 1 as its index.
	/// </summary>
	private int currentid = 0;

	GameObject black;

	GameObject showGameObj;

	List<GameObject> notePanel = new List<GameObject> ();



	public static LearnPanel GetInstance()
	{
		if (_instance == null) {
			_instance = new LearnPanel ();
		}
		return _instance;
	}

	public void Init()
	{
		// The flag is set before any work, so later calls return early and click handlers are
		// never added twice.
		if (!isinit) {
			isinit = true;
		}
		else {
			return;
		}

		if (transform == null) {
			Transform parent = UIControl.GetInstance ().transform.FindChild("Common");
			GameObject panelObj = GameObject.Instantiate (Resources.Load ("Prefabs/UI/LearnPanel/LearnPanel") as GameObject, parent) as GameObject;
			panelObj.transform.localPosition = new Vector3 (0, 0, -561);
			panelObj.transform.localScale = new Vector3 (1, 1, 1);
			transform = panelObj.transform;
		}

		MonoComponent mono = transform.gameObject.AddComponent<MonoComponent> ();
		mono.OnUpdate = Update;

		// Buttons are named "Btn0" plus 1 to 20, so the tenth is "Btn010", which matches the names
		// passed to refreshButtonsTable below.
		for (int i = 0; i < 20; i++) {
			transform.FindChild ("Btn0" + (i + 1)).GetComponent<UIEventListener> ().onClick += OnClick;
		}

		black = transform.FindChild ("black").gameObject;
		black.SetActive (false);

		transform.FindChild ("Panels").FindChild ("CloseBtn").GetComponent<UIEventListener> ().onClick += OnClick;
		transform.GetComponent<ControlUITV> ().refreshButtonsTable (5, "Btn01", "Btn02", "Btn03", "Btn04", "Btn05", "Btn06", "Btn07", "Btn08", "Btn09", "Btn010",
			"Btn011", "Btn012", "Btn013", "Btn014", "Btn015", "Btn016", "Btn017", "Btn018", "Btn019", "Btn020");
		transform.FindChild ("Panels").GetComponent<ControlUITV> ().refreshButtonsTable (1, "CloseBtn");
	}

	void Update(float f)
	{
		if (Input.GetKeyDown (KeyCode.LeftArrow)) {
			if (black.activeSelf) {
				// Stops at page 1; for example, currentid 3 becomes 2 and opens index 1, prefab
				// "Panel02".
				if (currentid > 1) {
					currentid--;
					OpenPanel (currentid - 1);
				}
			}
		}
		if (Input.GetKeyDown (KeyCode.RightArrow)) {
			if (black.activeSelf) {
				if (currentid < 20) {
					currentid++;
					OpenPanel (currentid - 1);
				}
			}
		}
	}

	public void Refresh()
	{
		if (!isinit) {
			Init ();
		}
		Show (true);
	}

	void OpenPanel(int idx)
	{
		if (showGameObj != null) {
			GameObject.Destroy (showGameObj);
			showGameObj = null;
		}

		// Index 0 gives "Panel01" and index 19 gives "Panel020"; a new copy is made only if no
		// "(Clone)" of that page already sits under Panels.
		string pageName = "Panel0" + (idx + 1);
		if (!transform.FindChild("Panels/" + pageName + "(Clone)")) {
			Transform panels = transform.FindChild ("Panels");
			showGameObj  = GameObject.Instantiate (Resources.Load ("Prefabs/UI/LearnPanel/" + pageName) as GameObject, panels) as GameObject;
			showGameObj.transform.localPosition = new Vector3 (0, 0, 0);
			showGameObj.transform.localScale = new Vector3 (1, 1, 1);
			showGameObj.SetActive (true);
		}
		UIControl.GetInstance ().AddPanelUITV (transform.FindChild ("Panels").gameObject, null);
		black.SetActive (true);
	}

	/// <summary>
	/// Returns true only when a page was showing, so OnClick knows whether to close just the page
	/// layer or the whole panel.
	/// </summary>
	bool ClosePanel()
	{
		black.SetActive (false);

		if (showGameObj != null) {
			GameObject.Destroy (showGameObj);
			showGameObj = null;

			return true;
		}
		return false;
	}


	void OnClick(GameObject obj)
	{
		
		if (obj.name == "CloseBtn") {
			if (ClosePanel ()) {
				UIControl.GetInstance ().ClosePanelUITV (transform.FindChild ("Panels").gameObject);

			}
			else {
				Show (false);
				UIControl.GetInstance ().ClosePanelUITV (transform.gameObject);
			}
		}

		for (int i = 0; i < 20; i++) {

			if (obj.name == "Btn0" + (i + 1)) {
				currentid = i+1;
				OpenPanel (i);
				break;
			}
		}
	}

}
