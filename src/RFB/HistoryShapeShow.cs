/*
 * Template for history shape tiles in one row. Awake computes the step between the start and end
 * markers once and caches it, with the start position, in static fields shared by every instance.
 * ShowNewShape clones this object and positions the clone by how many tiles already exist. It then
 * picks a dark or bright background and a label from the shape code, and fades the visible
 * background and its text in.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace RFB
{
    /// <summary>
    /// 龙虎斗历史形状展示图
    /// </summary>
    public class HistoryShapeShow : DeskHistory
    {
        public GameObject dark; //暗色
        public Text darkText; //输赢类型

        public GameObject bright; //亮色
        public Text brightText;

        public int lineCount = 7;

        /// <summary>
        /// The first instance whose Awake finds this still 0 fills both statics, and clones then
        /// skip the work; if the step comes out as 0, each later Awake computes it again.
        /// </summary>
        static float xDistance = 0; //偏移量
        static Vector2 startPos = Vector2.zero; //开始位置

        void Awake()
        {
            if (xDistance != 0)
                return;

            xDistance = GetXDistance(lineCount);
            RectTransform startRect = start.GetComponent<RectTransform>();
            if (startRect == null)
                return;

            startPos = startRect.anchoredPosition;
        }

        public HistoryShapeShow ShowNewShape(byte shape, int createdNums)
        {
            GameObject go = GameObject.Instantiate(gameObject) as GameObject;

            //设置父节点、监视位置
            SetTransform(go, createdNums);

            HistoryShapeShow his = go.GetComponent<HistoryShapeShow>();
            if (his == null)
                return null;

            ShowColorBg(his, shape);
            ShowText(his, shape);

            go.SetActive(true);
            SlowShow(his);

            return his;
        }

        //缓慢显示
        protected void SlowShow(HistoryShapeShow his)
        {
            // Only the active background and its text are faded, over twice moveTime, which is 1
            // second by default.
            if (his.dark.activeSelf)
            {
                Image img = his.dark.GetComponent<Image>();
                if (img != null)
                {
                    img.DOFade(1, moveTime * 2);
                    his.darkText.DOFade(1, moveTime * 2);
                }
            }
            else
            {
                Image img = his.bright.GetComponent<Image>();
                if (img != null)
                {
                    img.DOFade(1, moveTime * 2);
                    his.brightText.DOFade(1, moveTime * 2);
                }
            }
        }

        //显示文字
        protected void ShowText(HistoryShapeShow his, byte shape)
        {
            string text = GetText(shape);
            his.darkText.text = text;
            his.brightText.text = text;
        }

        //设置父节点、监视位置
        protected void SetTransform(GameObject go, int num)
        {
            // Clones become siblings of this template, and tile num sits num steps right of
            // startPos, e.g. start x -150, step 50 and num 3 give x 0.
            go.transform.SetParent(transform.parent);
            go.transform.localScale = Vector3.one;

            //设置位置
            Vector2 newPos = new Vector2(startPos.x + num * xDistance, startPos.y);

            RectTransform rect = go.GetComponent<RectTransform>();
            if (rect == null)
                return;

            rect.anchoredPosition = newPos;
        }

        //显示暗色或亮色背景
        protected void ShowColorBg(HistoryShapeShow his, byte shape)
        {
            // Only shapes 0 and 1 get the dark background; 2 to 6 and any other value get the
            // bright one.
            bool isDarkBg = shape >= 0 && shape <= 1; //shape（0-6）后5个需要显示亮色背景

            his.dark.SetActive(isDarkBg);
            his.bright.SetActive(!isDarkBg);
        }


        protected string GetText(byte data)
        {
            // Codes 1 and 2 share the same pair label, and any value above 6 gets the error label.
            switch (data)
            {
                case 0:
                    return "单张";
                case 1:
                case 2:
                    return "对子";
                case 3:
                    return "顺子";
                case 4:
                    return "金花";
                case 5:
                    return "顺金";
                case 6:
                    return "豹子";
                default:
                    return "错误";
            }
        }
    }
}
