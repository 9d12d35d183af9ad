/*
 * Handles a page button. ChangePage takes the index of the button's parent among its siblings as
 * the page number, then updates the PagingPoint three levels up and asks the ScrollAutoDrag on
 * that object's parent to scroll there.
 */
using HallInterface;
using UnityEngine;

namespace XSHZ
{
    public class XSHZPaging : MonoBehaviour
    {
        // Use this for initialization
        void Start()
        {
            // Reassigning only x and y through the two-argument Vector3 constructor sets z to 0.
            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y);
        }

        // Update is called once per frame
        void Update()
        {

        }

        public void ChangePage()
        {
            int index = 0;
            var parent = transform.parent;
            for (int i = 0; i < parent.parent.childCount; i++)
            {
                // There is no break, so the loop runs through all siblings, and only one can equal
                // the parent.
                if (parent.parent.GetChild(i) == parent)
                {
                    index = i;
                }
            }
            PagingPoint pagingPoint = transform.parent.parent.parent.GetComponent<PagingPoint>();
            ScrollAutoDrag scrollAutoDrag = pagingPoint.transform.parent.GetComponent<ScrollAutoDrag>();
            pagingPoint.Change(index);
            scrollAutoDrag.DoMove(index);
        }
    }
}
