/*
 * Event without fields, tagged GameEventID.Seconfary_HelpPanel. It carries nothing but that ID,
 * and ToSring formats the ID for logging.
 */
using Common;
using EventHandleModel;
using System;

namespace MoreWealthMoreLuck
{
    /// <summary>
    /// 二级菜单中的帮助图片面板
    /// </summary>
    public class SecondaryHelpPanelkResult : IDestroy, IEvent
    {
        public SecondaryHelpPanelkResult()
        {
        }

        public Enum EventType
        {
            get { return GameEventID.Seconfary_HelpPanel; }
        }

        public virtual string ToSring()
        {
            string str = string.Format("EventType:{0}", GameEventID.Seconfary_HelpPanel.ToString());
            return str;
        }

        public void DestroySelf()
        {
        }
    }
}
