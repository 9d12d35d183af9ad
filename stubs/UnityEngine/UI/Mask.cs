// Stand-in for the Unity engine: Mask, clipping its children to its graphic. Nothing is drawn; it
// holds its settings.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [DisallowMultipleComponent]
    [RequireComponent(typeof(RectTransform))]
    public class Mask : UIBehaviour
    {
        private bool m_ShowMaskGraphic = true;

        public RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }

        public bool showMaskGraphic
        {
            get { return m_ShowMaskGraphic; }
            set { m_ShowMaskGraphic = value; }
        }

        public Graphic graphic
        {
            get
            {
                Graphic g;
                TryGetComponent(out g);
                return g;
            }
        }

        public virtual bool MaskEnabled()
        {
            return IsActive() && graphic != null;
        }

        public virtual bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
        {
            // Accepts every point in this stub, where Unity's Mask accepts only points inside its
            // rect while active.
            return true;
        }
    }
}
