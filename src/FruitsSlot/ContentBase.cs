/*
 * Base for non-visual game logic objects. Building one runs Init, which calls the overridable
 * AddEventListenerFuc, and Dispose calls the matching RemoveEventListenerFuc, so a subclass
 * subscribes in one hook and unsubscribes in the other. The listener helpers do nothing while
 * EventCenter has no instance.
 */
using UnityEngine;
using System;
using EventHandleModel;
namespace FruitsSlot
{
    /// <summary>
    /// 内容层基类，所有内容层脚本继承此类
    /// </summary>
    public class ContentBase
    {
        public ViewProperty _userInfo;
        public ContentBase()
        {
            // Init is virtual and is called from the base constructor, so a subclass override runs
            // before that subclass's own constructor body.
            Init();
        }
        protected virtual void Init()
        {
            AddEventListenerFuc();
        }
        protected virtual void Regist()
        {
            // For a type named FruitsSlot.Foo this yields Foo, which must match a ContentEnum
            // member name.
            string temp = this.GetType().ToString().Split('.')[1];
            ContentEnum controllerID = (ContentEnum)Enum.Parse(typeof(ContentEnum), temp);
            try
            {
                // The broad catch logs and swallows any failure inside RegistContent, not only a
                // missing controller.
                FruitsSlotGameController.Instance.RegistContent(controllerID, this);
            }
            catch (Exception)
            {
                Debug.Log("Can Not Find JMGameController!");
            }
        }

        protected virtual void AddEventListenerFuc()
        {

        }
        protected virtual void RemoveEventListenerFuc()
        {

        }


        /// <summary>
        /// 添加事件监听
        /// </summary>
        /// <param name="EventID">事件标识符</param>
        /// <param name="CallBack">回调函数</param>
        protected void AddEventListener(Enum EventID, EventHandle CallBack)
        {
            if (EventCenter.Instance == null)
            {
                return;
            }
            EventCenter.Instance.AddEventListener(EventID, CallBack, false);
        }

        /// <summary>
        /// 移除事件监听
        /// </summary>
        /// <param name="EventID">事件标识符</param>
        /// <param name="CallBack">回调函数</param>
        protected void RemoveEventListener(Enum EventID, EventHandle CallBack)
        {
            if (EventCenter.Instance == null)
            {
                return;
            }
            EventCenter.Instance.RemoveEventListener(EventID, CallBack);
        }
        public virtual void Dispose()
        {
            RemoveEventListenerFuc();
        }
    }

}
