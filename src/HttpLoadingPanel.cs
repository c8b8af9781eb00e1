/*
 * Lazy singleton panel whose Init only stores the transform GameManager finds for it.
 */
using UnityEngine;

public class HttpLoadingPanel : PanelBase
{
	private static HttpLoadingPanel _instance;

	public static HttpLoadingPanel GetInstance()
	{
		if (_instance == null) {
			_instance = new HttpLoadingPanel();
		}
		return _instance;
	}

	public void Init(Transform t)
	{
		transform = t;
	}
}
