/*
 * Event tagged GameEventID.Game_PondRefresh. GameLogicTable raises it for ASS_S_UPDATE_POND with
 * the CMD_S_Pond struct read from the message bytes, stored unchanged.
 */
using Common;
using EventHandleModel;
using System;
using Tools;

namespace MoreWealthMoreLuck
{
    /// <summary>
    ///奖池数据
    /// </summary>
    public class GamePondResult : IDestroy, IEvent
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
}
