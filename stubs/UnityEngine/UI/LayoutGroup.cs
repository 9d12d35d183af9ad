// Stand-in for the Unity engine: LayoutGroup, the base of the components that lay out their children.
// It works out preferred sizes from the active children; it moves nothing.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [DisallowMultipleComponent]
    [RequireComponent(typeof(RectTransform))]
    public abstract class LayoutGroup : UIBehaviour
    {
        private TextAnchor m_ChildAlignment = TextAnchor.UpperLeft;

        public TextAnchor childAlignment
        {
            get { return m_ChildAlignment; }
            set { m_ChildAlignment = value; }
        }

        protected RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }

        // The active children, as Unity lays them out.
        protected List<RectTransform> rectChildren
        {
            get
            {
                var children = new List<RectTransform>();
                for (int i = 0; i < transform.childCount; i++)
                {
                    var child = transform.GetChild(i) as RectTransform;
                    if (child != null && child.gameObject.activeInHierarchy)
                        children.Add(child);
                }
                return children;
            }
        }

        public abstract float preferredWidth { get; }

        public abstract float preferredHeight { get; }
    }
}
