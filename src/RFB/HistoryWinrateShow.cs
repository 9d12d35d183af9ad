/*
 * Keeps recent results as a queue of 0 (black win) and 1 (red win), along with running counts, and
 * writes both sides' win percentages to two text fields. InitWinRate rebuilds the queue and counts
 * from a whole history. UpdateWinRate then adds one result at a time, dropping the oldest once 20
 * are held.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace RFB
{
    /// <summary>
    /// 历史胜率控制
    /// </summary>
    public class HistoryWinrateShow : MonoBehaviour
    {
        public Text redWinrate;
        public Text blackWinrate;

        int MaxNum = 20;

        float blackWin = 0;   //黑赢的次数
        float redWin = 0;     //红赢的次数
        float redWinRateNum; //红胜率
        Queue<byte> list = new Queue<byte>(); //维护一个队列

        void Awake()
        {
            blackWin = 0;
            redWin = 0;
            redWinRateNum = 0;
        }

        /// <summary>
        /// 没有数据的情况下显示胜率为0
        /// </summary>
        public void NoDataShow()
        {
            // Only the texts are set here; the queue and counts stay as they are.
            redWinrate.text = "0%";
            blackWinrate.text = "0%";
        }

        //最开始加载的时候start中掉用该方法
        /// <summary>
        /// 获取胜率
        /// </summary>
        /// <param name="data">路线 0，1 红黑</param>
        public void InitWinRate(byte[] data)
        {
            // Every entry is queued, even past 20, but only 0 and 1 are counted, so other values
            // take queue slots without affecting the rates.
            list.Clear();
            blackWin = 0;
            redWin = 0;
            //get pre basic data
            for (int i = 0; i < data.Length; i++)
            {
                list.Enqueue(data[i]);
                if (data[i] == 0)
                {
                    blackWin += 1;
                }
                else if (data[i] == 1)
                {
                    redWin += 1;
                }
            }

            SetWinRate();
        }

        //游戏进行中实时更新
        /// <summary>
        /// 更新胜率
        /// </summary>
        /// <param name="data">路线 0，1 红黑</param>
        public void UpdateWinRate(byte data)
        {
            // This cap of 20 matches MaxNum. At capacity, the oldest result is removed from the
            // counts before the new one is added, so the rate covers a sliding window; here any
            // nonzero value counts as red.
            if (list.Count >= 20) //队列和容量大于等于20的时候，
            {
                byte temp = list.Dequeue();//取出第一位
                ChangeRedBlack(temp); //将取出的值的胜负从（黑or红）胜从统计数值中减去
                list.Enqueue(data);  //入列
                if (data == 0)
                {
                    blackWin += 1; //将入列胜负（红/黑）胜利数据
                }
                else
                {
                    redWin += 1;
                }
            }
            else
            {
                list.Enqueue(data);
                if (data == 0)
                {
                    blackWin += 1;
                }
                else
                {
                    redWin += 1;
                }
            }
            checkNums();
            SetWinRate();
        }
        //从统计中移除出列数据
        void ChangeRedBlack(byte data)
        {
            if (data == 0)
            {
                blackWin -= 1;
            }
            else
            {
                redWin -= 1;
            }
        }

        // 数据的增加削减相正，矫正原始值
        void checkNums()
        {
            // Counts are clamped into 0 to MaxNum, so adding or removing cannot push them out of
            // that range.
            blackWin = blackWin < 0 ? 0 : blackWin;
            redWin = redWin < 0 ? 0 : redWin;
            blackWin = blackWin > MaxNum ? MaxNum : blackWin;
            redWin = redWin > MaxNum ? MaxNum : redWin;
        }

        /// <summary>
        /// 经过红/黑数据统计，最终的数据显示结果，“XX.XX%”
        /// </summary>
        void SetWinRate()
        {
            if (redWin + blackWin == 0)
            {
                redWinrate.text = "0%";
                blackWinrate.text = "0%";
            }
            else
            {
                // For example, 12 red and 8 black give 60.00% red and 40.00% black; the black
                // figure is taken as 100 minus red rather than computed from blackWin.
                redWinRateNum = redWin * 100f / (redWin + blackWin);

                redWinrate.text = redWinRateNum.ToString("F2") + "%";
                blackWinrate.text = (100 - redWinRateNum).ToString("F2") + "%";
            }
        }
    }
}
