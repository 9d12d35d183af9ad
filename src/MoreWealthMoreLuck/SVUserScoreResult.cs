/*
 * Event without fields, tagged GameEventID.ScreenView_UserScore. The constructor stores nothing,
 * so only the event's type tells handlers what happened.
 */
using Common;
using EventHandleModel;
using System;
using Tools;

namespace MoreWealthMoreLuck
{
    /// <summary>
    /// 玩家分数反馈
    /// </summary>
    public class SVUserScoreResult : IDestroy, IEvent
    {
        public SVUserScoreResult()
        {
        }

        public Enum EventType
        {
            get { return GameEventID.ScreenView_UserScore; }
        }

        public virtual string ToSring()
        {
            string str = string.Format("EventType:{0}", GameEventID.ScreenView_UserScore.ToString());
            return str;
        }

        public void DestroySelf()
        {
        }
    }
}
