/*
 * Event tagged GameEventID.CVLines that says whether the bet lines are to be shown and,
 * optionally, which ones.
 */
using Common;
using EventHandleModel;
using System;
using Tools;

namespace MoreWealthMoreLuck
{
    /// <summary>
    /// 下注线是否播放动画
    /// </summary>
    public class CVLinesResult : IDestroy, IEvent
    {
        /// <summary>
        /// 是否播放下线
        /// </summary>
        public bool IsShowLines = false;

        /// <summary>
        /// 下线数据
        /// </summary>
        public int[] Lines;

        public CVLinesResult(bool isShow, int[] lines)
        {
            this.IsShowLines = isShow;
            // Stores the caller's array reference, not a copy, so later writes to that array are
            // visible through the event.
            this.Lines = lines;
        }

        /// <summary>
        /// Leaves Lines null, so a handler that reads Lines from an event built this way gets null.
        /// </summary>
        public CVLinesResult(bool isShow)
        {
            this.IsShowLines = isShow;
        }

        public Enum EventType
        {
            get { return GameEventID.CVLines; }
        }

        public virtual string ToSring()
        {
            string str = string.Format("EventType:{0}", GameEventID.CVLines.ToString());
            return str;
        }

        public void DestroySelf()
        {
        }
    }
}
