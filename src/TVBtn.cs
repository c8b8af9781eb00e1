/*
 * Per-button remote settings and callbacks. Choose shows or hides every direct child named
 * "choose" to mark the selection.
 */
using System;
using UnityEngine;

public class TVBtn : MonoBehaviour
{
	public int btnIndex;
	public bool isScrollViewBTN;
	public bool canEndToEnd = true;
	public bool touchToOnClick = true;
	public Action<object> tvonclick;
	public Action<object> tvonchoose;

	public void Choose(bool b)
	{
		foreach (Transform t in transform) {
			if (t.name == "choose") {
				t.gameObject.SetActive(b);
			}
		}
	}
}
