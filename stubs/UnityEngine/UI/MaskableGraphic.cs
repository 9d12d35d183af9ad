// Stand-in for the Unity engine: MaskableGraphic, a Graphic that a Mask can clip.
namespace UnityEngine.UI
{
    public abstract class MaskableGraphic : Graphic
    {
        private bool m_Maskable = true;

        public bool maskable
        {
            get { return m_Maskable; }
            set { m_Maskable = value; }
        }
    }
}
