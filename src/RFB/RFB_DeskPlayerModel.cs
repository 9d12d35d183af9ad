/*
 * Event wrappers for seated players. DESK_PLAYER_IN carries a DeskPlayerInfo, USER_UP carries one
 * long for the leave event, and REFRESH_DESK_USER_MONEY carries updated DeskPlayerInfo plus an
 * optional result code.
 */
using Common;

namespace RFB
{
    /// <summary>
    /// 牌桌玩家信息头像数据
    /// </summary>
    public class DESK_PLAYER_IN : IDestroy, EventHandleModel.IEvent
    {
        public DeskPlayerInfo data;

        public DESK_PLAYER_IN(DeskPlayerInfo _data)
        {
            data = _data;
        }

        public System.Enum EventType
        {
            get { return GameEvent.DeskPlayerIn; }
        }
        public void DestroySelf()
        {

        }
        public string ToSring()
        {
            return EventType.ToString();
        }
    }

    /// <summary>
    /// 牌桌玩家离开
    /// </summary>
    public class USER_UP : IDestroy, EventHandleModel.IEvent
    {
        public long data;

        public USER_UP(long _data)
        {
            data = _data;
        }

        public System.Enum EventType
        {
            get { return GameEvent.UserUp; }
        }
        public void DestroySelf()
        {

        }
        public string ToSring()
        {
            return EventType.ToString();
        }
    }

    /// <summary>
    /// 刷新玩家即时分数
    /// </summary>
    public class REFRESH_DESK_USER_MONEY : IDestroy, EventHandleModel.IEvent
    {
        /// <summary>
        /// 玩家数据
        /// </summary>
        public DeskPlayerInfo data;

        /// <summary>
        /// 判断牌桌输赢情况而使用的的code
        /// </summary>
        public uint handleCode; 
        /// <summary>
        /// This constructor leaves handleCode at its default of 0, the same value a caller could
        /// pass explicitly to the two-argument constructor.
        /// </summary>
        public REFRESH_DESK_USER_MONEY(DeskPlayerInfo _data)
        {
            data = _data;
        }

        public REFRESH_DESK_USER_MONEY(DeskPlayerInfo _data,uint code)
        {
            data = _data;
            handleCode = code;
        }

        public System.Enum EventType
        {
            // Each of the three types returns a fixed GameEvent value here, which is what a
            // listener keys on; ToSring returns that value's name.
            get { return GameEvent.RefreshDeskPlayerMoney; }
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
