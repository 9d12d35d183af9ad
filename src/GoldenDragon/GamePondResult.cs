/*
 * Event object that passes a CMD_S_Pond packet from the server to listeners under
 * Game_PondRefresh. Subscribers read the packet through the public data field. ToSring reports
 * only the event ID, and DestroySelf has nothing to release.
 */
using EventHandleModel;
using System;
using GoldenDragon;

namespace GoldenDragon
{
    /// <summary>
    /// 游戏当前水池概率
    /// </summary>
    public class GamePondResult : Common.IDestroy, IEvent
    {
        public CMD_S_Pond data;
        public GamePondResult(CMD_S_Pond _data)
        {
            data = _data;
        }

        #region properties

        /// <summary>
        /// 消息类型
        /// </summary>
        public Enum EventType
        {
            get { return GameEventID.Game_PondRefresh; }
        }

        #endregion

        /// <summary>
        /// 自描述
        /// </summary>
        /// <returns></returns>
        public virtual string ToSring()
        {
            string str = string.Format("EventType:{0}",
                GameEventID.Game_PondRefresh.ToString());

            return str;
        }
        public void DestroySelf()
        {


        }
    }
}
