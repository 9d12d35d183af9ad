/*
 * Template for history dots: ShowNewPoint clones this object, lights only its red or black child,
 * places the clone along a row and fades the lit child in.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace RFB
{
    /// <summary>
    /// 历史点输入数据源
    /// </summary>
    public class HistoryPointShow : DeskHistory
    {
        public GameObject red;
        public GameObject black;

        public int lineCount = 15; //一行的个数

        public HistoryPointShow ShowNewPoint(byte redOrBlack, int num, float distance, Vector2 startPos)
        {
            GameObject go = GameObject.Instantiate(gameObject) as GameObject;

            HistoryPointShow his = go.GetComponent<HistoryPointShow>();

            // The clone becomes a sibling of this template, with x = startPos.x + num * distance,
            // e.g. startPos.x 10, num 3 and distance 40 give x 130; y is unchanged.
            go.transform.SetParent(gameObject.transform.parent);
            go.transform.localScale = Vector3.one;

            //显示点
            his.red.SetActive(redOrBlack == 1);
            // Red is shown for 1 and black for 0; any other value leaves both hidden.
            his.black.SetActive(redOrBlack == 0);

            //偏移值
            Vector2 newPos = new Vector2(startPos.x + num * distance, startPos.y);
            RectTransform rect = go.GetComponent<RectTransform>();
            if (rect == null)
                return null;
           
            rect.anchoredPosition = newPos;

            go.SetActive(true);
            his.SlowShow();
            return his;
        }

        protected void SlowShow()
        {
            SlowShow(red);
            SlowShow(black);
        }

        void SlowShow(GameObject go)
        {
            // Only active children are faded, each to alpha 1 over one second.
            if (go.activeSelf)
            {
                Image img = go.GetComponent<Image>();
                if (img != null)
                    img.DOFade(1, 1);
            }
        }
    }
}
