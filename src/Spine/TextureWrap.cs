/*
 * How texture coordinates beyond the edge wrap: mirrored, clamped or repeated.
 */
namespace Spine {
	public enum TextureWrap {
		MirroredRepeat, ClampToEdge, Repeat
	}
}
