using UnityEngine;

public class MagicShopItem
{
	public Transform transform;

	public void Init()
	{
		throw new System.NotImplementedException ();
	}

	public void Hide()
	{
		transform.gameObject.SetActive (false);
	}

	public void Reset(Mystery m)
	{
		throw new System.NotImplementedException ();
	}

	public void RefInfo(Mystery m)
	{
		throw new System.NotImplementedException ();
	}
}
