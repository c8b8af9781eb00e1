/*
 * Fills one reward item view under the Transform bound by Init, which must run first. Refresh sets
 * the icon's sprite and uniform scale, then the name label and an x-prefixed count label, each
 * shown or hidden by its flag.
 */
using UnityEngine;

public class itemRewardPanel
{
	public Transform transform;

	public void Init(Transform t)
	{
		transform = t;
	}

	public void Refresh(nguisprite sprite, string name, int count, bool showName, float iconScale, bool showCount)
	{
		UISprite icon = transform.FindChild("icon").GetComponent<UISprite>();
		icon.spriteName = sprite.spritename;
		icon.transform.localScale = new Vector3(iconScale, iconScale, 1);
		UILabel nameLabel = transform.FindChild("name").GetComponent<UILabel>();
		nameLabel.text = name;
		nameLabel.gameObject.SetActive(showName);
		UILabel countLabel = transform.FindChild("count").GetComponent<UILabel>();
		// For example, count 3 displays as x3.
		countLabel.text = "x" + count;
		countLabel.gameObject.SetActive(showCount);
	}
}
