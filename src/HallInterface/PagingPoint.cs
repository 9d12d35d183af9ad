/*
 * Paging indicator under a Grid object: Init builds or reuses point items cloned from the
 * Grid/PointItem template and shows one per page, and Change lights the point at a given index and
 * darkens the rest. Init must run first, since it resolves the template that Change also uses.
 */
using UnityEngine;
using System.Collections.Generic;

namespace HallInterface
{
    public class PagingPoint : MonoBehaviour
    {
        int totalPage;
        int currentPage;

        List<GameObject> showPointList;
        GameObject PointTemplate;

        /// <summary>
        /// count is the last page index, so totalPage is count + 1; e.g. GameTypeRoot passes 2 for
        /// three games, and three points show with the first lit.
        /// </summary>
        public void Init(int count)
        {
            if (PointTemplate == null)
            {
                PointTemplate = transform.Find("Grid/PointItem").gameObject;
            }
            totalPage = count + 1;
            for (int items = 0; items < PointTemplate.transform.parent.childCount; items++)
            {
                PointTemplate.transform.parent.GetChild(items).gameObject.SetActive(false);
            }
            for (int i = 0; i < totalPage; i++)
            {
                GameObject item;
                // Clones are added until the grid holds totalPage children; any surplus children
                // stay hidden by the loop above.
                if (PointTemplate.transform.parent.childCount < totalPage)
                {
                    item = GameObject.Instantiate(PointTemplate);
                    item.transform.SetParent(PointTemplate.transform.parent);
                    item.transform.localPosition = Vector3.zero;
                    item.transform.localScale = Vector3.one;
                }
                else
                {
                    item = PointTemplate.transform.parent.GetChild(i).gameObject;
                }
                item = PointTemplate.transform.parent.GetChild(i).gameObject;
                item.transform.Find("ImageLight").gameObject.SetActive(i == 0);
                item.transform.Find("ImageDark").gameObject.SetActive(i != 0);
                PointTemplate.transform.parent.GetChild(i).gameObject.SetActive(true);
            }
        }

        public void Change(int currentPage)
        {
            Transform item = PointTemplate.transform.parent;
            Debug.Log(currentPage);
            // Loops over every child, hidden ones included, so an index past the shown pages
            // lights nothing visible.
            for (int i = 0; i < item.childCount; i++)
            {
                item.GetChild(i).Find("ImageLight").gameObject.SetActive(currentPage == i);
                item.GetChild(i).Find("ImageDark").gameObject.SetActive(currentPage != i);
            }
        }
    }

}
