/*
 * Loads an atlas page's texture from a path and unloads it afterwards.
 */
namespace Spine {
	public interface TextureLoader {
		void Load (AtlasPage page, string path);
		void Unload (object texture);
	}
}
