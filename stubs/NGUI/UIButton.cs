// Stands in for NGUI's UIButton: runs its onClick list when the object gets the OnClick message.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();
	public string normalSprite;
	public bool isEnabled = true;

	void OnClick()
	{
		if (isEnabled) EventDelegate.Execute(onClick);
	}
}
