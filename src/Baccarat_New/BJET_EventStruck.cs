/*
 * Event payload classes for the baccarat table. Each one wraps a piece of game data in public
 * fields set by its constructor. Each reports a fixed BJL_EventID through EventType so EventCenter
 * can route it, and returns that ID's name from ToSring. Producers such as BJL_PokerContent build
 * an event and pass it to EventCenter.TriggerEvent, and listeners read the fields back.
 * DestroySelf is empty in every class, so an event holds nothing beyond its fields.
 */
using System;
using System.Collections.Generic;
using Common;
using EventHandleModel;


namespace Baccarat_New
{
    /// <summary>
    /// 金币改变
    /// </summary>
    public class USER_MONEY_CHANGE_EVENT : IDestroy, IEvent
    {
        /// <summary> 改变金额 </summary>
        public List<long> changeMoney = new List<long>();

        /// <summary>
        /// Balances after the change. This stays empty when the one-argument constructor is used,
        /// so listeners must not assume it has as many entries as changeMoney.
        /// </summary>
        public List<long> currentMoney = new List<long>();

        /// <summary>
        /// Copies the elements of the given list with AddRange instead of keeping the caller's
        /// list, so later edits to that list do not alter the event. A null argument throws
        /// ArgumentNullException.
        /// </summary>
        public USER_MONEY_CHANGE_EVENT(List<long> _changeMoney)
        {
            this.changeMoney.AddRange(_changeMoney);
        }

        /// <summary>
        /// Both lists are copied element by element, and nothing checks that they have the same
        /// length.
        /// </summary>
        public USER_MONEY_CHANGE_EVENT(List<long> _changeMoney, List<long> currentMoney)
        {
            this.changeMoney.AddRange(_changeMoney);
            this.currentMoney.AddRange(currentMoney);
        }

        public Enum EventType
        {
            get { return BJL_EventID.UserMoneyChange; }
        }

        public void DestroySelf()
        {
        }

        /// <summary>
        /// Returns the enum member name of EventType, for example "UserMoneyChange". The method is
        /// spelled ToSring, so it does not override object.ToString.
        /// </summary>
        public string ToSring()
        {
            return EventType.ToString();
        }
    }

    public class CHIP_NUM_CHANGE_EVENT : IDestroy, IEvent
    {
        public ChipsNum data;
        /// <summary>
        /// 用于标记是否显示闪烁效果
        /// </summary>
        public bool IsShow;

        public CHIP_NUM_CHANGE_EVENT(ChipsNum _data,bool isshow)
        {
            this.data = _data;
            IsShow = isshow;
        }

        public Enum EventType
        {
            get { return BJL_EventID.ChipsNumChange; }
        }

        public void DestroySelf()
        {
        }

        public string ToSring()
        {
            return EventType.ToString();
        }
    }

    public class CHIP_STATE_CHANGE_EVENT : IDestroy, IEvent
    {
        public bool data;

        public CHIP_STATE_CHANGE_EVENT(bool _data)
        {
            this.data = _data;
        }

        /// <summary>
        /// Reports BJL_EventID.ChipsNumChange, the same ID that CHIP_NUM_CHANGE_EVENT returns. A
        /// listener on that ID therefore receives both types and has to check the concrete type
        /// before reading data.
        /// </summary>
        public Enum EventType
        {
            get { return BJL_EventID.ChipsNumChange; }
        }

        public void DestroySelf()
        {
        }

        public string ToSring()
        {
            return EventType.ToString();
        }
    }

    public class CURRENT_TIME_EVENT : IDestroy, IEvent
    {
        public CurrentTime data;

        public CURRENT_TIME_EVENT(CurrentTime _data)
        {
            this.data = _data;
        }

        public Enum EventType
        {
            get { return BJL_EventID.CurrentTime; }
        }

        public void DestroySelf()
        {
        }

        public string ToSring()
        {
            return EventType.ToString();
        }
    }

    public class STATE_CHANGE_EVENT : IDestroy, IEvent
    {
        public GameState data;
        /// <summary>
        /// Whether the local player has placed a bet, passed along with the new state.
        /// </summary>
        public bool playerHasBet;

        public STATE_CHANGE_EVENT(GameState _data, bool playerbet)
        {
            this.data = _data;
            this.playerHasBet = playerbet;
        }

        public Enum EventType
        {
            get { return BJL_EventID.StateChange; }
        }

        public void DestroySelf()
        {
        }

        public string ToSring()
        {
            return EventType.ToString();
        }
    }

    public class HISTORY_CHANGE_EVENT : IDestroy, IEvent
    {
        public HistoryRecord data;

        public HISTORY_CHANGE_EVENT(HistoryRecord _data)
        {
            this.data = _data;
        }

        public Enum EventType
        {
            get { return BJL_EventID.HistoryChange; }
        }

        public void DestroySelf()
        {
        }

        public string ToSring()
        {
            return EventType.ToString();
        }
    }

    public class SHOW_OLD_CHIPS_EVENT : IDestroy, IEvent
    {
        public BetData data;

        public SHOW_OLD_CHIPS_EVENT(BetData _data)
        {
            this.data = _data;
        }

        public Enum EventType
        {
            get { return BJL_EventID.ShowOldChips; }
        }

        public void DestroySelf()
        {
        }

        public string ToSring()
        {
            return EventType.ToString();
        }
    }

    public class SHOW_OLD_POKER_EVENT : IDestroy, IEvent
    {
        /// <summary>
        /// Card data that BJL_PokerContent raises when a state snapshot for GS_Deing or GS_Deal
        /// arrives.
        /// </summary>
        public Deing data;

        public SHOW_OLD_POKER_EVENT(Deing _data)
        {
            this.data = _data;
        }

        public Enum EventType
        {
            get { return BJL_EventID.ShowOldPoker; }
        }

        public void DestroySelf()
        {
        }

        public string ToSring()
        {
            return EventType.ToString();
        }
    }

    public class SHOW_MY_DESKNUM_EVENT : IDestroy, IEvent
    {
        /// <summary>
        /// Carries settlement data and is routed under ShowDeskResult, not under an ID matching the
        /// class name.
        /// </summary>
        public SettleData data;

        public SHOW_MY_DESKNUM_EVENT(SettleData _data)
        {
            this.data = _data;
        }

        public Enum EventType
        {
            get { return BJL_EventID.ShowDeskResult; }
        }

        public void DestroySelf()
        {
        }

        public string ToSring()
        {
            return EventType.ToString();
        }
    }

    public class SHOW_OLD_DESKNUM_EVENT : IDestroy, IEvent
    {
        /// <summary>
        /// Holds the same BetData type as SHOW_OLD_CHIPS_EVENT but is routed under ShowDeskBetNum,
        /// so the two are told apart by ID.
        /// </summary>
        public BetData data;

        public SHOW_OLD_DESKNUM_EVENT(BetData _data)
        {
            this.data = _data;
        }

        public Enum EventType
        {
            get { return BJL_EventID.ShowDeskBetNum; }
        }

        public void DestroySelf()
        {
        }

        public string ToSring()
        {
            return EventType.ToString();
        }
    }

    public class REFRESH_MY_MONEY_EVENT : IDestroy, IEvent
    {
        /// <summary>
        /// A single balance value, unlike USER_MONEY_CHANGE_EVENT, which carries lists.
        /// </summary>
        public long data;

        public REFRESH_MY_MONEY_EVENT(long _data)
        {
            this.data = _data;
        }

        public Enum EventType
        {
            get { return BJL_EventID.RefreshMyMoney; }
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
