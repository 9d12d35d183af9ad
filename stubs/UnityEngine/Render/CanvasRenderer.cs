// Stand-in for the Unity engine: CanvasRenderer, holding the colour and alpha a UI element is drawn with.
namespace UnityEngine
{
    [DisallowMultipleComponent]
    public sealed class CanvasRenderer : Component
    {
        private Color m_Color = Color.white;

        public bool cull { get; set; }
        public bool cullTransparentMesh { get; set; }
        public int materialCount { get; set; }

        public void SetColor(Color color) { m_Color = color; }

        public Color GetColor() { return m_Color; }

        public void SetAlpha(float alpha) { m_Color.a = alpha; }

        public float GetAlpha() { return m_Color.a; }

        public void Clear() { }
    }
}
