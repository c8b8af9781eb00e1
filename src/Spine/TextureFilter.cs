/*
 * Texture sampling filters, plain and mipmapped, that an atlas page can request.
 */
namespace Spine {
	public enum TextureFilter {
		Nearest, Linear, MipMap, MipMapNearestNearest, MipMapLinearNearest, MipMapNearestLinear, MipMapLinearLinear
	}
}
