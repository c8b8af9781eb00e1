/*
 * UI widget references for one feed entry: name, increase and cost.
 */
using UnityEngine;

internal struct HouseFeedContent
{
	public UILabel nameLabel;
	public UILabel upLabel;
	public UISprite costSprite;
	public UILabel costLabel;
}
