/*
 * Lazy singleton whose Despawn only deactivates the given object's GameObject; Init does nothing.
 */
using UnityEngine;

public class FxManager
{
	private static FxManager _instance;

	public static FxManager GetInstance()
	{
		if (_instance == null) {
			_instance = new FxManager();
		}
		return _instance;
	}

	public void Init()
	{
	}

	public void Despawn(Transform t)
	{
		t.gameObject.SetActive(false);
	}
}
