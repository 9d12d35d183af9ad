/*
 * Defines the Slots event ids and two events that wrap a decoded message for EventCenter
 * listeners: GameBetResult holds a CMD_C_MaxBet and GameRollResult a CMD_S_TypeScroll. Each
 * reports its id through EventType, which is what routes it to listeners, and DestroySelf does
 * nothing, so the payload stays on the event.
 */
using System;
using EventHandleModel;

namespace Slots
{
    /// <summary>
    /// The members take 0 and 1 in order; inserting a member before Game_RollResult changes its
    /// number.
    /// </summary>
    public enum GameEventID
    {
        Game_BetResult,     //线数与投注
        Game_RollResult,    //滚动结果
    }

    /// <summary>
    /// 线数与投注: the station and the answers to the line and bet requests.
    /// </summary>
    public class GameBetResult : IEvent
    {
        public CMD_C_MaxBet data;

        public GameBetResult(CMD_C_MaxBet _data)
        {
            data = _data;
        }

        public Enum EventType
        {
            get { return GameEventID.Game_BetResult; }
        }

        public virtual string ToSring()
        {
            return string.Format("EventType:{0}", GameEventID.Game_BetResult.ToString());
        }

        public void DestroySelf()
        {
        }
    }

    /// <summary>
    /// 滚动结果 (62).
    /// </summary>
    public class GameRollResult : IEvent
    {
        public CMD_S_TypeScroll data;

        public GameRollResult(CMD_S_TypeScroll _data)
        {
            data = _data;
        }

        public Enum EventType
        {
            get { return GameEventID.Game_RollResult; }
        }

        public virtual string ToSring()
        {
            return string.Format("EventType:{0}", GameEventID.Game_RollResult.ToString());
        }

        public void DestroySelf()
        {
        }
    }
}
