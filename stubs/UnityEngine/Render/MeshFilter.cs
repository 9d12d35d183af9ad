// Stand-in for the Unity engine: MeshFilter, holding the mesh a MeshRenderer draws. Reading mesh gives
// this filter its own mesh when it has none.
namespace UnityEngine
{
    public sealed class MeshFilter : Component
    {
        private Mesh m_Mesh;

        public Mesh sharedMesh
        {
            get { return m_Mesh; }
            set { m_Mesh = value; }
        }

        public Mesh mesh
        {
            get
            {
                if (m_Mesh == null)
                    m_Mesh = new Mesh();
                return m_Mesh;
            }
            set { m_Mesh = value; }
        }
    }
}
