/*
 * Base for simple prefab panels. The first Show runs Init, which builds the view once and wires
 * CloseBtn, and every show pushes the panel on UIControl's focus stack.
 */
using UnityEngine;

/// <summary>
/// A panel made from "Prefabs/UI/<Name>/<Name>" under Common on first show, closed by its CloseBtn.
/// </summary>
public class PlainPanel : PanelBase
{
	public bool hasInit;

	private string path;

	public PlainPanel(string name)
	{
		path = "Prefabs/UI/" + name + "/" + name;
	}

	public virtual void Init()
	{
		// The flag lets Init run only once, even when both Show and a subclass call it.
		if (!hasInit) {
			hasInit = true;
		}
		else {
			return;
		}
		// A view already set by a subclass is kept. Otherwise the prefab is made under Common at
		// the origin.
		if (transform == null) {
			GameObject panel = GameObject.Instantiate (Resources.Load (path) as GameObject, UIControl.GetInstance ().Common) as GameObject;
			panel.transform.localPosition = Vector3.zero;
			panel.transform.localScale = Vector3.one;
			transform = panel.transform;
		}
		Transform close = transform.FindChild ("CloseBtn");
		close.GetComponent<UIEventListener> ().onClick += OnClick;
		transform.GetComponent<ControlUITV> ().refreshButtonsTable (1, "CloseBtn");
	}

	public override void Show(bool b)
	{
		if (b && !hasInit) {
			Init ();
		}
		base.Show (b);
		if (b) {
			// AddPanelUITV finds the panel's own control. Show(false) alone leaves the panel on
			// the stack, and only OnClick pops it.
			UIControl.GetInstance ().AddPanelUITV (gameObject);
		}
	}

	protected virtual void OnClick(GameObject obj)
	{
		if (obj.name == "CloseBtn") {
			Show (false);
			UIControl.GetInstance ().ClosePanelUITV (gameObject);
		}
	}
}
