/*
 * Event tagged GameEventID.CVWinPosAnim that holds a byte array of hit positions.
 */
using Common;
using EventHandleModel;
using System;

namespace MoreWealthMoreLuck
{
    /// <summary>
    /// 显示最中间线的滚动结果
    /// </summary>
    public class CVWinPosAnimResult : IDestroy, IEvent
    {
        public byte[] winPos;

        public CVWinPosAnimResult(byte[] hitImg)
        {
            // Keeps the caller's array itself, not a copy, so handlers see any changes the caller
            // makes afterwards.
            winPos = hitImg;
        }

        public Enum EventType
        {
            get { return GameEventID.CVWinPosAnim; }
        }

        public virtual string ToSring()
        {
            string str = string.Format("EventType:{0}", GameEventID.CVWinPosAnim.ToString());
            return str;
        }

        public void DestroySelf()
        {
        }
    }
}
