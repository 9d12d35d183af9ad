/*
 * Drives the per-area bet totals display. Each area has its own BetQuene that feeds ShowPart calls
 * to the matching VelveViaBetInfoItem one at a time, so several increases animate in turn. The bet
 * overload splits an amount into chip counts per chip type, queues one step per chip and, for own
 * bets, raises a VTVChipResult for each chip.
 */
using Tools;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using EventHandleModel;

namespace VelveVia
{
    /// <summary>
    /// //容器，下注信息
    /// </summary>
    public class VelveViaBetInfoBar : MonoBehaviour
    {
        public List<VelveViaBetInfoItem> items;

        /// <summary>
        /// One queue per area, so area indexes 0 to 10 are valid here and must also exist in items.
        /// </summary>
        BetQuene[] addBet = new BetQuene[11];

        /// <summary>
        /// Count of each chip type in the last split, indexed like GameConfig.iBetValue;
        /// ReturnBetValue rewrites it on each call.
        /// </summary>
        public int[] betTypeCont = new int[6];

        private void Awake()
        {
            Init();
        }

        private void Init()
        {
            items = new List<VelveViaBetInfoItem>();
            for (int i = 0; i < addBet.Length; i++)
            {
                addBet[i] = new BetQuene();
            }
            VelveViaBetInfoItem[] tmp = this.GetComponentsInChildren<VelveViaBetInfoItem>();
            items.AddRange(tmp);

        }

        public void SetBetInfoTrue(BetArea area, BetPerson person, long num)
        {
            if (items.Count <= 0)
            {
                Debug.Log("BetItem is NUll!!!");
                return;
            }

            // 加入任务队列，不断刷新
            this.AddBetTaskQuene((int)area, person, num);
        }

        /// <summary>
        /// Queues a single step that sets the area's shown total for the given person straight to
        /// num.
        /// </summary>
        public void SetBetInfoTrue(int area, BetPerson person, long num)
        {
            if (items.Count <= 0)
            {
                Debug.Log("BetItem is NUll!!!");
                return;
            }

            // 加入任务队列，不断刷新
            this.AddBetTaskQuene(area, person, num);
        }

        //下注
        public void SetBetInfoTrue(int userID, PlayerInfoData tempData, int type, int area, BetPerson person, long num)
        {
            // For an own bet, each chip queues the running own total and raises its chip event.
            // For another player's bet, each step is the item's TotalNum as read when queued plus
            // that chip's value.
            if (items.Count <= 0)
            {
                Debug.Log("BetItem is NUll!!!");
                return;
            }

            // Fills betTypeCont, which the loops below walk from the smallest chip type to the
            // largest.
            this.ReturnBetValue(num);
            long selfTotal = items[area].SelfNum;
            // 自己下注发消息到筹码平台展示自己筹码
            for (int i = 0; i < betTypeCont.Length; i++)
            {
                for (int j = 0; j < betTypeCont[i]; j++)
                {
                    if (person == BetPerson.self)
                    {
                        // Each step targets the running total of own chips so far, taken from
                        // SelfNum once before the loop, so queued steps do not depend on timing.
                        selfTotal += HNSingleton<GameConfig>.Instance.iBetValue[i];
                        this.AddBetTaskQuene(area, person, selfTotal);
                        // 筹码平台展示自己下注筹码
                        HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(new VTVChipResult(false, true, 0, i, area, Vector3.zero));
                    }
                    else
                    {
                        this.AddBetTaskQuene(area, person, items[area].TotalNum + HNSingleton<GameConfig>.Instance.iBetValue[i]);
                    }
                }
            }
        }

        /// <summary>
        /// 加入任务队列
        /// </summary>
        private void AddBetTaskQuene(int area, BetPerson betperson, long tmpNum)
        {
            // The item's ShowPart is queued with the target value; a stopped queue is started, and
            // a queue already running takes the new task later.
            addBet[area].AddTask(items[area].ShowPart, betperson, tmpNum);
            if (!addBet[area].IsRunning)
            {
                addBet[area].StartTask();
            }
        }

        /// <summary>
        /// 算出具体下注几个瓶子，给不同层级飘
        /// </summary>
        private void ReturnBetValue(long num)
        {
            // Greedy split from the largest chip down. With values 10, 50, 100, 500, 1000 and
            // 5000, the amount 2700 gives two 1000s, one 500 and two 100s, leaving 0. Any
            // remainder below the smallest chip is not counted.
            for (int i = betTypeCont.Length - 1; i >= 0; i--)
            {
                betTypeCont[i] = (int)num / HNSingleton<GameConfig>.Instance.iBetValue[i];
                num -= betTypeCont[i] * HNSingleton<GameConfig>.Instance.iBetValue[i];
            }
        }




        //清理下注信息
        public void ClearBetInfo()
        {
            if (items.Count <= 0)
            {
                Debug.Log("BetItem is NUll!!!");
                return;
            }

            // Every area's counters go to zero and its panels are hidden, through HidePart.
            for (int i = 0; i < items.Count; i++)
            {
                items[i].HidePart();
            }
        }
        //清理自己下注
        public void ClearSelfBetChip()
        {

        }


        private void OnDestroy()
        {
            Debug.Log(string.Empty);
        }

    }
}
