/*
 * Shows short toasts and modal dialogs from four templates found under the panel's transform, so
 * Init must run before any notice. Notice01 and NoticeHorse are timed toasts made by Pop. Notice04
 * and NoticeGame01 are dialogs that take the remote through Open and give it back through Close.
 * Each path works in two settings: with a UIControl it uses that pool and focus stack, and without
 * one it uses the start menu. Notice04 keeps one pair of yes/no callbacks, and each new call
 * replaces the pair before it.
 */
using System;
using System.Collections;
using UnityEngine;

public class NoticePanel : PanelBase
{
	private static NoticePanel _instance;
	private Transform notice01;
	private Transform notice04;
	private Transform noticeHorse;
	private Transform noticeGame01;
	private Action yes;
	private Action no;
	private ControlUITV startMenuControl;

	public static NoticePanel GetInstance()
	{
		if (_instance == null) {
			_instance = new NoticePanel();
		}
		return _instance;
	}

	public void Clear()
	{
		_instance = new NoticePanel();
	}

	public void Init()
	{
		notice01 = transform.FindChild("Notice01");
		notice04 = transform.FindChild("Notice04");
		noticeHorse = transform.FindChild("NoticeHorse");
		noticeGame01 = transform.FindChild("NoticeGame01");
		// All templates start hidden, and only clones or timed activations show them.
		notice01.gameObject.SetActive(false);
		notice04.gameObject.SetActive(false);
		noticeHorse.gameObject.SetActive(false);
		noticeGame01.gameObject.SetActive(false);
		// Both Notice04 buttons and the game OK button share OnClick, which tells them apart by
		// object name.
		notice04.FindChild("YesBtn").GetComponent<UIEventListener>().onClick += OnClick;
		notice04.FindChild("NoBtn").GetComponent<UIEventListener>().onClick += OnClick;
		noticeGame01.FindChild("OkBtn").GetComponent<UIEventListener>().onClick += OnClick;
	}

	public void Notice01(string text)
	{
		Pop(notice01, text, 2f);
	}

	public void NoticeHorse(string text, CatInfo cat)
	{
		// The scrolling notice stays for 8 seconds.
		Transform t = Pop(noticeHorse, text, 8f);
		TweenPosition tween = t.FindChild("Label").GetComponent<TweenPosition>();
		tween.from = new Vector3(600, 0);
		tween.to = new Vector3(-600, 0);
		// The tween is reset before playing, so each notice scrolls its label again from x = 600
		// to x = -600.
		tween.ResetToBeginning();
		tween.PlayForward();
	}

	// A copy of the template from UIControl's pool that WaitDespawn returns after its time; in the
	// start scene (no UIControl) the template itself, hidden after its time.
	Transform Pop(Transform template, string text, float time)
	{
		Transform t = template;
		if (UIControl.GetInstance()) {
			t = UIControl.GetInstance().Spawn(template, transform);
			// The clone's WaitDespawn is given the display time in seconds.
			t.GetComponent<WaitDespawn>().time = time;
		} else {
			t.gameObject.SetActive(true);
			// Without UIControl the template itself is shown. A second toast before the first one
			// ends rewrites the same label, and the first coroutine still hides it at its own
			// time.
			transform.GetComponent<MonoComponent>().StartCoroutine(Hide(t.gameObject, time));
		}
		t.FindChild("Label").GetComponent<UILabel>().text = text;
		return t;
	}

	IEnumerator Hide(GameObject obj, float time)
	{
		yield return new WaitForSeconds(time);
		obj.SetActive(false);
	}

	public void Notice04(Action yes, Action no, string text, CostType costType = CostType.FREE, int cost = 0, bool showCancel = true)
	{
		this.yes = yes;
		this.no = no;
		notice04.FindChild("Label").GetComponent<UILabel>().text = text;
		Transform price = notice04.FindChild("cost");
		// The cost row is hidden for CostType.FREE. The icon sprite is the lower-cased cost type
		// name, as in the shop.
		price.gameObject.SetActive(costType != CostType.FREE);
		price.FindChild("icon").GetComponent<UISprite>().spriteName = costType.ToString().ToLower();
		price.FindChild("Label").GetComponent<UILabel>().text = cost.ToString();
		Transform noBtn = notice04.FindChild("NoBtn");
		noBtn.gameObject.SetActive(showCancel);
		TVBtn yesBtn = notice04.FindChild("YesBtn").GetComponent<TVBtn>();
		// When cancel is hidden, Yes is the only button the remote can reach.
		Open(notice04, showCancel ? new TVBtn[] { yesBtn, noBtn.GetComponent<TVBtn>() } : new TVBtn[] { yesBtn });
	}

	public void NoticeGame01(CatInfo cat, int wins)
	{
		noticeGame01.FindChild("Label").GetComponent<UILabel>().text = cat.catname + "赢了" + wins + "局";
		Open(noticeGame01, new TVBtn[] { noticeGame01.FindChild("OkBtn").GetComponent<TVBtn>() });
	}

	// A dialog takes the remote while open: on UIControl's stack, or in the start scene from StartMenu.
	void Open(Transform dialog, TVBtn[] btns)
	{
		ControlUITV control = dialog.GetComponent<ControlUITV>();
		control.refreshButtonsTable(btns, btns.Length, btns.Length, 1, 0, 0);
		if (UIControl.GetInstance()) {
			dialog.gameObject.SetActive(true);
			UIControl.GetInstance().AddPanelUITV(dialog.gameObject, control);
		} else if (StartMenu.GetInstance()) {
			if (!dialog.gameObject.activeSelf) {
				// The start menu's current control is recorded only when the dialog is not already
				// open, so reopening it never records the dialog itself as the one to go back to.
				startMenuControl = StartMenu.GetInstance().controlTV;
			}
			dialog.gameObject.SetActive(true);
			StartMenu.GetInstance().ChangeTVControl(dialog.gameObject);
		}
	}

	void Close(Transform dialog)
	{
		dialog.gameObject.SetActive(false);
		if (UIControl.GetInstance()) {
			UIControl.GetInstance().ClosePanelUITV(dialog.gameObject);
		} else if (StartMenu.GetInstance() && startMenuControl) {
			// In the start scene, focus goes back to the recorded control, and it stays where it
			// is if none was recorded.
			StartMenu.GetInstance().ChangeTVControl(startMenuControl.gameObject);
		}
	}

	void OnClick(GameObject obj)
	{
		// The dialog closes before its callback runs, so a callback may open the next dialog.
		if (obj.name == "YesBtn") {
			Close(notice04);
			if (yes != null) {
				yes();
			}
		}
		if (obj.name == "NoBtn") {
			Close(notice04);
			if (no != null) {
				no();
			}
		}
		if (obj.name == "OkBtn") {
			Close(noticeGame01);
		}
	}
}
