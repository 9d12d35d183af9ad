// Stand-in for the Unity engine: RawImage, a UI element showing a texture. It holds the texture and
// draws nothing.
namespace UnityEngine.UI
{
    public class RawImage : MaskableGraphic
    {
        private Texture m_Texture;
        private Rect m_UVRect = new Rect(0f, 0f, 1f, 1f);

        public override Texture mainTexture
        {
            get { return m_Texture; }
        }

        public Texture texture
        {
            get { return m_Texture; }
            set { m_Texture = value; }
        }

        public Rect uvRect
        {
            get { return m_UVRect; }
            set { m_UVRect = value; }
        }

        public override void SetNativeSize()
        {
            if (m_Texture == null || rectTransform == null)
                return;
            rectTransform.anchorMax = rectTransform.anchorMin;
            rectTransform.sizeDelta = new Vector2(m_Texture.width * uvRect.width, m_Texture.height * uvRect.height);
        }
    }
}
