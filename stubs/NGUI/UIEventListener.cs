// Stands in for NGUI's UIEventListener: calls onClick with its object when the object gets the OnClick message.
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);

	public VoidDelegate onClick;

	void OnClick()
	{
		if (onClick != null) onClick(gameObject);
	}

	public static UIEventListener Get(GameObject go)
	{
		return go.GetComponent<UIEventListener>();
	}
}
