// Stands in for NGUI's UILabel: holds its text; height follows the text wrapped at width (overflow ignored).
public class UILabel : UIWidget
{
	public string text = "";
	public int fontSize = 20;
	public int spacingY;

	public UILabel()
	{
		mWidth = 400;
	}

	// Lines after wrapping at width: a CJK (non-ASCII) character is fontSize wide, an ASCII one fontSize/2.
	public override int height
	{
		get
		{
			int lines = 0;
			foreach (string line in (text ?? "").Split('\n'))
			{
				float x = 0f;
				lines++;
				foreach (char c in line)
				{
					float w = c < 128 ? fontSize / 2f : fontSize;
					if (x > 0f && x + w > width)
					{
						lines++;
						x = 0f;
					}
					x += w;
				}
			}
			return lines * (fontSize + spacingY);
		}
	}
}
