using UnityEngine;

public class CatListPanel : PlainPanel
{
	private static CatListPanel _instance;

	public GameObject chooseOperation;

	public CatListPanel() : base ("CatListPanel")
	{
	}

	public static CatListPanel GetInstance()
	{
		if (_instance == null) {
			_instance = new CatListPanel ();
		}
		return _instance;
	}

	public void Clear()
	{
		_instance = new CatListPanel ();
	}
}
