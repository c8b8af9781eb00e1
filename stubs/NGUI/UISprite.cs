// Stands in for NGUI's UISprite: the name of the atlas sprite it shows and its fill amount.
public class UISprite : UIWidget
{
	public string spriteName;
	public float fillAmount = 1f;
}
