/*
 * Ways a Spine image blends with what lies beneath it.
 */
namespace Spine {
	public enum BlendMode {
		normal, additive, multiply, screen
	}
}
