/*
 * Turns a horizontal ScrollRect into three snapping pages. Page i sits at content x = -2 * i *
 * midLine, so with midLine 672 the pages are at 0, -1344 and -2688. Drags are forwarded to the
 * ScrollRect. When a drag ends, a move of more than 200 units goes one page forward or back, and a
 * smaller move snaps back to the nearest page. Each snap tweens the content and updates the
 * PagingPoint indicator. DoMove lets page buttons jump straight to a page.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;
using HallInterface;

namespace XSHZ
{
    public class ScrollAutoDrag : MonoBehaviour, IBeginDragHandler, IEndDragHandler, IDragHandler
    {
        private ScrollRect scroll;
        private Vector3 startPosition;
        /// <summary>
        /// This is set false when a drag ends and true when a snap tween completes.
        /// </summary>
        private bool enableDrag = false;
        public float midLine = 672;
        private Transform content;
        private PagingPoint pagingPoint;
        void Awake()
        {
            scroll = transform.GetComponent<ScrollRect>();
            pagingPoint = transform.FindChild("PointRoot").GetComponent<PagingPoint>();
            content = scroll.content;
            pagingPoint.Init(2);
            pagingPoint.Change(0);
        }

        void OnEnable()
        {

        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            startPosition = content.localPosition;
            // Begin-drag is forwarded only while enableDrag is false; the later drag calls are
            // always forwarded.
            if (!enableDrag)
            { scroll.OnBeginDrag(eventData); }
        }

        public void OnDrag(PointerEventData eventData)
        {
            scroll.OnDrag(eventData);
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            enableDrag = false;
            if (startPosition.x - content.localPosition.x > 200)//往左滑了200
            {
                StartCoroutine(AutoMove(false));
            }
            else if (startPosition.x - content.localPosition.x < -200)
            {
                StartCoroutine(AutoMove(true));
            }
            else
            {
                StartCoroutine(RollBack());
            }
        }

        IEnumerator AutoMove(bool value)
        {
            yield return new WaitForEndOfFrame();
            float[] result = new float[3];
            for (int i = 0; i < 3; i++)
            {
                result[i] = Math.Abs(midLine * (-2 * i) - startPosition.x);
            }
            // index is the page nearest the content x at the start of the drag.
            int index = Comparer(result);
            Vector2 endPos;
            if (value)
            {
                // When dragging right, this targets the previous page, clamped at 0. From page 1,
                // index 1 gives 672 * 0 = 0.
                endPos = new Vector2(midLine * (2 - index * 2), 0);
                if (endPos.x >= 0)
                {
                    endPos = Vector2.zero;
                }
                pagingPoint.Change(Mathf.Max(index - 1, 0));
            }
            else
            {
                // When dragging left, this targets the next page, clamped at -4 * midLine. From
                // page 1, 672 * (-4) = -2688, which is page 2.
                endPos = new Vector2(midLine * (-2 - index * 2), 0);
                if (endPos.x <= -4 * midLine)
                {
                    endPos = new Vector2(-midLine * 4, 0);
                }
                pagingPoint.Change(Mathf.Min(index + 1, 2));
            }
            // The tween runs at 1000 units per second, so going from -1344 to -2688 takes 1.344 s.
            float time = Math.Abs((endPos.x - content.localPosition.x) / 1000);
            content.DOLocalMoveX(endPos.x, time).OnComplete(() => enableDrag = true);
        }

        IEnumerator RollBack()
        {
            yield return new WaitForEndOfFrame();
            float[] result = new float[3];
            for (int i = 0; i < 3; i++)
            {
                // Unlike AutoMove, this measures from the current content position, so the nearest
                // page is chosen after the drag.
                result[i] = Math.Abs(midLine * (-2 * i) - content.localPosition.x);
            }
            int index = Comparer(result);
            Vector2 endPos = new Vector2(midLine * (-index * 2), 0);
            float time = Math.Abs((endPos.x - content.localPosition.x) / 1000);
            content.DOLocalMoveX(endPos.x, time).OnComplete(() => enableDrag = true);
        }

        public void DoMove(int index)
        {
            StartCoroutine(AutoMove(index));
        }

        IEnumerator AutoMove(int index)
        {
            yield return new WaitForEndOfFrame();
            enableDrag = false;
            Vector2 endPos = new Vector2(midLine * (-index * 2), 0);
            // Button jumps tween twice as fast as drag snaps, at 2000 units per second.
            float time = Math.Abs((endPos.x - content.localPosition.x) / 2000);
            content.DOLocalMoveX(endPos.x, time).OnComplete(() => enableDrag = true);
        }

        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }

        /// <summary>
        /// Returns the index of the smallest value. Because the test is &lt;=, ties go to the later
        /// index; for example, {5, 5, 9} gives 1.
        /// </summary>
        public int Comparer(float[] values)
        {
            int index = 0;
            float min = values[0];
            for (int i = 0; i < values.Length; i++)
            {
                if (values[i] <= min)
                {
                    min = values[i];
                    index = i;
                }
            }
            return index;
        }
    }
}
