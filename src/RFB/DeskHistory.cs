/*
 * Base for history markers laid out in a row: it splits the span between the start and end markers
 * into equal steps, and Move tweens this transform to a local position over moveTime.
 */
using DG.Tweening;
using UnityEngine;

namespace RFB
{
    /// <summary>
    /// 牌局历史规则
    /// </summary>
    public class DeskHistory : MonoBehaviour
    {
        public GameObject start;        //根据起始位置获取偏移量
        public GameObject end;          //当是终点时如何处理
        public float moveTime = 0.5f;

        //获取每次移动X轴距离
        public float GetXDistance(int index)
        {
            if (start == null || end == null)
                return 0;
            //get start and end

            RectTransform startTrans = start.GetComponent<RectTransform>();
            RectTransform endTrans = end.GetComponent<RectTransform>();
            if (startTrans == null || endTrans == null)
                return 0;

            // index points span index - 1 gaps, e.g. start x 0, end x 600 and index 7 give a step
            // of 100; below 2 it returns 0, which avoids a zero or negative divisor.
            if (index < 2)
                return 0;

            //移动量为平均量
            return (endTrans.anchoredPosition.x - startTrans.anchoredPosition.x) / (index - 1);
        }

        //直接得到X动量
        public float GetMoveDistance(int index)
        {
            if (start == null || end == null || index < 2)
                return 0;
            // Same step as GetXDistance, but measured from localPosition rather than
            // anchoredPosition.
            float startPos = start.transform.localPosition.x;
            float endPos = end.transform.localPosition.x;
            return (endPos - startPos) / (index - 1);
        }

        public void Move(Vector3 localPos)
        {
            transform.DOLocalMove(localPos, moveTime);
        }
    }
}
