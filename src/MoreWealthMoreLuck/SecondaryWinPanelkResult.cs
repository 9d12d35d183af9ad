/*
 * Event tagged GameEventID.Secondary_WinPanel that carries a win type and a win amount.
 */
using Common;
using EventHandleModel;
using System;

namespace MoreWealthMoreLuck
{
    /// <summary>
    /// 二级菜单中的赢的面板
    /// </summary>
    public class SecondaryWinPanelkResult : IDestroy, IEvent
    {
        /// <summary>
        /// Both fields are initialized to 0, but the constructor body runs after those initializers
        /// and replaces both values: new SecondaryWinPanelkResult(2, 800) leaves winType at 2 and
        /// winScore at 800.
        /// </summary>
        public SecondaryWinPanelkResult(int type, long score)
        {
            winType = type;
            winScore = score;
        }

        public Enum EventType
        {
            get { return GameEventID.Secondary_WinPanel; }
        }

        public virtual string ToSring()
        {
            string str = string.Format("EventType:{0}", GameEventID.Secondary_WinPanel.ToString());
            return str;
        }

        /// <summary>
        /// 赢得的类型
        /// </summary>
        public int winType = 0;

        /// <summary>
        ///赢得的钱
        /// </summary>
        public long winScore = 0;

        public void DestroySelf()
        {
        }
    }
}
