/*
 * Event tagged GameEventID.CVUpdatePond that carries two pond amounts as long values.
 */
using Common;
using EventHandleModel;
using System;
using Tools;

namespace MoreWealthMoreLuck
{
    /// <summary>
    ///奖池金额更新
    /// </summary>
    public class CVUpdatePondResult : IDestroy, IEvent
    {
        /// <summary>
        /// 当前奖池
        /// </summary>
        public long currentPond;

        /// <summary>
        /// 彩池数据
        /// </summary>
        public long frontPond;

        /// <summary>
        /// The arguments come in the order current, then front: new CVUpdatePondResult(5000, 3000)
        /// sets currentPond to 5000 and frontPond to 3000.
        /// </summary>
        public CVUpdatePondResult(long cPond, long fPond)
        {
            this.currentPond = cPond;
            this.frontPond = fPond;
        }

        public Enum EventType
        {
            get { return GameEventID.CVUpdatePond; }
        }

        public virtual string ToSring()
        {
            string str = string.Format("EventType:{0}", GameEventID.CVUpdatePond.ToString());
            return str;
        }

        public void DestroySelf()
        {
        }
    }
}
