/*
 * Defines the client-side views of hall list entries and several hall event payloads. GameInfo and
 * RoomInfo each copy one hall message into ints and strings, converting sbyte text with
 * HNNetToolKit, and RoomContent keeps them in its lists. The event classes pair an HNHallEventID
 * with a payload and a ToSring log line.
 */
using Common;
using Content;
using EventHandleModel;
using System;
using Tools;
namespace RoomInterface
{
	/// <summary>
	/// gameId is the key RoomContent uses to merge and look up games; hotIndex and showIndex come
	/// from uBillboard and uViewIndex.
	/// </summary>
	public class GameInfo
	{
		public int gameKindId;
		public int gameId;
		public int hotIndex;
		public int showIndex;
		public string gameName;

		public GameInfo(MSG_GP_SC_GameNameInfo msgInfo)
		{
			gameKindId = (int)msgInfo.uKindID;
			gameId = (int)msgInfo.uNameID;
			hotIndex = (int)msgInfo.uBillboard;
			showIndex = (int)msgInfo.uViewIndex;
			gameName = HNNetToolKit.Instance.SbyteArrayToString(msgInfo.GameName);
		}
	}
	/// <summary>
	/// roomId is the merge key in RoomContent.RecvRoomList, and gameId links a room to its game for
	/// GetRoomsInfo.
	/// </summary>
	public class RoomInfo
	{
		public int roomId;
		public int gameId;
		public int gameKindId;
		public string IPAdress;
		public int Port;
		public int RoomLevelType;
		public int OnlineCount;
		public int BasePoint;
		public int MinPoint;
		public int MaxPoint;
		public int LessPointRequire;
		public int MaxPointRequire;


		public RoomInfo(MSG_GP_SC_GameRoomInfo msg_RoomInfo)
		{
			roomId = msg_RoomInfo.roomid;
			gameId = msg_RoomInfo.GameNameID;
			gameKindId = msg_RoomInfo.KindID;
			IPAdress = HNNetToolKit.Instance.SbyteArrayToString(msg_RoomInfo.szHost);
			Port = msg_RoomInfo.hostPort;
			RoomLevelType = msg_RoomInfo.ScreenType;
			OnlineCount = msg_RoomInfo.OnlineCount;
			BasePoint = msg_RoomInfo.iBasePoint;
			MinPoint = msg_RoomInfo.uPlyGameLessPoint;
			MaxPoint = msg_RoomInfo.uPlyGameMaxPoint;
			LessPointRequire = msg_RoomInfo.uLessPoint;
			MaxPointRequire = msg_RoomInfo.uMaxPoint;
		}
	}
    /// <summary>
    /// RoomContent raises this both when the hall reports the user playing in another room and when
    /// an enter-room reply names a different room; _connect holds that room.
    /// </summary>
    public class NotifyUserIsPlayingEvent : IDestroy, IEvent
    {
        public RoomInterface.RoomConnect _connect;

        #region IEvent 成员

        public virtual System.Enum EventType
        {
            get
            {
                return HallEvent.HNHallEventID.NotifyUserIsPlaying;
            }
        }

        public virtual string ToSring()
        {
            // Reads _connect, so it must not be called after DestroySelf has set it to null.
            string log = string.Format ( "EventType:{0},{1}", ( HallEvent.HNHallEventID.NotifyUserIsPlaying ).ToString (), _connect.GetString () );
            return log;
        }

        #endregion

        #region IDestroy 成员

        public void DestroySelf()
        {
            _connect = null;
        }

        #endregion


    }
   
    //当前玩家被踢
    public class NotifyWasKickOutGameEvent : HallEvent.HNRoomUserUpEvent
    {
        /// <summary>
        /// Carries the same fields as the stand-up event and differs only in EventType; RoomContent
        /// raises it for handle code 70.
        /// </summary>
        public NotifyWasKickOutGameEvent(int UserID, int DeskNo, int LogicSeat, int UserState, uint error)
            :base(UserID,DeskNo,LogicSeat,UserState,error)
        {
            
        }
        
        #region IEvent 成员

        public override System.Enum EventType
        {
            get
            {
                return HallEvent.HNHallEventID.NotifyWasKickOutGame;
            }
        }

        #endregion


    }

    /// <summary>
    /// 通知退出游戏完成，切换到大厅
    /// </summary>
    public class NotifyQuitGameComplateEvent : IDestroy , IEvent
    {
        public int GameNameID;

    

        #region IEvent 成员

        public virtual System.Enum EventType
        {
            get
            {
                return HallEvent.HNHallEventID.NotifyQuitGameComplate;
            }
        }

        #endregion

        #region IEvent 成员

        public virtual string ToSring()
        {
            string log = string.Format ( "EventType:{0},{1}", EventType, GameNameID );
            return log;
        }

        #endregion

        #region IDestroy 成员

        public void DestroySelf()
        {
        }

        #endregion
    }


    /// <summary>
    /// 某个游戏调用退出游戏
    /// </summary>
    public class NotifyCallGameQuitEvent : IDestroy, IEvent
    {
        public int GameNameID;
        /// <summary>
        /// Defaults to InRoom, the same default QuitPlayGame uses for its nextState.
        /// </summary>
        public BLMGameRunState NextState = BLMGameRunState.InRoom;

        #region IEvent 成员

        public virtual System.Enum EventType
        {
            get
            {
                return HallEvent.HNHallEventID.NotifyCallGameQuit;
            }
        }

        #endregion

        #region IEvent 成员

        public virtual string ToSring()
        {
            string log = string.Format ( "EventType:{0},{1}", EventType, GameNameID );
            return log;
        }

        #endregion

        #region IDestroy 成员

        public void DestroySelf()
        {
        }

        #endregion
    }
    /// <summary>
    /// Carries only the game name id, logged by ToSring next to the event type.
    /// </summary>
    public class NotifyUserEnterRoomEvent : IDestroy, IEvent
    {
        public int GameNameID;
        #region IEvent 成员

        public virtual System.Enum EventType
        {
            get
            {
                return HallEvent.HNHallEventID.NotifyUserEnterRoom;
            }
        }

        #endregion

        #region IEvent 成员

        public virtual string ToSring()
        {
            string log = string.Format ( "EventType:{0},{1}", EventType, GameNameID );
            return log;
        }

        #endregion

        #region IDestroy 成员

        public void DestroySelf()
        {
        }

        #endregion
    }
}
