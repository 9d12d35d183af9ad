/*
 * Holds the player's money, win amount and per-kind bet. Each setter raises a view event through
 * EventCenter, so views can redraw from the event without polling.
 */
using UnityEngine;
using EventHandleModel;
using Tools;

namespace JMGame
{
    public class JewelsMazeProperty 
    {
        private long UserMoney;
        private long WinMoney;
        private int[] SingleBet = new int[5];

        public long _userMoney
        {
            set
            {
                // Equal values raise no event; for example, setting 500 twice fires only once.
                if (this.UserMoney != value)
                {
                    this.UserMoney = value;
                    HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(new ViewPropertyUserMoneyResult(UserMoney));
                }
            }
            get
            {
                return UserMoney;
            }
        }

        public long _winMoney
        {
            set
            {
                if (this.WinMoney != value)
                {
                    this.WinMoney = value;
                    HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(new ViewPropertyWinMoneyResult(WinMoney));
                }
            }
            get
            {
                return WinMoney;
            }
        }

        public int[] _singleBet
        {
            set
            {
                // There is no equality check here, so every assignment fires, even of the same
                // array. The array is stored by reference.
                SingleBet = value;
                HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(new ViewPropertySingleBetResult(SingleBet));
            }
            get
            {
                return SingleBet;
            }
        }
    }
}
