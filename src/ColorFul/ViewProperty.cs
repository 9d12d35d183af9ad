/*
 * Holds the user's money, total winnings and single bet, and announces changes through EventCenter
 * so that views can refresh. Money and winnings raise their event only when the value actually
 * changes. The bet setter raises PropertySingleResult on every assignment, even when the value is
 * the same.
 */
using UnityEngine;
using EventHandleModel;

namespace ColorFul
{
    public class ViewProperty
    {
        #region 用户钱

        /// <summary>
        /// 用户当前游戏金币
        /// </summary>
        private long UserMoney = 0;

        /// <summary>
        /// 用户当前赢得钱
        /// </summary>
        private long TotalWinMoney = 0;

        public long _userMoney
        {
            get { return UserMoney; }
            set
            {
                // Equal assignments are skipped, so no event fires for them.
                if (UserMoney != value)
                {
                    UserMoney = value;
                    EventCenter.Instance.TriggerEvent(new PropertyUserMoneyResult(UserMoney));
                }
            }
        }

        public long _totalWinMoney
        {
            get { return TotalWinMoney; }
            set
            {
                if (TotalWinMoney != value)
                {
                    TotalWinMoney = value;
                    EventCenter.Instance.TriggerEvent(new PropertyUserWinMoneyResult(TotalWinMoney));
                }
            }
        }

        private int SingleBet = 0;

        public int _singleBet
        {
            get
            {
                return SingleBet;
            }
            set
            {
                SingleBet = value;
                EventCenter.Instance.TriggerEvent(new PropertySingleResult(SingleBet));
            }
        }
        #endregion

    }
}
