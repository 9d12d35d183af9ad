/*
 * Holds the current player's money, win amount, bet and free-spin count. Each setter broadcasts
 * the new value through the event center so that listeners can refresh. Money and win amount
 * broadcast only when the value actually changes. Bet and free time broadcast on every assignment.
 */
using Tools;

namespace FruitsSlot
{
    public class ViewProperty
    {
        /// <summary>
        /// 当前玩家金钱数
        /// </summary>
        private long UserMoney;
        public long _userMoney
        {
            get
            {
                return UserMoney;
            }
            set
            {
                // Assigning the same amount again raises no event.
                if (UserMoney != value)
                {
                    UserMoney = value;
                    HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.TriggerEvent(new PropertyUserMoneyResult(UserMoney));
                }
            }
        }
        /// <summary>
        /// 当前玩家赢取的钱
        /// </summary>
        private long TotalWinMoney;
        public long _totalWinMoney
        {
            get
            {
                return TotalWinMoney;
            }
            set
            {
                // As with money, an unchanged value raises no event.
                if (TotalWinMoney != value)
                {
                    TotalWinMoney = value;
                    HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.TriggerEvent(new PropertyUserWinMoneyResult(TotalWinMoney));
                }
            }
        }


        /// <summary>
        /// 当前下注金额
        /// </summary>
        private int SingleBet;
        public int _singleBet
        {
            get
            {
                return SingleBet;
            }
            set
            {
                // There is no equality check here, so re-assigning the same bet still raises the
                // event.
                SingleBet = value;
                HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.TriggerEvent(new PropertySingleResult(SingleBet));
            }
        }
        /// <summary>
        /// 当前免费次数
        /// </summary>
        private int FreeTime;
        public int _freeTime
        {
            get
            {
                return FreeTime;
            }
            set
            {
                // This also broadcasts on every assignment, including unchanged values.
                FreeTime = value;
                HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.TriggerEvent(new PropertyFreeTimeResult(FreeTime));
            }
        }
    }
}
