// Stand-in for the Spine Unity runtime: builds a skeleton's mesh; here it draws nothing.
namespace Spine.Unity
{
    public class MeshGenerator
    {
    }
}
