using System;

namespace EventHandleModel
{
    /// <summary>
    /// 事件处理函数
    /// </summary>
    /// <param name="evt"></param>
    public delegate void EventHandle(IEvent evt);
    /// <summary>
    /// 事件结构
    /// </summary>
    public interface IEvent:Common.IDestroy
    {
        /// <summary>
        /// Typed as System.Enum, so ids from different enums such as GameEventID and DataEventID
        /// can share one center.
        /// </summary>
        System.Enum EventType { get;}
        string ToSring();
    }

	/// <summary>
	/// 事件中心接口
	/// </summary>
	public interface IEventCenter : Common.IDestroy
	{
		/// <summary>
		/// 添加回调事件
		/// </summary>
		/// <param name="eventType"></param>
		/// <param name="eventHandle"></param>
		/// <param name="isPermanently"></param>
		/// <returns></returns>
		bool AddEventListener(Enum eventType, EventHandle eventHandle, bool isPermanently=false);
		/// <summary>
		/// 移除回调事件
		/// </summary>
		/// <param name="eventType"></param>
		/// <param name="eventHandle"></param>
		/// <returns></returns>
		bool RemoveEventListener(Enum eventType, EventHandle eventHandle);
		/// <summary>
		/// 触发一个事件
		/// </summary>
		/// <param name="evt"></param>
		void TriggerEvent(IEvent evt);
		/// <summary>
		/// 广播队列里面的事件
		/// </summary>
		void BoardCastEvent();
	}
   
    /// <summary>
    /// 事件广播
    /// </summary>
    public interface IEventHandlerManger:Common.IDestroy,IEvent
    {
        /// <summary>
        /// 添加射事件互调
        /// </summary>
        /// <param name="handle"></param>
        /// <returns></returns>
        bool AddHandler (EventHandle handle);
        /// <summary>
        /// 移除射事件互调
        /// </summary>
        /// <param name="handle"></param>
        /// <returns></returns>
        bool RemoveHandler(EventHandle handle);
        /// <summary>
        /// 广播
        /// </summary>
        /// <param name="evt"></param>
        void BoardcastEvent(IEvent evt);
        /// <summary>
        /// 清空
        /// </summary>
        void Clear();
    }
}
