/*
 * Holds the player's balance, total win, single bet and free-game count for the game content, and
 * raises an EventCenter event from each setter so views can refresh.
 */
using UnityEngine;
using EventHandleModel;
using Tools;
namespace FiveBlessing
{
    public class ViewProperty
    {
        private long UserMoney;  //用户余额
        private long TotalWinMoney;    //总共赢取
        private int SingleBet;  //单注
        private int FreeTime;   // 免费次数

        /// <summary>
        /// 用户余额
        /// </summary>
        public long _userMoney
        {
            set
            {
                // Balance and total win raise their event only when the value actually changes, so
                // assigning the same amount again triggers no refresh.
                if (UserMoney != value)
                {
                    UserMoney = value;
                    HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(new PropertyUserMoneyResult(UserMoney));
                }
            }

            get { return UserMoney; }
        }

        /// <summary>
        /// 总共赢取
        /// </summary>
        public long _totalWinMoney
        {
            set
            {
                if (TotalWinMoney != value)
                {
                    TotalWinMoney = value;
                    HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(new PropertyUserWinMoneyResult(TotalWinMoney));
                }
            }

            get { return TotalWinMoney; }
        }
        /// <summary>
        /// 单注金额
        /// </summary>

        public int _singleBet
        {
            set
            {
                // Unlike the money properties, the bet and free-count setters raise their event on
                // every assignment, even when the value is unchanged, so each time WinPanel writes
                // -1 to _freeTime the event is raised again.
                SingleBet = value;
                HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(new PropertySingleResult(SingleBet));
            }

            get { return SingleBet; }

        }
        /// <summary>
        /// 免费次数
        /// </summary>
        public int _freeTime
        {
            set
            {
                FreeTime = value;
                HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(new PropertyFreeTimeResult(FreeTime));
            }

            get { return FreeTime; }
        }

    }

}
