/*
 * Event that carries the player's starting money to listeners once the game-station data has been
 * parsed.
 */
namespace XSHZ
{
    using Common;
    using EventHandleModel;
    using System;
    using System.Runtime.CompilerServices;

    public class GameInitResult : IDestroy, IEvent
    {
        public bool isContinue;
        public long money;

        public void DestroySelf()
        {
        }

        public virtual string ToSring()
        {
            // The desk, seat and user fields are fixed placeholder strings.
            return string.Format("EventType:{0},DeskNo:{1},LogicSeat:{2},UserID:{3}", new object[] { GameEventID.InitEvent, "1", "2", "3" });
        }

        public Enum EventType
        {
            get
            {
                return GameEventID.InitEvent;
            }
        }
    }
}
