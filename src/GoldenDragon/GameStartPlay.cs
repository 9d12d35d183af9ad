/*
 * Event object that wraps a CMD_C_StartRoll packet under Game_Start_Play so it can pass through
 * the event center. Handlers read it from data. ToSring gives only the event ID, and DestroySelf
 * has nothing to clean up.
 */
using EventHandleModel;
using System;
using GoldenDragon;

namespace GoldenDragon
{
    /// <summary>
    /// 开始游戏
    /// </summary>
    public class GameStartPlay : Common.IDestroy, IEvent
    {
        public CMD_C_StartRoll data;
        public GameStartPlay(CMD_C_StartRoll _data)
        {
            data = _data;
        }

    	#region properties

    	/// <summary>
    	/// 消息类型
        /// </summary>
        public Enum EventType
        {
            get { return GameEventID.Game_Start_Play; }
        }

        #endregion

        /// <summary>
        /// 自描述
        /// </summary>
        /// <returns></returns>
        public virtual string ToSring()
        {
            string str = string.Format("EventType:{0}", GameEventID.Game_Start_Play.ToString());

            return str;
        }
        public void DestroySelf()
        {


        }
    }
}
