using UnityEngine;

public class PanelBase
{
	public Transform transform;

	public GameObject gameObject
	{
		get { return transform.gameObject; }
	}

	public virtual void Show(bool b)
	{
		transform.gameObject.SetActive(b);
		// Panels register their balance labels in Init, just before their first Show.
		if (b) {
			AccountPanel.GetInstance().RefMoney();
		}
	}
}
