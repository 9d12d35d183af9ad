/*
 * Event wrapping a parsed roll result; isContinue tells a continue result apart from a fresh roll.
 */
namespace XSHZ
{
    using Common;
    using EventHandleModel;
    using System;
    using System.Runtime.CompilerServices;

    public class GameRollResult : IDestroy, IEvent
    {
        public CMD_S_TypeScroll data;
        public bool isContinue;

        public GameRollResult(CMD_S_TypeScroll _data)
        {
            this.data = _data;
        }

        public void DestroySelf()
        {
        }

        public virtual string ToSring()
        {
            return string.Format("EventType:{0},DeskNo:{1},LogicSeat:{2},UserID:{3}", new object[] { GameEventID.RecieveResultEvent, "1", "2", "3" });
        }

        public Enum EventType
        {
            get
            {
                return GameEventID.RecieveResultEvent;
            }
        }
    }
}
