/*
 * Moves a highlight over a grid of TVBtn with the arrow keys or a remote, and presses or closes
 * with Enter and Back. Only the control in focus acts: the one UIControl reports as shown, or any
 * enabled control when there is no UIControl. The grid comes from refreshButtonsTable, or else is
 * collected from child buttons as a single row. Move steps through it row by row, hands focus to
 * upControl above the top row, wraps only for buttons marked canEndToEnd and skips hidden buttons.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ControlUITV : MonoBehaviour
{
	public enum enterKey
	{
		Back,
		Enter
	}

	public TVBtn nowBtn;
	/// <summary>
	/// Takes the focus when Up leaves the top row.
	/// </summary>
	public ControlUITV upControl;
	/// <summary>
	/// When set, an arrow action receives the chosen button instead of running the default move.
	/// </summary>
	public Action<object> upAction;
	public Action<object> downAction;
	public Action<object> leftAction;
	public Action<object> rightAction;
	/// <summary>
	/// Called on every frame this control has focus, before keys are read.
	/// </summary>
	public Action updata;

	private TVBtn[] btns;
	private int count;
	private int column;
	/// <summary>
	/// While set, only Enter and Back are read, and they go to outKeyHandler.
	/// </summary>
	private bool outKey;
	private Action<enterKey> outKeyHandler;
	internal int focusFrame;

	public void refreshButtonsTable(TVBtn[] btns, int count, int column, int row, int chooseIndex, int unused)
	{
		if (nowBtn) {
			nowBtn.Choose(false);
		}
		this.btns = btns;
		this.count = count;
		this.column = column;
		for (int i = 0; i < count; i++) {
			btns[i].btnIndex = i + 1;
		}
		// chooseIndex must be below count; row and the last argument are not read. An empty table
		// leaves nothing chosen.
		nowBtn = count > 0 ? btns[chooseIndex] : null;
		if (nowBtn && HasFocus()) {
			nowBtn.Choose(true);
		}
	}

	// A table of the buttons at these paths under the control, in rows of column, the first chosen.
	public void refreshButtonsTable(int column, params string[] paths)
	{
		TVBtn[] table = new TVBtn[paths.Length];
		for (int i = 0; i < paths.Length; i++) {
			table[i] = transform.FindChild(paths[i]).GetComponent<TVBtn>();
		}
		// Rows round up: five paths in a column width of 2 make 3 rows.
		refreshButtonsTable(table, table.Length, column, (table.Length + column - 1) / column, 0, 0);
	}

	// Without a table from refreshButtonsTable, the buttons under this control form one row.
	TVBtn[] Table()
	{
		// The collected list is not stored, so each call sees the current children.
		if (btns == null) {
			List<TVBtn> list = new List<TVBtn>();
			Collect(transform, list);
			for (int i = 0; i < list.Count; i++) {
				list[i].btnIndex = i + 1;
			}
			count = column = list.Count;
			return list.ToArray();
		}
		return btns;
	}

	void Collect(Transform parent, List<TVBtn> list)
	{
		foreach (Transform t in parent) {
			// A child with its own control belongs, with everything below it, to that control.
			if (t.GetComponents<ControlUITV>().Length > 0) {
				continue;
			}
			list.AddRange(t.GetComponents<TVBtn>());
			Collect(t, list);
		}
	}

	public void showChooseBtn(bool b)
	{
		if (nowBtn) {
			nowBtn.Choose(b);
		}
	}

	public void ChangeChooseBtn(TVBtn btn)
	{
		if (nowBtn) {
			nowBtn.Choose(false);
		}
		nowBtn = btn;
		btn.Choose(true);
		if (btn.tvonchoose != null) {
			btn.tvonchoose(btn);
		}
	}

	public void ChangeChooseBtn(int row, int col)
	{
		TVBtn[] table = Table();
		// Rows and columns count from 1: row 2, column 3 in a column width of 5 is index 7; cells
		// out of range are ignored.
		int i = (row - 1) * column + col - 1;
		if (i >= 0 && i < count) {
			ChangeChooseBtn(table[i]);
		}
	}

	public void SetOutKeyUI(bool b, object ui)
	{
		outKey = b;
		// A ui that is not an Action<enterKey> leaves no handler.
		outKeyHandler = ui as Action<enterKey>;
	}

	// A key pressed in the frame focus arrives belongs to the control that had it.
	void OnEnable()
	{
		focusFrame = Time.frameCount;
	}

	bool HasFocus()
	{
		// When a UIControl exists, only the control it reports as shown has focus.
		return UIControl.GetInstance() ? UIControl.NowShowControlUITV == this : enabled;
	}

	void Move(int dr, int dc)
	{
		TVBtn[] table = Table();
		if (count == 0) {
			return;
		}
		int i = Array.IndexOf(table, nowBtn);
		// A chosen button outside the table is replaced by the first one.
		if (i < 0 || i >= count) {
			ChangeChooseBtn(table[0]);
			return;
		}
		int rows = (count + column - 1) / column;
		bool wrap = nowBtn.canEndToEnd;
		// Buttons that are not shown are stepped over.
		for (int n = 0; n < count; n++) {
			int r = i / column + dr;
			int c = i % column + dc;
			if (r < 0 && upControl) {
				UIControl.GetInstance().ChangeUiInPanel(upControl);
				return;
			}
			// Leaving the grid stops the move unless the chosen button wraps: right from the last
			// column then returns to column 0 of the same row.
			if (r < 0 || r >= rows || c < 0 || c >= column) {
				if (!wrap) {
					return;
				}
				r = (r + rows) % rows;
				c = (c + column) % column;
			}
			i = r * column + c;
			if (i >= count) {
				if (dc > 0) {
					if (!wrap) {
						return;
					}
					// On a short last row, moving right past its end wraps to the row's first
					// cell.
					i = r * column;
				} else {
					// Otherwise the move lands on the last button: with 7 buttons in columns of 3,
					// Down from index 4 gives 7, so index 6 is chosen.
					i = count - 1;
				}
			}
			// A hidden target becomes the new start and the step repeats, at most count times.
			if (table[i].gameObject.activeInHierarchy) {
				ChangeChooseBtn(table[i]);
				return;
			}
		}
	}

	void Arrow(Action<object> action, int dr, int dc)
	{
		if (action != null) {
			action(nowBtn);
		} else {
			Move(dr, dc);
		}
	}

	void Update()
	{
		if (!HasFocus()) {
			return;
		}
		if (updata != null) {
			updata();
		}
		// Everything below is skipped on the enabling frame; updata above has still run.
		if (Time.frameCount == focusFrame) {
			return;
		}
		bool ok = Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(GameManager.DPAD_CENTER) || Input.GetKeyDown(KeyCode.JoystickButton0);
		bool back = Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.JoystickButton1);
		if (outKey) {
			if (ok || back) {
				// Enter wins when both keys are pressed.
				outKeyHandler(ok ? enterKey.Enter : enterKey.Back);
			}
			return;
		}
		// One action per frame, checked in this order.
		if (Input.GetKeyDown(KeyCode.UpArrow)) {
			Arrow(upAction, -1, 0);
		} else if (Input.GetKeyDown(KeyCode.DownArrow)) {
			Arrow(downAction, 1, 0);
		} else if (Input.GetKeyDown(KeyCode.LeftArrow)) {
			Arrow(leftAction, 0, -1);
		} else if (Input.GetKeyDown(KeyCode.RightArrow)) {
			Arrow(rightAction, 0, 1);
		} else if (ok && nowBtn) {
			if (nowBtn.tvonclick != null) {
				nowBtn.tvonclick(nowBtn);
			} else {
				// Without a tvonclick, the button's own OnClick handler receives the message.
				nowBtn.gameObject.SendMessage("OnClick");
			}
		} else if (back) {
			Transform close = FindCloseBtn();
			if (close) {
				close.gameObject.SendMessage("OnClick");
			} else if (UIControl.GetInstance()) {
				// When no close button is found, the top panel is closed through UIControl.
				UIControl.GetInstance().CloseTopPanel();
			}
		}
	}

	// The nearest child of the focused panel (a control may sit inside it) named CloseBtn, CloseBtn2,
	// closebtn, ..., Close, or a dialog's NoBtn, searched level by level.
	Transform FindCloseBtn()
	{
		List<Transform> queue = new List<Transform>();
		queue.Add(UIControl.GetInstance() ? UIControl.GetInstance().TopPanel() : transform);
		for (int i = 0; i < queue.Count; i++) {
			foreach (Transform t in queue[i]) {
				string name = t.name.ToLower();
				// Names are compared in lower case, so CloseBtn2, closebtn and NoBtn all match;
				// the first match at the shallowest level wins.
				if (name.StartsWith("closebtn") || name == "close" || name == "nobtn") {
					return t;
				}
				queue.Add(t);
			}
		}
		return null;
	}
}
