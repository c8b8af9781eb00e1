// Stands in for NGUI's UIWidget: the base of labels and sprites, holding colour, size and depth.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int depth;
	protected int mWidth = 100;
	protected int mHeight = 100;

	public virtual int width { get { return mWidth; } set { mWidth = value; } }

	public virtual int height { get { return mHeight; } set { mHeight = value; } }

	public float alpha { get { return color.a; } set { color.a = value; } }

	public virtual void MakePixelPerfect() { }
}
