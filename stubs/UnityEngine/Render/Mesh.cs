// Stand-in for the Unity engine: Mesh, holding its vertices, uvs and triangles; bounds are worked out
// from the vertices.
namespace UnityEngine
{
    public sealed class Mesh : Object
    {
        private Vector3[] m_Vertices = new Vector3[0];

        public Mesh() { }

        public Vector3[] vertices
        {
            get { return (Vector3[])m_Vertices.Clone(); }
            set { m_Vertices = value != null ? (Vector3[])value.Clone() : new Vector3[0]; }
        }

        public Vector2[] uv { get; set; } = new Vector2[0];
        public Vector3[] normals { get; set; } = new Vector3[0];
        public int[] triangles { get; set; } = new int[0];
        public Bounds bounds { get; set; }

        public void RecalculateBounds()
        {
            if (m_Vertices.Length == 0)
            {
                bounds = new Bounds(Vector3.zero, Vector3.zero);
                return;
            }
            Vector3 min = m_Vertices[0], max = m_Vertices[0];
            foreach (Vector3 v in m_Vertices)
            {
                min = Vector3.Min(min, v);
                max = Vector3.Max(max, v);
            }
            bounds = new Bounds((min + max) * 0.5f, max - min);
        }

        /// <summary>
        /// Every normal is set to Vector3.back in this stub, whatever the triangles; Unity works
        /// normals out from the triangles.
        /// </summary>
        public void RecalculateNormals()
        {
            var n = new Vector3[m_Vertices.Length];
            for (int i = 0; i < n.Length; i++)
                n[i] = Vector3.back;
            normals = n;
        }
    }
}
