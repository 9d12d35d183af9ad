// Stand-in for the Spine runtime: a page of a texture atlas, as TextureLoader takes it.
namespace Spine
{
    public class AtlasPage
    {
    }
}
