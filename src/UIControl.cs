/*
 * Scene UI root that registers itself as the singleton in Awake. GetInstance stays null in scenes
 * without it, which NoticePanel tests. It keeps the focus stack as two parallel lists, and every
 * change calls Focus, so only the top panel's control is highlighted. It also pools UI clones by
 * name and makes reward items.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIControl : MonoBehaviour
{
	private static UIControl _instance;
	public static ControlUITV NowShowControlUITV;
	public Transform Common;

	// The focus stack: panels in the order they opened, each with the control that takes the remote.
	private List<GameObject> panels = new List<GameObject>();
	/// <summary>
	/// Same index as panels. An entry may be null for a panel that has no control.
	/// </summary>
	private List<ControlUITV> controls = new List<ControlUITV>();
	private List<Transform> pool = new List<Transform>();

	public static UIControl GetInstance()
	{
		return _instance;
	}

	void Awake()
	{
		_instance = this;
		NowShowControlUITV = null;
		Common = transform.FindChild("Common");
	}

	public void AddPanelUITV(GameObject panel, ControlUITV control = null)
	{
		// GetComponent would add a placeholder control to a panel that has none.
		if (control == null && panel.GetComponents<ControlUITV>().Length > 0) {
			control = panel.GetComponent<ControlUITV>();
		}
		// A panel already on the stack moves to the top instead of being listed twice: [bar, A, B]
		// plus A gives [bar, B, A].
		int i = panels.IndexOf(panel);
		if (i >= 0) {
			panels.RemoveAt(i);
			controls.RemoveAt(i);
		}
		panels.Add(panel);
		controls.Add(control);
		Focus();
	}

	public Transform TopPanel()
	{
		// The stack must not be empty.
		return panels[panels.Count - 1].transform;
	}

	public void ClosePanelUITV(GameObject panel)
	{
		// A panel that is not on the stack is ignored, and focus does not change.
		int i = panels.LastIndexOf(panel);
		if (i >= 0) {
			panels.RemoveAt(i);
			controls.RemoveAt(i);
			Focus();
		}
	}

	// Back on a panel with no close button hides it; the bar at the bottom stays.
	public void CloseTopPanel()
	{
		if (panels.Count > 1) {
			GameObject top = panels[panels.Count - 1];
			top.SetActive(false);
			ClosePanelUITV(top);
		}
	}

	public void DeleteAfterPanelUITV(GameObject panel)
	{
		int i = panels.IndexOf(panel);
		if (i >= 0) {
			// Keeps the panel and everything below it: [bar, A, B, C] with A gives [bar, A]. The
			// removed panels are not hidden.
			panels.RemoveRange(i + 1, panels.Count - i - 1);
			controls.RemoveRange(i + 1, controls.Count - i - 1);
			Focus();
		}
	}

	public void ChangeUiInPanel(ControlUITV control)
	{
		if (controls.Count > 0) {
			// Only the top control is replaced; the panel stays.
			controls[controls.Count - 1] = control;
			Focus();
		}
	}

	void Focus()
	{
		ControlUITV top = controls.Count > 0 ? controls[controls.Count - 1] : null;
		// Nothing changes if the top control already has focus.
		if (top == NowShowControlUITV) {
			return;
		}
		if (NowShowControlUITV) {
			NowShowControlUITV.showChooseBtn(false);
		}
		NowShowControlUITV = top;
		if (top) {
			// The new top records the frame it got focus. An empty stack leaves no control
			// focused.
			top.focusFrame = Time.frameCount;
			top.showChooseBtn(true);
		}
	}

	public Transform Spawn(Transform prefab, Transform parent)
	{
		// Clones are matched by Unity's "(Clone)" suffix on the prefab name, and destroyed entries
		// are skipped.
		Transform t = pool.Find(p => p && p.name == prefab.name + "(Clone)");
		if (t) {
			pool.Remove(t);
			// A pooled clone is moved under the new parent before it is shown.
			t.parent = parent;
		} else {
			t = (Instantiate(prefab.gameObject, parent) as GameObject).transform;
		}
		t.gameObject.SetActive(true);
		return t;
	}

	public void Despawn(Transform t)
	{
		t.gameObject.SetActive(false);
		// A clone is listed in the pool only once, however often it is despawned.
		if (!pool.Contains(t)) {
			pool.Add(t);
		}
	}

	public itemRewardPanel InitRewardItem(Transform parent, Vector3 position, rewardInfo reward, int quality)
	{
		GameObject obj = Instantiate(Resources.Load("Prefabs/UI/itemReward"), parent) as GameObject;
		// The position is set in world space, and the scale is reset to 1.
		obj.transform.position = position;
		obj.transform.localScale = Vector3.one;
		itemRewardPanel item = new itemRewardPanel();
		item.Init(obj.transform);
		item.Refresh(GameManager.GetRewardTypeSprite(reward.type, reward.targetid), GameManager.GetRewardTypeName(reward.type, reward.targetid), reward.count, true, 1f, true);
		return item;
	}
}
