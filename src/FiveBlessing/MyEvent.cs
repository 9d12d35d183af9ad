/*
 * Event classes that go through the event system. Each one implements IEvent, whose EventType
 * returns one fixed GameEventID, and listeners such as BetView subscribe by that ID and cast the
 * event back to read its public fields. Game results carry structs decoded from server messages by
 * GameLogicTable; the ViewProperty classes carry one number for the view; the ContentToView
 * classes carry small payloads or none. Each class has an empty DestroySelf and a virtual ToSring
 * that formats only the event type, not the payload.
 */
using System;
using Common;
using EventHandleModel;

namespace FiveBlessing
{
    /// <summary>
    /// Carries only the ID of a user, under Game_UserUp_Result.
    /// </summary>
    public class GameUserUpResult : Common.IDestroy, EventHandleModel.IEvent
    {
        public int _userID;

        public GameUserUpResult(int userID)
        {
            this._userID = userID;
        }


        public Enum EventType
        {
            get { return GameEventID.Game_UserUp_Result; }
        }

        /// <summary>
        /// Formats only the event ID name, for example "EventType:Game_UserUp_Result". Every other
        /// class repeats this pattern with its own ID.
        /// </summary>
        public virtual string ToSring()
        {
            string str = string.Format("EventType:{0}", GameEventID.Game_UserUp_Result.ToString());
            return str;
        }

        /// <summary>
        /// Empty, because the class owns nothing to release.
        /// </summary>
        public void DestroySelf()
        {
        }
    }

    /// <summary>
    /// Wraps the CMD_S_Update_UserMoney struct from HN_S_Update_Money; GameLogicTable creates it
    /// only for users other than the local one.
    /// </summary>
    public class GameUpdateUserMoneyResult : Common.IDestroy, EventHandleModel.IEvent
    {
        public CMD_S_Update_UserMoney data;

        public GameUpdateUserMoneyResult(CMD_S_Update_UserMoney _data)
        {
            data = _data;
        }

        public Enum EventType
        {
            get { return GameEventID.Game_UpUserMoney_Result; }
        }

        public virtual string ToSring()
        {
            string str = string.Format("EventType:{0}", GameEventID.Game_UpUserMoney_Result.ToString());
            return str;
        }

        public void DestroySelf()
        {
        }
    }

    /// <summary>
    /// Wraps the pond struct from HN_S_PondPush and is published under Game_PondRefresh.
    /// </summary>
    public class GamePondResult : Common.IDestroy, EventHandleModel.IEvent
    {
        public CMD_S_Pond data;

        public GamePondResult(CMD_S_Pond _data)
        {
            data = _data;
        }

        public Enum EventType
        {
            get { return GameEventID.Game_PondRefresh; }
        }

        public virtual string ToSring()
        {
            string str = string.Format("EventType:{0}", GameEventID.Game_PondRefresh.ToString());
            return str;
        }

        public void DestroySelf()
        {
        }
    }

    /// <summary>
    /// Carries the wild-selection struct from HN_S_Wild_Reference, published under
    /// Game_FreeTime_Result.
    /// </summary>
    public class GameFreeTimeResult : Common.IDestroy, EventHandleModel.IEvent
    {
        public CMD_S_SELECT_Wild data;

        public GameFreeTimeResult(CMD_S_SELECT_Wild _data)
        {
            data = _data;
        }

        public Enum EventType
        {
            get { return GameEventID.Game_FreeTime_Result; }
        }

        public virtual string ToSring()
        {
            string str = string.Format("EventType:{0}", GameEventID.Game_FreeTime_Result.ToString());
            return str;
        }

        public void DestroySelf()
        {
        }
    }

    /// <summary>
    /// Wraps one pond-win entry from HN_S_PondWinUserList; GameLogicTable never creates it for
    /// entries with user ID 0.
    /// </summary>
    public class GamePondWinUserListResult : Common.IDestroy, EventHandleModel.IEvent
    {
        public CMD_S_Pond_Win_User data;

        public GamePondWinUserListResult(CMD_S_Pond_Win_User _data)
        {
            data = _data;
        }

        public Enum EventType
        {
            get { return GameEventID.Game_PondUserListResult; }
        }

        public virtual string ToSring()
        {
            string str = string.Format("EventType:{0}", GameEventID.Game_PondUserListResult.ToString());
            return str;
        }

        public void DestroySelf()
        {
        }
    }

    /// <summary>
    /// Carries a single money value under ViewProperty_UserMoney.
    /// </summary>
    public class PropertyUserMoneyResult : Common.IDestroy, EventHandleModel.IEvent
    {
        public long data;

        public PropertyUserMoneyResult(long _data)
        {
            data = _data;
        }

        public Enum EventType
        {
            get { return GameEventID.ViewProperty_UserMoney; }
        }

        public virtual string ToSring()
        {
            string str = string.Format("EventType:{0}", GameEventID.ViewProperty_UserMoney.ToString());
            return str;
        }

        public void DestroySelf()
        {
        }
    }

    /// <summary>
    /// BetView reads data as the win amount to show or count up to. A value of 0 resets the
    /// display, and the behavior for other values depends on iWinType.
    /// </summary>
    public class PropertyUserWinMoneyResult : Common.IDestroy, EventHandleModel.IEvent
    {
        public long data;

        public PropertyUserWinMoneyResult(long _data)
        {
            data = _data;
        }

        public Enum EventType
        {
            get { return GameEventID.viewproperty_WinMoney; }
        }

        public virtual string ToSring()
        {
            string str = string.Format("EventType:{0}", GameEventID.viewproperty_WinMoney.ToString());
            return str;
        }

        public void DestroySelf()
        {
        }
    }

