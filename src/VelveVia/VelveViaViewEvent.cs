/*
 * Events sent toward the views, built the same way as the game events. The constructor stores the
 * payload, EventType gives a fixed GameEventID, ToSring formats it, and DestroySelf does nothing.
 * Class and array payloads are held by reference, so the sender and every handler see one shared
 * object. long, int and bool payloads are copies.
 */
using System;
using EventHandleModel;
using Common;

namespace VelveVia
{
    public class CTVAddPlayerResult : IDestroy, IEvent
    {
        /// <summary>
        /// PlayerInfoData is a class, so handlers receive the very object the sender built, and any
        /// change to it is seen everywhere.
        /// </summary>
        public PlayerInfoData data;

        public CTVAddPlayerResult(PlayerInfoData _data)
        {
            data = _data;
        }

        public Enum EventType
        {
            get { return GameEventID.CTV_PlayerJionResult; }
        }

        /// <summary>
        /// As with the game events, ToSring does not replace ToString, so only an explicit call
        /// gives the formatted id.
        /// </summary>
        public virtual string ToSring()
        {
            string log = string.Format("EventType:{0}", GameEventID.CTV_PlayerJionResult.ToString());
            return log;
        }

        public void DestroySelf()
        {

        }
    }

    public class CTVRemovePlayerResult : IDestroy, IEvent
    {
        public int data;

        public CTVRemovePlayerResult(int _data)
        {
            data = _data;
        }

        public Enum EventType
        {
            get { return GameEventID.CTV_PlayerUpResult; }
        }

        public virtual string ToSring()
        {
            string log = string.Format("EventType:{0}", GameEventID.CTV_PlayerUpResult.ToString());
            return log;
        }

        public void DestroySelf()
        {

        }
    }

    public class CTVBetValueChangeResult : IDestroy, IEvent
    {
        /// <summary>
        /// The array is not copied; if the sender later refills the same array, handlers still
        /// holding this event see the new values.
        /// </summary>
        public int[] _data;

        public CTVBetValueChangeResult(int[] _data)
        {
            this._data = _data;
        }

        public Enum EventType
        {
            get { return GameEventID.CTV_BetValueChange; }
        }

        public virtual string ToSring()
        {
            string log = string.Format("EventType:{0}", GameEventID.CTV_BetValueChange.ToString());
            return log;
        }

        public void DestroySelf()
        {

        }
    }

    public class CTVHistoryResult : IDestroy, IEvent
    {
        /// <summary>
        /// Shares the caller's array in the same way as CTVBetValueChangeResult, so the history
        /// must not be refilled while handlers use it.
        /// </summary>
        public int[] _data;

        public CTVHistoryResult(int[] _data)
        {
            this._data = _data;
        }

        public Enum EventType
        {
            get { return GameEventID.CTV_History; }
        }

        public virtual string ToSring()
        {
            string log = string.Format("EventType:{0}", GameEventID.CTV_History.ToString());
            return log;
        }

        public void DestroySelf()
        {

        }
    }

    public class CTVRateResult : IDestroy, IEvent
    {
        /// <summary>
        /// Also shares the caller's array, so the rates seen by handlers change if that array is
        /// changed.
        /// </summary>
        public int[] _data;

        public CTVRateResult(int[] _data)
        {
            this._data = _data;
        }

        public Enum EventType
        {
            get { return GameEventID.CTV_Rate; }
        }

        public virtual string ToSring()
        {
            string log = string.Format("EventType:{0}", GameEventID.CTV_Rate.ToString());
            return log;
        }

        public void DestroySelf()
        {

        }
    }

    public class CTVStartResult : IDestroy, IEvent
    {
        /// <summary>
        /// A single bool copy; it is the only payload this event carries.
        /// </summary>
        public bool _data;

        public CTVStartResult(bool _data)
        {
            this._data = _data;
        }

        public Enum EventType
        {
            get { return GameEventID.CTV_Start; }
        }

        public virtual string ToSring()
        {
            string log = string.Format("EventType:{0}", GameEventID.CTV_Start.ToString());
            return log;
        }

        public void DestroySelf()
        {

        }
    }

    public class CTVUpdatePondResult : IDestroy, IEvent
    {
        /// <summary>
        /// Two unnamed longs; only the order of the constructor arguments tells them apart, _data1
        /// first and _data2 second.
        /// </summary>
        public long _data1;
        public long _data2;

        public CTVUpdatePondResult(long _data1, long _data2)
        {
            this._data1 = _data1;
            this._data2 = _data2;
        }

        public Enum EventType
        {
            get { return GameEventID.CTV_UpdatePond; }
        }

        public virtual string ToSring()
        {
            string log = string.Format("EventType:{0}", GameEventID.CTV_UpdatePond.ToString());
            return log;
        }

