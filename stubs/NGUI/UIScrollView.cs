// Stands in for NGUI's UIScrollView: only its vertical scroll bar, made on the same object when none is wired.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	public UIProgressBar verticalScrollBar;

	void Awake()
	{
		if (verticalScrollBar == null) verticalScrollBar = gameObject.AddComponent<UIScrollBar>();
	}

	public void ResetPosition() { }
}
