/*
 * Sets draw order once in Start. As UI, it uses its own Canvas with overrideSorting, adding one if
 * missing; otherwise it sets the order on every Renderer in itself and its children.
 */
using UnityEngine;

namespace UnityEngine.UI
{
    public class UIDepth : MonoBehaviour
    {
        public int order;
        public bool isUI = true;

        // Use this for initialization
        void Start()
        {
            if (isUI)
            {
                Canvas cvs = GetComponent<Canvas>();
                if (cvs == null)
                {
                    cvs = gameObject.AddComponent<Canvas>();
                }
                cvs.overrideSorting = true;
                cvs.sortingOrder = order;
            }
            else
            {
                // Inactive children are not included, and renderers added later keep their own
                // order.
                var mrs = GetComponentsInChildren<Renderer>();
                foreach (var mr in mrs)
                {
                    mr.sortingOrder = order;
                }
            }
        }
    }
}
