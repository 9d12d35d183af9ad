using System;
using Common;
using EventHandleModel;

namespace HallEvent
{
    /// <summary>
    /// 昵称或ID查询结果事件
    /// </summary>
    public class HNQueryNickOrUidResultEvent : HNTipEvent
    {
        /// <summary>
        /// True when the reply holds a nickname, false when it holds a user id.
        /// </summary>
        public bool isNickName;
        public string NickName = string.Empty;
        public int Uid;

        #region IEvent implementation
        public override Enum EventType
        {
            get
            {
                return HNHallEventID.Hall_QueryNickOrUid;
            }
        }

        public override string enumType
        {
            get
            {
                return HNHallEventID.Hall_QueryNickOrUid.ToString();
            }
        }
        #endregion
    }
}
