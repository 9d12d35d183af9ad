/*
 * Event tagged GameEventID.ScreenView_WinScore with no payload. Handlers receive no score value,
 * only the event ID, which ToSring also prints.
 */
using Common;
using EventHandleModel;
using System;
using Tools;

namespace MoreWealthMoreLuck
{
    /// <summary>
    /// 玩家赢得的钱
    /// </summary>
    public class SVWinScoreResult : IDestroy, IEvent
    {
        public SVWinScoreResult()
        {
        }

        public Enum EventType
        {
            get { return GameEventID.ScreenView_WinScore; }
        }

        public virtual string ToSring()
        {
            string str = string.Format("EventType:{0}", GameEventID.ScreenView_WinScore.ToString());
            return str;
        }

        public void DestroySelf()
        {
        }
    }
}
