// Stand-in for the Unity engine: Renderer, the base of the components that draw a mesh or sprite.
// It holds its materials and sorting and draws nothing. Reading material gives this renderer its own
// copy of the shared material, as Unity does.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        private Material[] m_SharedMaterials = new Material[0];
        private bool m_Instanced;
        private bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";

        public virtual Bounds bounds
        {
            // A zero-size box at the position in this stub; Unity bounds the drawn geometry in
            // world space.
            get { return new Bounds(transform.position, Vector3.zero); }
        }

        public Material sharedMaterial
        {
            get { return m_SharedMaterials.Length > 0 ? m_SharedMaterials[0] : null; }
            set
            {
                if (m_SharedMaterials.Length == 0)
                    m_SharedMaterials = new Material[1];
                m_SharedMaterials[0] = value;
                m_Instanced = false;
            }
        }

        public Material[] sharedMaterials
        {
            get { return (Material[])m_SharedMaterials.Clone(); }
            set { m_SharedMaterials = value != null ? (Material[])value.Clone() : new Material[0]; m_Instanced = false; }
        }

        public Material material
        {
            get
            {
                Instance();
                return sharedMaterial;
            }
            set { sharedMaterial = value; m_Instanced = true; }
        }

        public Material[] materials
        {
            get
            {
                Instance();
                return sharedMaterials;
            }
            set { sharedMaterials = value; m_Instanced = true; }
        }

        private void Instance()
        {
            if (m_Instanced)
                return;
            m_Instanced = true;
            if (m_SharedMaterials.Length == 0)
                m_SharedMaterials = new[] { new Material(Shader.Find("Standard")) };
            for (int i = 0; i < m_SharedMaterials.Length; i++)
            {
                if (m_SharedMaterials[i] == null)
                    continue;
                Material copy = new Material(m_SharedMaterials[i]);
                copy.name = m_SharedMaterials[i].name + " (Instance)";
                m_SharedMaterials[i] = copy;
            }
        }
    }
}
