/*
 * Carries one chat message, with sender and target IDs, a default-message index and an in-game
 * flag. Every field is public and set by the sender, and all of them are written into the ToSring
 * log line.
 */
using System;
using Common;
using EventHandleModel;

namespace HallEvent
{
    /// <summary>
    /// 游戏大厅，房间聊天事件
    /// </summary>
    public class HNRoomChatEvent : IEvent, IDestroy
    {
        public int SendUid;
        public int TargetId;
        public int defaultIndex;
		public string msg;
		public bool InGame;

        public HNRoomChatEvent()
        {

        }

        #region IEvent implementation

        public Enum EventType
        {
            get
            {
                return HNHallEventID.Game_Chat_Event;
            }
        }

        #endregion

        #region IDestroy implementation

        public void DestroySelf()
        {
        }

        #endregion

        #region IEvent Members

        public string ToSring()
        {
            // The message text itself is placed in the log line, between the event name and the
            // IDs.
            string format = string.Format("EventType:{0},msg:{1},SendUid:{2},TargetId:{3},defaultIndex:{4},InGame:{5}",
                   HNHallEventID.Game_Chat_Event.ToString(),
                   msg,SendUid,TargetId,defaultIndex,InGame);
            return format;

        }

        #endregion
    }
}
