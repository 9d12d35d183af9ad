/*
 * Event object that wraps a CMD_C_DaXiaoStart double-up request under the Game_Start_BiBei ID and
 * exposes it as data. This is the same packet type BigOrSmallControl fills with its small, middle
 * or big choice. It holds no other state, so ToSring gives only the event ID and DestroySelf does
 * nothing.
 */
using EventHandleModel;
using System;
using GoldenDragon;

namespace GoldenDragon
{
    /// <summary>
    /// 开始比倍
    /// </summary>
    public class GameBiBeiStr : Common.IDestroy, IEvent
    {
        public CMD_C_DaXiaoStart data;
        public GameBiBeiStr(CMD_C_DaXiaoStart _data)
        {
            data = _data;
        }

        #region properties

        /// <summary>
        /// 消息类型
        /// </summary>
        public Enum EventType
        {
            get { return GameEventID.Game_Start_BiBei; }
        }

        #endregion

        /// <summary>
        /// 自描述
        /// </summary>
        /// <returns></returns>
        public virtual string ToSring()
        {
            string str = string.Format("EventType:{0}", GameEventID.Game_Start_BiBei.ToString());

            return str;
        }
        public void DestroySelf()
        {


        }
    }
}
