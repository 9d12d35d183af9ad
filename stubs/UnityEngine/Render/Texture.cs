// Stand-in for the Unity engine: Texture, the base of the image assets. It holds its size and sampling settings.
namespace UnityEngine
{
    public class Texture : Object
    {
        protected int m_Width;
        protected int m_Height;

        public virtual int width { get { return m_Width; } set { m_Width = value; } }
        public virtual int height { get { return m_Height; } set { m_Height = value; } }
        public TextureWrapMode wrapMode { get; set; } = TextureWrapMode.Repeat;
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
    }
}
