/*
 * Passes each frame's Update, with its delta time in seconds, to whatever OnUpdate holds.
 */
using System;
using UnityEngine;

public class MonoComponent : MonoBehaviour
{
	public Action<float> OnUpdate;

	void Update()
	{
		if (OnUpdate != null) {
			OnUpdate(Time.deltaTime);
		}
	}
}
