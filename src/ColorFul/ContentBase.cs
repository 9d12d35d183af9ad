/*
 * Base class for content objects that subscribe to event-center events. The constructor calls
 * Init, which calls AddEventListenerFuc, so a subclass's subscriptions happen during construction.
 * Before that, field initializers have run but the subclass constructor body has not. Dispose
 * calls RemoveEventListenerFuc to undo them.
 */
using Tools;
using UnityEngine;

namespace ColorFul
{
    public class ContentBase
    {
        /// <summary>
        /// 玩家属性类，储存玩家金额，赢取金额，下注分数等
        /// </summary>
        public ViewProperty _userInfo;
        /// <summary>
        /// 在注册页面时调用Init方法
        /// </summary>
        public ContentBase()
        {
            Init();
        }
        protected virtual void Init()
        {
            AddEventListenerFuc();
        }
        /// <summary>
        /// 注册当前容器
        /// </summary>
        protected virtual void Regist()
        {
            // Only the second dot-separated segment of the runtime type name is used. For example,
            // "ColorFul.PlayerInfoContent" gives "PlayerInfoContent", which must exactly match a
            // ContentEnum member name.
            string temp = this.GetType().ToString().Split('.')[1];
            // The parse sits outside the try, so only a failure inside RegistContent is caught and
            // logged.
            ContentEnum myPage = (ContentEnum)System.Enum.Parse(typeof(ContentEnum), temp);
            try
            {
                ColorfulGameController.Instance.RegistContent(myPage, this);
            }
            catch (System.Exception )
            {
                Debug.Log("Can Not Find JMGameController!");
            }
        }
        protected virtual void AddEventListenerFuc()
        { }
        protected virtual void RemoveEventListenerFuc()
        { }
        /// <summary>
        /// 注册事件
        /// </summary>
        /// <param name="EventID"></param>
        /// <param name="CallBack"></param>
        protected void AddEventListener(System.Enum EventID, EventHandleModel.EventHandle CallBack)
        {
            // When no event center instance exists, the subscription is skipped silently rather
            // than failing.
            if (HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance == null)
            {
                return;
            }
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.AddEventListener(EventID, CallBack, false);
        }
        /// <summary>
        /// 取消事件
        /// </summary>
        /// <param name="EventID"></param>
        /// <param name="CallBack"></param>
        protected void RemoveEventListener(System.Enum EventID, EventHandleModel.EventHandle CallBack)
        {
            if (HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance == null)
            {
                return;
            }
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.RemoveEventListener(EventID, CallBack);
        }
        public virtual void Dispose()
        {
            RemoveEventListenerFuc();
        }
    }
}
