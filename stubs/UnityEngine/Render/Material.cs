// Stand-in for the Unity engine: Material. It holds the shader and the property values set on it
// (by name or by Shader.PropertyToID) and draws nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        private readonly Dictionary<string, object> m_Properties = new Dictionary<string, object>();
        private int m_RenderQueue = -1;

        private Material() { }

        public Material(Shader shader)
        {
            this.shader = shader;
            name = shader != null ? shader.name : "";
        }

        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            m_RenderQueue = source.m_RenderQueue;
            CopyPropertiesFromMaterial(source);
        }

        public Shader shader { get; set; }

        public int renderQueue
        {
            get { return m_RenderQueue >= 0 ? m_RenderQueue : (shader != null ? shader.renderQueue : 2000); }
            set { m_RenderQueue = value; }
        }

        public Color color
        {
            get { return GetColor("_Color"); }
            set { SetColor("_Color", value); }
        }

        public Texture mainTexture
        {
            get { return GetTexture("_MainTex"); }
            set { SetTexture("_MainTex", value); }
        }

        public Vector2 mainTextureOffset
        {
            get { return GetTextureOffset("_MainTex"); }
            set { SetTextureOffset("_MainTex", value); }
        }

        public Vector2 mainTextureScale
        {
            get { return GetTextureScale("_MainTex"); }
            set { SetTextureScale("_MainTex", value); }
        }

        private T Get<T>(string name, T fallback)
        {
            object value;
            return m_Properties.TryGetValue(name, out value) && value is T ? (T)value : fallback;
        }

        // The shader is not known, so it is taken to have every property.
        public bool HasProperty(string name) { return true; }
        public bool HasProperty(int nameID) { return true; }

        public void SetFloat(string name, float value) { m_Properties[name] = value; }
        public void SetFloat(int nameID, float value) { SetFloat(Shader.IDToProperty(nameID), value); }
        public float GetFloat(string name) { return Get(name, 0f); }
        public float GetFloat(int nameID) { return GetFloat(Shader.IDToProperty(nameID)); }

        public void SetInt(string name, int value) { SetFloat(name, value); }
        public void SetInt(int nameID, int value) { SetFloat(nameID, value); }
        public int GetInt(string name) { return (int)GetFloat(name); }
        public int GetInt(int nameID) { return (int)GetFloat(nameID); }

        public void SetColor(string name, Color value) { m_Properties[name] = value; }
        public void SetColor(int nameID, Color value) { SetColor(Shader.IDToProperty(nameID), value); }
        public Color GetColor(string name) { return Get(name, Color.white); }
        public Color GetColor(int nameID) { return GetColor(Shader.IDToProperty(nameID)); }

        public void SetVector(string name, Vector4 value) { m_Properties[name] = value; }
        public void SetVector(int nameID, Vector4 value) { SetVector(Shader.IDToProperty(nameID), value); }
        public Vector4 GetVector(string name) { return Get(name, Vector4.zero); }
        public Vector4 GetVector(int nameID) { return GetVector(Shader.IDToProperty(nameID)); }

        public void SetTexture(string name, Texture value) { m_Properties[name] = value; }
        public void SetTexture(int nameID, Texture value) { SetTexture(Shader.IDToProperty(nameID), value); }
        public Texture GetTexture(string name) { return Get<Texture>(name, null); }
        public Texture GetTexture(int nameID) { return GetTexture(Shader.IDToProperty(nameID)); }

        public void SetTextureOffset(string name, Vector2 value) { m_Properties[name + "_Offset"] = value; }
        public Vector2 GetTextureOffset(string name) { return Get(name + "_Offset", Vector2.zero); }
        public void SetTextureScale(string name, Vector2 value) { m_Properties[name + "_Scale"] = value; }
        public Vector2 GetTextureScale(string name) { return Get(name + "_Scale", Vector2.one); }

        public void CopyPropertiesFromMaterial(Material mat)
        {
            foreach (KeyValuePair<string, object> pair in mat.m_Properties)
                m_Properties[pair.Key] = pair.Value;
        }
    }
}
