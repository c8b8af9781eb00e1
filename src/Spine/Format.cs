/*
 * Pixel formats an atlas page can declare for its texture.
 */
namespace Spine {
	public enum Format {
		Alpha, Intensity, LuminanceAlpha, RGB565, RGBA4444, RGB888, RGBA8888
	}
}
