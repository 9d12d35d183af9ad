/*
 * Event tagged GameEventID.CVRemovePlayer that carries one int for the departing player, exactly
 * as given to the constructor. ToSring logs only the event ID, and DestroySelf does nothing.
 */
using Common;
using EventHandleModel;
using System;
using Tools;

namespace MoreWealthMoreLuck
{
    /// <summary>
    /// 玩家离开
    /// </summary>
    public class CVRemovePlayerResult : IDestroy, IEvent
    {
        public int data;

        public CVRemovePlayerResult(int tmp)
        {
            this.data = tmp;
        }

        public Enum EventType
        {
            get { return GameEventID.CVRemovePlayer; }
        }

        public virtual string ToSring()
        {
            string str = string.Format("EventType:{0}", GameEventID.CVRemovePlayer.ToString());
            return str;
        }

        public void DestroySelf()
        {
        }
    }
}
