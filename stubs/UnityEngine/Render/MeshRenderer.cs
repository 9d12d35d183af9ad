// Stand-in for the Unity engine: MeshRenderer, drawing the mesh of its MeshFilter (nothing is drawn).
namespace UnityEngine
{
    public class MeshRenderer : Renderer
    {
    }
}
