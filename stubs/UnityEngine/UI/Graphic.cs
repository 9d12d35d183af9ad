// Stand-in for the Unity engine: Graphic, the base of the UI elements that show something. It holds
// its colour and material and draws nothing.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// A colour change here triggers no redraw, unlike Unity's Graphic, which marks its vertices
    /// dirty.
    /// </summary>
    [DisallowMultipleComponent]
    [RequireComponent(typeof(RectTransform))]
    [RequireComponent(typeof(CanvasRenderer))]
    public abstract class Graphic : UIBehaviour
    {
        protected static Material s_DefaultUI;

        protected Material m_Material;
        private Color m_Color = Color.white;
        private bool m_RaycastTarget = true;

        public static Material defaultGraphicMaterial
        {
            get
            {
                if (s_DefaultUI == null)
                    s_DefaultUI = new Material(Shader.Find("UI/Default"));
                return s_DefaultUI;
            }
        }

        public virtual Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }

        public virtual bool raycastTarget
        {
            get { return m_RaycastTarget; }
            set { m_RaycastTarget = value; }
        }

        public RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }

        public Canvas canvas
        {
            get { return GetComponentInParent<Canvas>(); }
        }

        public CanvasRenderer canvasRenderer
        {
            get
            {
                CanvasRenderer renderer;
                if (!TryGetComponent(out renderer))
                    renderer = gameObject.AddComponent<CanvasRenderer>();
                return renderer;
            }
        }

        public virtual Material defaultMaterial
        {
            get { return defaultGraphicMaterial; }
        }

        public virtual Material material
        {
            get { return m_Material != null ? m_Material : defaultMaterial; }
            set { m_Material = value; }
        }

        public virtual Texture mainTexture
        {
            // Null here, while Unity's Graphic gives a plain white texture.
            get { return null; }
        }

        public virtual void SetNativeSize() { }

        // Stand-in time has no fades: the end colour is set at once.
        public virtual void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha)
        {
            CrossFadeColor(targetColor, duration, ignoreTimeScale, useAlpha, true);
        }

        public virtual void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha, bool useRGB)
        {
            if (!useRGB && !useAlpha)
                return;
            Color current = canvasRenderer.GetColor();
            if (!useRGB)
                targetColor = new Color(current.r, current.g, current.b, targetColor.a);
            else if (!useAlpha)
                targetColor = new Color(targetColor.r, targetColor.g, targetColor.b, current.a);
            canvasRenderer.SetColor(targetColor);
        }

        public virtual void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            // Sets the alpha at once, while Unity fades it over the duration.
            canvasRenderer.SetAlpha(alpha);
        }
    }
}