        public void DestroySelf()
        {

        }
    }

    public class CTVUpdateUserBetResult : IDestroy, IEvent
    {
        /// <summary>
        /// Holds a bet type and an amount as well as the user id, while CMD_S_UpdateBet carries
        /// only a UserId.
        /// </summary>
        public int userID;
        public int _type;
        public long betValue;

        public CTVUpdateUserBetResult(int _userID, int _type, long _betValue)
        {
            userID = _userID;
            this._type = _type;
            betValue = _betValue;
        }

        public Enum EventType
        {
            get { return GameEventID.CTV_UpdateBet; }
        }

        public virtual string ToSring()
        {
            string log = string.Format("EventType:{0}", GameEventID.CTV_UpdateBet.ToString());
            return log;
        }

        public void DestroySelf()
        {

        }
    }

    public class PropertyMyMoneyResult : IDestroy, IEvent
    {
        /// <summary>
        /// A long copied in at construction, so later changes to the sender's variable do not reach
        /// this event.
        /// </summary>
        public long data;

        public PropertyMyMoneyResult(long _data)
        {
            data = _data;
        }

        public Enum EventType
        {
            get { return GameEventID.Property_MyMoney; }
        }

        public virtual string ToSring()
        {
            string log = string.Format("EventType:{0}", GameEventID.Property_MyMoney.ToString());
            return log;
        }

        public void DestroySelf()
        {

        }
    }

    public class PropertyMyWinSocreResult : IDestroy, IEvent
    {
        /// <summary>
        /// A separate event id from PropertyMyMoneyResult, so the win score and the balance, both
        /// long copies, arrive on different ids.
        /// </summary>
        public long data;

        public PropertyMyWinSocreResult(long _data)
        {
            data = _data;
        }

        public Enum EventType
        {
            get { return GameEventID.Property_MyWinSocre; }
        }

        public virtual string ToSring()
        {
            string log = string.Format("EventType:{0}", GameEventID.Property_MyWinSocre.ToString());
            return log;
        }

        public void DestroySelf()
        {

        }
    }

    public class PropertyPondSocreResult : IDestroy, IEvent
    {
        /// <summary>
        /// Pond value as a long copy under its own Property_Pond id.
        /// </summary>
        public long data;

        public PropertyPondSocreResult(long _data)
        {
            data = _data;
        }

        public Enum EventType
        {
            get { return GameEventID.Property_Pond; }
        }

        public virtual string ToSring()
        {
            string log = string.Format("EventType:{0}", GameEventID.Property_Pond.ToString());
            return log;
        }

        public void DestroySelf()
        {

        }
    }

    public class SecondaryHelpPanelResult : IDestroy, IEvent
    {
        /// <summary>
        /// Shares the caller's int array like the CTV array events, without copying it.
        /// </summary>
        public int[] _data;

        public SecondaryHelpPanelResult(int[] _data)
        {
            this._data = _data;
        }

        public Enum EventType
        {
            get { return GameEventID.Secondary_HelpPanel; }
        }

        public virtual string ToSring()
        {
            string log = string.Format("EventType:{0}", GameEventID.Secondary_HelpPanel.ToString());
            return log;
        }

        public void DestroySelf()
        {

        }
    }

    public class SecondaryRankPanelResult : IDestroy, IEvent
    {

        /// <summary>
        /// Carries no payload; the event type is its only content.
        /// </summary>
        public SecondaryRankPanelResult()
        {
        }

        public Enum EventType
        {
            get { return GameEventID.Secondary_RankPanel; }
        }

        public virtual string ToSring()
        {
            string log = string.Format("EventType:{0}", GameEventID.Secondary_RankPanel.ToString());
            return log;
        }

        public void DestroySelf()
        {

        }
    }

    public class SecondaryWinPanelResult : IDestroy, IEvent
    {
        public bool _isShow;
        public int _winType;
        public long _winMoney;
        public int _animalType;

        /// <summary>
        /// The one-argument form leaves _winType, _winMoney and _animalType at 0; only the
        /// four-argument form below fills them.
        /// </summary>
        public SecondaryWinPanelResult(bool isShow)
        {
            _isShow = isShow;
        }

        public SecondaryWinPanelResult(bool isShow, int winType, long winMoney, int animalType)
        {
            _isShow = isShow;
            _winType = winType;
            _winMoney = winMoney;
            _animalType = animalType;
        }

        public Enum EventType
        {
            get { return GameEventID.Secondary_WinPanel; }
        }

        public virtual string ToSring()
        {
            string log = string.Format("EventType:{0}", GameEventID.Secondary_WinPanel.ToString());
            return log;
        }

        public void DestroySelf()
        {

        }
    }
}
