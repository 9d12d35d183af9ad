/*
 * Reports a room login step: success and finished flags plus a code tip string. ToSring logs all
 * three, and DestroySelf drops the tip string.
 */
using System;
using Common;
using EventHandleModel;

namespace HallEvent
{
    /// <summary>
    /// 游戏房间，登陆进入事件类
    /// </summary>
    public class HNRoomLoginEvent : IEvent, IDestroy
    {
        public bool IsSuccess;
        public bool IsFinished;
        public string CodeTip;
        #region IEvent implementation
        public Enum EventType
        {
            get
            {
                return HNHallEventID.Room_Login_Event;
            }
        }
        public string ToSring()
        {
            string format = string.Format("EventType:{0},IsSuccess:{1},IsFinished:{2},CodeTip:{3}",
                  HNHallEventID.Room_Login_Event.ToString(),
                  IsSuccess,IsFinished, CodeTip);
            return format;

        }
        #endregion

        #region IDestroy implementation

        public  void DestroySelf()
        {
            // Only the string is cleared; the two flags keep their values.
            this.CodeTip = null;
        }

        #endregion
    }
}
