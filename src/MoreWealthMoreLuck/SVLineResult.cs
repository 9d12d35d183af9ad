/*
 * Event tagged GameEventID.ScreenView_Lines with no fields. Unlike CVLinesResult, it carries
 * neither a show flag nor a line array.
 */
using Common;
using EventHandleModel;
using System;
using Tools;

namespace MoreWealthMoreLuck
{
    /// <summary>
    /// 下注线
    /// </summary>
    public class SVLineResult : IDestroy, IEvent
    {
        public SVLineResult()
        {
        }

        public Enum EventType
        {
            get { return GameEventID.ScreenView_Lines; }
        }

        public virtual string ToSring()
        {
            string str = string.Format("EventType:{0}", GameEventID.ScreenView_Lines.ToString());
            return str;
        }

        public void DestroySelf()
        {
        }
    }
}