    /// <summary>
    /// BetView subscribes to this ID but ignores data and recomputes the total from GameConfig.
    /// </summary>
    public class PropertySingleResult : Common.IDestroy, EventHandleModel.IEvent
    {
        public int data;

        public PropertySingleResult(int _data)
        {
            data = _data;
        }


        public Enum EventType
        {
            get { return GameEventID.ViewProperty_SingleBet; }
        }

        public virtual string ToSring()
        {
            string str = string.Format("EventType:{0}", GameEventID.ViewProperty_SingleBet.ToString());
            return str;
        }

        public void DestroySelf()
        {
        }
    }

    /// <summary>
    /// BetView treats data of -1 as the signal to hide the free-game display; any other value is
    /// shown as the remaining count.
    /// </summary>
    public class PropertyFreeTimeResult : Common.IDestroy, EventHandleModel.IEvent
    {
        public int data;

        public PropertyFreeTimeResult(int _data)
        {
            data = _data;
        }


        public Enum EventType
        {
            get { return GameEventID.viewproperty_FreeTime; }
        }

        public virtual string ToSring()
        {
            string str = string.Format("EventType:{0}", GameEventID.viewproperty_FreeTime.ToString());
            return str;
        }

        public void DestroySelf()
        {
        }
    }

    /// <summary>
    /// Carries one integer under ContentToView_PlayerUp.
    /// </summary>
    public class ContentToViewPlayerUpResult : Common.IDestroy, EventHandleModel.IEvent
    {
        public int data;

        public ContentToViewPlayerUpResult(int _data)
        {
            data = _data;
        }


        public Enum EventType
        {
            get { return GameEventID.ContentToView_PlayerUp; }
        }

        public virtual string ToSring()
        {
            string str = string.Format("EventType:{0}", GameEventID.ContentToView_PlayerUp.ToString());
            return str;
        }

        public void DestroySelf()
        {
        }
    }

    /// <summary>
    /// Has no payload; the event ID alone is the message.
    /// </summary>
    public class ContentToViewBasketRateResult : Common.IDestroy, EventHandleModel.IEvent
    {
        public ContentToViewBasketRateResult()
        {

        }

        public Enum EventType
        {
            get { return GameEventID.ContentToView_BasketRate; }
        }

        public virtual string ToSring()
        {
            string str = string.Format("EventType:{0}", GameEventID.ContentToView_BasketRate.ToString());
            return str;
        }

        public void DestroySelf()
        {
        }
    }

    /// <summary>
    /// Carries a PlayerInfoData reference under ContentToView_UserJoin.
    /// </summary>
    public class ContentToViewUserJoinResult : Common.IDestroy, EventHandleModel.IEvent
    {
        public PlayerInfoData _data;

        public ContentToViewUserJoinResult(PlayerInfoData data)
        {
            _data = data;
        }


        public Enum EventType
        {
            get { return GameEventID.ContentToView_UserJoin; }
        }

        public virtual string ToSring()
        {
            string str = string.Format("EventType:{0}", GameEventID.ContentToView_UserJoin.ToString());
            return str;
        }

        public void DestroySelf()
        {
        }
    }

    /// <summary>
    /// Has no payload; the event ID alone is the message.
    /// </summary>
    public class ContentToViewGamePlayResult : Common.IDestroy, EventHandleModel.IEvent
    {
        public ContentToViewGamePlayResult()
        {

        }

        public Enum EventType
        {
            get { return GameEventID.ContentToView_Play; }
        }

        public virtual string ToSring()
        {
            string str = string.Format("EventType:{0}", GameEventID.ContentToView_Play.ToString());
            return str;
        }

        public void DestroySelf()
        {
        }
    }

    /// <summary>
    /// Pairs a user ID with that user's money value.
    /// </summary>
    public class ContentToViewUserMoneyUpdateResult : Common.IDestroy, EventHandleModel.IEvent
    {
        public int _userID;
        public long _userMoney;

        public ContentToViewUserMoneyUpdateResult(int userID, long userMoney)
        {
            this._userID = userID;
            this._userMoney = userMoney;
        }


        public Enum EventType
        {
            get { return GameEventID.ContentToView_UserMoneyUpdate; }
        }

        public virtual string ToSring()
        {
            string str = string.Format("EventType:{0}", GameEventID.ContentToView_UserMoneyUpdate.ToString());
            return str;
        }

        public void DestroySelf()
        {
        }
    }

    /// <summary>
    /// Carries both pond values, front and current, in one event.
    /// </summary>
    public class ContentToViewUpdatePondResult : Common.IDestroy, EventHandleModel.IEvent
    {
        public long FrontPond;
        public long CurrentPond;

        public ContentToViewUpdatePondResult(long frontPond, long currentPond)
        {
            FrontPond = frontPond;
            CurrentPond = currentPond;
        }

        public Enum EventType
        {
            get { return GameEventID.ContentToView_UpdatePond; }
        }

        public virtual string ToSring()
        {
            string str = string.Format("EventType:{0}", GameEventID.ContentToView_UpdatePond.ToString());
            return str;

        }

        public void DestroySelf()
        {
        }
    }

    /// <summary>
    /// Has no payload; the event ID alone is the message.
    /// </summary>
    public class ContentToViewFreeTimeResult : Common.IDestroy, EventHandleModel.IEvent
    {
        public ContentToViewFreeTimeResult()
        {
        }

        public Enum EventType
        {
            get { return GameEventID.ContentToView_FreeTime; }
        }

        public virtual string ToSring()
        {
            string str = string.Format("EventType:{0}", GameEventID.ContentToView_FreeTime.ToString());
            return str;
        }

        public void DestroySelf()
        {
        }
    }

}
