/*
 * Base for events that carry a boolean result and a tip text. Subclasses supply EventType and the
 * enumType string, and share one ToSring that logs enumType, Result and Tip.
 */
using System;
using Common;
using EventHandleModel;

namespace HallEvent
{
    /// <summary>
    /// 游戏大厅，带结果和提示的事件基类
    /// </summary>
    public abstract class HNTipEvent:IEvent,IDestroy
    {
        public bool Result; 
        /// <summary>
        /// Starts as an empty string, so ToSring prints an empty tip rather than a blank one from
        /// null.
        /// </summary>
        public string Tip = string.Empty;
        protected HNTipEvent()
        {
        }
		
		#region IEvent implementation
        public abstract Enum EventType
        {
            get;
        }
        /// <summary>
        /// Not virtual; subclasses change the output only through enumType.
        /// </summary>
        public string ToSring()
        {
            string format = string.Format("EventType:{0},Result:{1},Tip:{2}",
                enumType, Result, Tip);
            return format;

        }
        public abstract string enumType { get; }
		#endregion
		
		
		#region IDestroy implementation
        public virtual void DestroySelf()
        {
            // Overrides that skip the base call keep the tip.
            Tip = null;
        }

        #endregion
    }
}
