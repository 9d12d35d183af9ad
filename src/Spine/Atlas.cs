/*
 * Texture wrap modes and the loader contract for atlas pages.
 */
namespace Spine
{
	public enum TextureWrap
	{
		MirroredRepeat,
		ClampToEdge,
		Repeat
	}

	public interface TextureLoader
	{
		void Load(AtlasPage page, string path);

		void Unload(object texture);
	}
}
