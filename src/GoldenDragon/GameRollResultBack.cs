/*
 * Event object that delivers a CMD_S_TypeScroll packet to listeners under Game_RollResultBack. The
 * packet is stored unchanged in data for handlers to read. ToSring returns only the event ID, and
 * DestroySelf holds nothing to free.
 */
using EventHandleModel;
using System;
using GoldenDragon;

namespace GoldenDragon
{
    /// <summary>
    /// 游戏场及状态响应事件
    /// </summary>
    public class GameRollResultBack : Common.IDestroy, IEvent
    {
        public CMD_S_TypeScroll data;
        public GameRollResultBack(CMD_S_TypeScroll _data)
        {
            data = _data;
        }

        #region properties

        /// <summary>
        /// 消息类型
        /// </summary>
        public Enum EventType
        {
            get { return GameEventID.Game_RollResultBack; }
        }

        #endregion

        /// <summary>
        /// 自描述
        /// </summary>
        /// <returns></returns>
        public virtual string ToSring()
        {
            string str = string.Format("EventType:{0}",
                GameEventID.Game_RollResultBack.ToString());

            return str;
        }
        public void DestroySelf()
        {


        }
    }
}
