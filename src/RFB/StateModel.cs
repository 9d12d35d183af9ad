/*
 * Eleven event wrappers, each pairing one message object with its own GameEvent value. The GS_
 * classes wrap S_C_GS_ messages for the free, bet, card, settle and jackpot states. FREE through
 * JACKPOT wrap the matching S_C_ messages for the same states, and USER_BET_ERROR wraps a
 * UserBetError. Each constructor only stores its argument, and EventType, not the payload type, is
 * what a listener uses to tell the states apart.
 */
using Common;

namespace RFB
{
    /// <summary>
    /// 龙虎斗各状态协议实例数据结构
    /// </summary>
    //空闲状态
    public class GS_FREE : IDestroy, EventHandleModel.IEvent
    {
        public S_C_GS_Base data;

        /// <summary>
        /// GS_FREE and FREE carry the same comment but hold different payload types, S_C_GS_Base
        /// and S_C_Free, and raise different event values.
        /// </summary>
        public GS_FREE(S_C_GS_Base _data)
        {
            data = _data;
        }

        public System.Enum EventType
        {
            get { return GameEvent.GS_Free; }
        }
        public void DestroySelf()
        {

        }
        /// <summary>
        /// Returns the enum member's name, here the name of GameEvent.GS_Free; every class below
        /// does the same with its own value.
        /// </summary>
        public string ToSring()
        {
            return EventType.ToString();
        }
    }

    //下注状态
    public class GS_BET : IDestroy, EventHandleModel.IEvent
    {
        /// <summary>
        /// GS_BET holds S_C_GS_Bet under GameEvent.GS_Bet, while BET holds S_C_Bet under
        /// GameEvent.Bet.
        /// </summary>
        public S_C_GS_Bet data;

        public GS_BET(S_C_GS_Bet _data)
        {
            data = _data;
        }

        public System.Enum EventType
        {
            get { return GameEvent.GS_Bet; }
        }
        public void DestroySelf()
        {

        }
        public string ToSring()
        {
            return EventType.ToString();
        }
    }

    //发牌状态
    public class GS_CARD : IDestroy, EventHandleModel.IEvent
    {
        /// <summary>
        /// Holds the S_C_GS_Card message; CARD wraps S_C_Card under a separate event value.
        /// </summary>
        public S_C_GS_Card data;

        public GS_CARD(S_C_GS_Card _data)
        {
            data = _data;
        }

        public System.Enum EventType
        {
            get { return GameEvent.GS_Card; }
        }
        public void DestroySelf()
        {

        }
        public string ToSring()
        {
            return EventType.ToString();
        }
    }

    //结算状态
    public class GS_SETTLE : IDestroy, EventHandleModel.IEvent
    {
        /// <summary>
        /// Holds S_C_GS_Settle; SETTLE wraps S_C_Settle under its own value.
        /// </summary>
        public S_C_GS_Settle data;

        public GS_SETTLE(S_C_GS_Settle _data)
        {
            data = _data;
        }

        public System.Enum EventType
        {
            get { return GameEvent.GS_Settle; }
        }
        public void DestroySelf()
        {

        }
        public string ToSring()
        {
            return EventType.ToString();
        }
    }

    //奖池结算状态
    public class GS_JACKPOT : IDestroy, EventHandleModel.IEvent
    {
        /// <summary>
        /// Holds S_C_GS_Jackpot for handlers of GameEvent.GS_Jackpot; JACKPOT holds S_C_Jackpot
        /// instead.
        /// </summary>
        public S_C_GS_Jackpot data;

        public GS_JACKPOT(S_C_GS_Jackpot _data)
        {
            data = _data;
        }

        public System.Enum EventType
        {
            get { return GameEvent.GS_Jackpot; }
        }
        public void DestroySelf()
        {

        }
        public string ToSring()
        {
            return EventType.ToString();
        }
    }

    //空闲状态
    public class FREE : IDestroy, EventHandleModel.IEvent
    {
        /// <summary>
        /// Raised as GameEvent.Free, distinct from GS_FREE's GameEvent.GS_Free.
        /// </summary>
        public S_C_Free data;

        public FREE(S_C_Free _data)
        {
            data = _data;
        }

        public System.Enum EventType
        {
            get { return GameEvent.Free; }
        }
        public void DestroySelf()
        {

        }
        public string ToSring()
        {
            return EventType.ToString();
        }
    }

    //下注状态
    public class BET : IDestroy, EventHandleModel.IEvent
    {
        /// <summary>
        /// Raised as GameEvent.Bet with an S_C_Bet payload.
        /// </summary>
        public S_C_Bet data;

        public BET(S_C_Bet _data)
        {
            data = _data;
        }

        public System.Enum EventType
        {
            get { return GameEvent.Bet; }
        }
        public void DestroySelf()
        {

        }
        public string ToSring()
        {
            return EventType.ToString();
        }
    }

    //发牌状态
    public class CARD : IDestroy, EventHandleModel.IEvent
    {
        /// <summary>
        /// Raised as GameEvent.Card with an S_C_Card payload.
        /// </summary>
        public S_C_Card data;

        public CARD(S_C_Card _data)
        {
            data = _data;
        }

        public System.Enum EventType
        {
            get { return GameEvent.Card; }
        }
        public void DestroySelf()
        {

        }
        public string ToSring()
        {
            return EventType.ToString();
        }
    }

    //结算状态
    public class SETTLE : IDestroy, EventHandleModel.IEvent
    {
        /// <summary>
        /// Raised as GameEvent.Settle with an S_C_Settle payload.
        /// </summary>
        public S_C_Settle data;

        public SETTLE(S_C_Settle _data)
        {
            data = _data;
        }

        public System.Enum EventType
        {
            get { return GameEvent.Settle; }
        }
        public void DestroySelf()
        {

        }
        public string ToSring()
        {
            return EventType.ToString();
        }
    }

    //奖池结算状态
    public class JACKPOT : IDestroy, EventHandleModel.IEvent
    {
        /// <summary>
        /// Raised as GameEvent.Jackpot with an S_C_Jackpot payload.
        /// </summary>
        public S_C_Jackpot data;

        public JACKPOT(S_C_Jackpot _data)
        {
            data = _data;
        }

        public System.Enum EventType
        {
            get { return GameEvent.Jackpot; }
        }
        public void DestroySelf()
        {

        }
        public string ToSring()
        {
            return EventType.ToString();
        }
    }

    //用户下注错误
    public class USER_BET_ERROR : IDestroy, EventHandleModel.IEvent
    {
        /// <summary>
        /// The error payload is passed through unchanged; GameEvent.UserBetError separates it from
        /// the state events above.
        /// </summary>
        public UserBetError data;

        public USER_BET_ERROR(UserBetError _data)
        {
            data = _data;
        }

        public System.Enum EventType
        {
            get { return GameEvent.UserBetError; }
        }
        public void DestroySelf()
        {

        }
        public string ToSring()
        {
            return EventType.ToString();
        }
    }
}
