/*
 * Event object for the server's double-up result: it wraps a CMD_S_DaXioRelult packet under
 * Game_BiBeiResult. BigOrSmallControl listens for it and reads the card, history and new win from
 * data. ToSring reports only the event ID, and DestroySelf holds nothing to release.
 */
using EventHandleModel;
using System;
using GoldenDragon;

namespace GoldenDragon
{
    /// <summary>
    /// 游戏场及状态响应事件
    /// </summary>
    public class GameBiBeiResultBack : Common.IDestroy, IEvent
    {
        public CMD_S_DaXioRelult data;
        public GameBiBeiResultBack(CMD_S_DaXioRelult _data)
        {
            data = _data;
        }

        #region properties

        /// <summary>
        /// 消息类型
        /// </summary>
        public Enum EventType
        {
            get { return GameEventID.Game_BiBeiResult; }
        }

        #endregion

        /// <summary>
        /// 自描述
        /// </summary>
        /// <returns></returns>
        public virtual string ToSring()
        {
            string str = string.Format("EventType:{0}",
                GameEventID.Game_BiBeiResult.ToString());

            return str;
        }
        public void DestroySelf()
        {


        }
    }
}
