// Stand-in for the Unity engine: Image, a UI element showing a sprite. It holds its sprite, type and
// fill settings and draws nothing.
namespace UnityEngine.UI
{
    public class Image : MaskableGraphic
    {
        public enum Type
        {
            Simple,
            Sliced,
            Tiled,
            Filled
        }

        public enum FillMethod
        {
            Horizontal,
            Vertical,
            Radial90,
            Radial180,
            Radial360
        }

        private Sprite m_Sprite;
        private Sprite m_OverrideSprite;
        private Type m_Type = Type.Simple;
        private FillMethod m_FillMethod = FillMethod.Radial360;
        private float m_FillAmount = 1f;

        public Sprite sprite
        {
            get { return m_Sprite; }
            set { m_Sprite = value; }
        }

        public Sprite overrideSprite
        {
            get { return m_OverrideSprite == null ? sprite : m_OverrideSprite; }
            set { m_OverrideSprite = value; }
        }

        public Type type
        {
            get { return m_Type; }
            set { m_Type = value; }
        }

        public bool preserveAspect { get; set; }

        public FillMethod fillMethod
        {
            get { return m_FillMethod; }
            set { m_FillMethod = value; }
        }

        public float fillAmount
        {
            get { return m_FillAmount; }
            set { m_FillAmount = Mathf.Clamp01(value); }
        }

        public bool fillClockwise { get; set; } = true;
        public int fillOrigin { get; set; }

        public override Texture mainTexture
        {
            get { return overrideSprite != null ? overrideSprite.texture : null; }
        }

        /// <summary>
        /// Unity divides by the image's pixelsPerUnit and, for Sliced and Tiled, uses the sprite's
        /// border size; this stub ignores both.
        /// </summary>
        public virtual float preferredWidth
        {
            get { return overrideSprite != null ? overrideSprite.rect.width : 0f; }
        }

        public virtual float preferredHeight
        {
            get { return overrideSprite != null ? overrideSprite.rect.height : 0f; }
        }

        public override void SetNativeSize()
        {
            if (overrideSprite == null || rectTransform == null)
                return;
            rectTransform.anchorMax = rectTransform.anchorMin;
            // Unity also divides this size by pixelsPerUnit.
            rectTransform.sizeDelta = new Vector2(overrideSprite.rect.width, overrideSprite.rect.height);
        }
    }
}
