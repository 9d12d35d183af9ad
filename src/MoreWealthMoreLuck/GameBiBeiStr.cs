/*
 * Event tagged GameEventID.Game_Start_BiBei that wraps a CMD_C_DaXiaoStart struct, stored exactly
 * as passed in. ToSring reports only the event ID.
 */
using Common;
using EventHandleModel;
using System;
using Tools;

namespace MoreWealthMoreLuck
{
    public class GameBiBeiStr : IDestroy, IEvent
    {
        public CMD_C_DaXiaoStart data;

        public GameBiBeiStr(CMD_C_DaXiaoStart _data)
        {
            data = _data;
        }

        public Enum EventType
        {
            get { return GameEventID.Game_Start_BiBei; }
        }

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
