// Stands in for NGUI's UIInput: a text field's value (runs onChange when it changes), selected state, typing while selected.
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public List<EventDelegate> onChange = new List<EventDelegate>();
	public bool isSelected;
	private string mValue = "";

	public string value
	{
		get { return mValue; }
		set
		{
			if (value == null) value = "";
			if (mValue == value) return;
			mValue = value;
			EventDelegate.Execute(onChange);
		}
	}

	void Update()
	{
		if (!isSelected) return;
		foreach (char c in Input.inputString)
			value = c == '\b' ? (mValue.Length > 0 ? mValue.Substring(0, mValue.Length - 1) : "") : mValue + c;
	}
}
