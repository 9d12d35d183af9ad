/*
 * Event tagged GameEventID.Game_AddBetResult that wraps one CMD_S_ADD_BeiShu server struct
 * unchanged. ToSring logs only the event ID, and DestroySelf has nothing to release.
 */
using Common;
using EventHandleModel;
using System;
using Tools;

namespace MoreWealthMoreLuck
{
    /// <summary>
    ///返回倍数
    /// </summary>
    public class GameAddBetResult : IDestroy, IEvent
    {
        public CMD_S_ADD_BeiShu data;

        public GameAddBetResult(CMD_S_ADD_BeiShu _data)
        {
            data = _data;
        }

        public Enum EventType
        {
            get { return GameEventID.Game_AddBetResult; }
        }

        public virtual string ToSring()
        {
            string str = string.Format("EventType:{0}", GameEventID.Game_AddBetResult.ToString());
            return str;
        }

        public void DestroySelf()
        {
        }
    }
}
