/*
 * Event tagged GameEventID.Game_Start_Play that wraps a CMD_C_StartRoll struct exactly as passed
 * to the constructor. ToSring logs only the ID, and DestroySelf does nothing.
 */
using Common;
using EventHandleModel;
using System;
using Tools;

namespace MoreWealthMoreLuck
{
    /// <summary>
    /// 开始滚动
    /// </summary>
    public class GameStartPlay : IDestroy, IEvent
    {
        public CMD_C_StartRoll data;

        public GameStartPlay(CMD_C_StartRoll _data)
        {
            data = _data;
        }

        public Enum EventType
        {
            get { return GameEventID.Game_Start_Play; }
        }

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
