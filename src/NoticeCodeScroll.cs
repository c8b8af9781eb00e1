/*
 * Scrolls a notice label page by page through a UIScrollBar, easing its value toward a target.
 * Init finds the scroll parts, hooks Update onto the MonoComponent once and binds the TV up and
 * down actions. showlabel must run after the label text is set, because it derives page size and
 * step from the label height. The page actions only set willToValue and pageIndex, and Update then
 * moves scro.value toward that target by sudu each frame.
 */
using UnityEngine;

public class NoticeCodeScroll : PanelBase
{
	private GameObject UpBtn;
	private GameObject DownBtn;
	private GameObject scrollbar;
	private GameObject scrollView;


	protected UIScrollBar scro;

	private bool isfirstopen = true;
	protected int pageIndex = 0;
	/// <summary>
	/// -1 means no target yet, so Update does nothing until a page action sets one.
	/// </summary>
	protected float  willToValue = -1;

	private UILabel labelNotice;

	private float  suduy = 10;
	protected float  sudu = 0.01f;
	/// <summary>
	/// -1 marks text short enough for one page, which turns paging off.
	/// </summary>
	protected float  onePageValue = -1;

	private MonoComponent mono;

	public void Init()
	{
		if (transform == null) {
			return;
		}

		if (transform.FindChild ("Scroll View")) {
			scrollView = transform.FindChild ("Scroll View").gameObject;
		}
		if (transform.FindChild ("scrollbar")) {
			scrollbar = transform.FindChild ("scrollbar").gameObject;
		}
		if (scrollbar.transform.FindChild ("Sprite_s")) {
			scro = scrollbar.transform.FindChild ("Sprite_s").GetComponent<UIScrollBar> ();
		}
		if (transform.GetComponent<MonoComponent> ()) {
			mono = transform.GetComponent<MonoComponent> ();
		}

		if (mono != null && isfirstopen) {
			mono.OnUpdate += Update;
			isfirstopen = false;
		}

		transform.GetComponent<ControlUITV> ().upAction = upPageBtn;
		transform.GetComponent<ControlUITV> ().downAction = downPageBtn;
	}

	public void showlabel(float su)
	{
		if (transform == null) {
			return;
		}

		suduy = su;

		if (labelNotice == null) {
			labelNotice = transform.FindChild ("Scroll View/content01").GetComponent<UILabel> ();
		}

		// For height 810, onePageValue is 270/540 = 0.5, so pages land at 0, 0.5 and 1; with su
		// 10, the step sudu is 10/810, about 0.012 of the bar per frame.
		if (labelNotice.height <= 280) {
			onePageValue = -1;
		} else {
			onePageValue = 270f/(labelNotice.height - 270f);

		}

		sudu = suduy / labelNotice.height;

		pageIndex = 0;
		willToValue = -1;
		if (scro != null) {
			scro.value = 0;
		}

	}

	void upPageBtn(System.Object obj)
	{
		if (scro != null && onePageValue !=-1) {
			if (pageIndex <= 1) {
				willToValue = 0;
				pageIndex = 0;
			} else if (pageIndex - 1 <= 0) {
				willToValue = 0;
				pageIndex = 0;
			} else {
				willToValue = (pageIndex - 1) * onePageValue;
				pageIndex = pageIndex - 1;
			}
		}
	}

	void downPageBtn(System.Object obj)
	{
		if (scro != null && onePageValue !=-1) {
			if (scro.value >= 1) {
				willToValue = 1;
			} else {
				if (willToValue >= 1) {
					willToValue = 1;
				} else {
					// The last page clamps to 1; with 0.4 per page, index 2 goes to 0.8, and the
					// next step would be 1.2, so the target becomes 1.
					if ((pageIndex + 1) * onePageValue >= 1 && willToValue < 1)
					{
						willToValue = 1;
						pageIndex = pageIndex +  1;
					}
					else if ((pageIndex + 1) * onePageValue < 1)
					{
						willToValue =(pageIndex + 1) * onePageValue;
						pageIndex = pageIndex +  1;
					}


				}
			}
		}
	}

	void Update(float dite)
	{
		if (scro != null && onePageValue !=-1 && willToValue != -1) {
			if (scro.value < willToValue) {
				// Moves by sudu and snaps once within one step, so the value stops exactly on the
				// target.
				if (willToValue - scro.value >= sudu) {
					scro.value += sudu;
				} else {
					scro.value = willToValue;
				}
			} else if (scro.value > willToValue) {
				if (scro.value - willToValue >= sudu) {
					scro.value -= sudu;
				} else {
					scro.value = willToValue;
				}
			}
		}
	}
}
