/*
 * Lays shape tiles in two alternating rows. It reuses the base class's labelling, background and
 * fading, but keeps its own static step, start and second-row y. Its own SetTransform sends even
 * counts to the first row and odd counts to the second.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace RFB
{
    /// <summary>
    /// 历史形状双排控制
    /// </summary>
    public class HistoryShapeTwoShow : HistoryShapeShow
    {
        public GameObject Line2Pos; //第二排原点

        static float yPos; //y轴偏移量(赋值一次)

        /// <summary>
        /// These statics hide the base class's fields of the same names, so the one-row and two-row
        /// layouts cache their values separately.
        /// </summary>
        static float xDistance = 0; //偏移量
        static Vector2 startPos = Vector2.zero; //开始位置

        void Awake()
        {
            if(xDistance != 0)
                return;

            xDistance = GetXDistance(lineCount);
            yPos = GetYDistance();
            RectTransform startRect = start.GetComponent<RectTransform>();
            if (startRect == null)
                return;

            startPos = startRect.anchoredPosition;
        }

        //获取第二排偏移量
        protected float GetYDistance()
        {
            if(Line2Pos == null)
                return 0;

            RectTransform rect = Line2Pos.GetComponent<RectTransform>();
            if(rect == null)
                return 0;

            // The result is the second row's anchored y itself, used as an absolute y rather than
            // as an offset from startPos.y.
            return rect.anchoredPosition.y;
        }

        public HistoryShapeTwoShow ShowNewShapeItem(byte data, int createdNum)
        {
            GameObject go = GameObject.Instantiate(gameObject) as GameObject;

            //设置父节点、监视位置
            SetTransform(go, createdNum);

            HistoryShapeTwoShow his = go.GetComponent<HistoryShapeTwoShow>();
            if (his == null)
                return null;

            ShowColorBg(his, data);
            ShowText(his, data);

            go.SetActive(true);
            SlowShow(his);

            return his;
        }


        //设置父节点、监视位置
        new void SetTransform(GameObject go, int num)
        {
            go.transform.SetParent(transform.parent);
            go.transform.localScale = Vector3.one;

            //设置位置
            Vector2 newPos;
            // Tiles pair up by column: num 5 with step 40 and start x 0 is odd, so it goes to
            // column 2, at x 80 on the second row.
            if (num % 2 == 0)
                newPos = new Vector2(startPos.x + (num / 2) * xDistance, startPos.y);
            else
                newPos = new Vector2(startPos.x + ((num - 1) / 2) * xDistance, yPos);

            RectTransform rect = go.GetComponent<RectTransform>();
            if (rect == null)
                return;

            rect.anchoredPosition = newPos;
        }
    }
}
