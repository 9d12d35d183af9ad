/*
 * Base for logic objects that are not views. The constructor calls Init, which calls
 * AddEventListenerFuc, so subclass listeners are registered as soon as an instance is built;
 * Dispose removes them again. The listener helpers forward to the EventCenter singleton and do
 * nothing when it is absent.
 */
using UnityEngine;

namespace JMGame
{
    /// <summary>
    /// 逻辑内容基类
    /// </summary>
    public class ContentBase
    {
        public JewelsMazeProperty _userInfo;

        public ContentBase() 
        {
            // Init is virtual and runs from here, so a subclass override executes before the
            // subclass constructor body.
            Init();
        }

        protected virtual void Init() 
        {
            // 增加逻辑监听
            AddEventListenerFuc();
        }

        protected virtual void Regist()
        {
            // Takes the second part of the full type name, so "JMGame.BetPanelContent" gives
            // "BetPanelContent". Enum.Parse sits outside the try, so a name with no ContentEnum
            // member throws; only a failure in registration is caught and logged.
            string contentName = this.GetType().ToString().Split('.')[1];
            ContentEnum contentType = (ContentEnum)System.Enum.Parse(typeof(ContentEnum), contentName);
            try
            {
                JMGameController.Instance.RegistContent(contentType, this);
            }
            catch (System.Exception) 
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

        protected void AddEventListener(System.Enum EventID, EventHandleModel.EventHandle CallBack)
        {
           if (Tools.HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance == null)
                return;

            Tools.HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.AddEventListener(EventID, CallBack, false); 
        }

        protected void RemoveEventListener(System.Enum EventID, EventHandleModel.EventHandle CallBack)
        {

            if (Tools.HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance == null)
                return;

            Tools.HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.RemoveEventListener(EventID, CallBack);
        }

        public virtual void Dispose() 
        {
            RemoveEventListenerFuc();
        }
    }
}
