/*
 * Shows the result history in a fixed pool of ShowRecordItem slots found under Grid. Show copies
 * entries from the end of the history into slots from the last slot backward and hides the unused
 * leading slots. It then slides each filled slot to its row with a staggered delay.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Forest
{

    //奖品记录
    public class ShowAwardRecord : MonoBehaviour
    {
        public static ShowAwardRecord Instance;
        private List<ShowRecordItem> records = new List<ShowRecordItem>();
        private List<ShowRecordItem> Currentrecords = new List<ShowRecordItem>();
        void Awake()
        {
            Instance = this;
            FindChild();
        }
        void FindChild()
        {
            Transform Grid = transform.Find("Grid");
            ShowRecordItem[] Singleitems = Grid.GetComponentsInChildren<ShowRecordItem>(true);
            records.AddRange(Singleitems);
        }
        public void Show(ResultHistory[] history,int length)
        {
            Currentrecords.Clear();
            // history[length-1] lands in the last slot; length must not exceed either the slot
            // count or history.Length.
            int read = length - 1;//读取下标
            int write = records.Count - 1;
            for (; read >= 0; read--)
            {
                ShowRecordItem item = records[write];
                ResultHistory histori = history[read];
                //打开GameObject
                item.gameObject.SetActive(true);
                item.Show(histori);
                write--;
                // Currentrecords[0] is the last slot, holding the last history entry, so it gets
                // the lowest row and no delay.
                Currentrecords.Add(item);
            }
            //将写完的剩余的地方都关闭
            for (; write >= 0; write--)
            {
                records[write].gameObject.SetActive(false);
            }

            //播放动画
            PlayTween();
        }
        /// <summary>
        /// 播放动画
        /// </summary>
        void PlayTween()
        {
            #region 参数
            float y = -410;
            float offsetY = 90;
            float time = 1;
            float delayTime = 0.2f;
            #endregion
            for (int i = 0; i < Currentrecords.Count; i++)
            {
                // Rows step up by 90 from -410, e.g. i = 3 goes to -140 after a 0.6s delay.
                float TargetY = y + offsetY * i;
                ShowRecordItem item = Currentrecords[i];
                // Items below their row jump to y 500 so that every item moves downward into
                // place.
                if (item.transform.localPosition.y < TargetY)
                {
                    item.transform.localPosition = new Vector3(0, 500, 0);
                }
                float nowtime = delayTime * i;
                item.PlayTween(TargetY, time, nowtime);
            }
        }
    }
}
