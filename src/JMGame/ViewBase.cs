/*
 * Base for MonoBehaviour views. Awake registers the view with JMGameController under the PageEnum
 * member named after the class, then calls BindGameObject and then Init, so subclasses look up
 * their components before they initialise. Subscriptions follow the enabled state: OnEnable calls
 * EventBind and OnDisable calls EventRemove. The listener helpers forward to the EventCenter
 * singleton and do nothing when it is absent.
 */
using UnityEngine;
using System;

namespace JMGame
{
    /// <summary>
    /// View基类
    /// </summary>
    public class ViewBase : MonoBehaviour
    {
        protected virtual void Awake()
        {
            Regist();
            BindGameObject();
            Init();
        }

        protected virtual void Regist()
        {
            Debug.Log(this.GetType().ToString());
            // Uses the second part of the full type name, which for a class in the JMGame
            // namespace is its class name. A name with no PageEnum member is logged as a
            // registration failure, and a missing controller is logged separately.
            string viewName = this.GetType().ToString().Split('.')[1];
            try
            {
                PageEnum viewType = (PageEnum)System.Enum.Parse(typeof(PageEnum), viewName);
                JMGameController.Instance.RegistView(viewType, this);
            }
            catch (System.ArgumentException) 
            {
                Debug.Log("脚本 " + viewName + " ==> 注册失败！");
            }
            catch (NullReferenceException) 
            {
                Debug.Log("JMGameController can not be found！");
            }
        }

        protected virtual void  Init() 
        {

        }

        protected virtual void BindGameObject()
        { 
        
        }

        /// <summary>
        /// Logs the transform's name, then returns its component of type T.
        /// </summary>
        protected T Bind<T>(Transform trans)
        {
            Debug.Log("=>> " + trans.name);
            return trans.GetComponent<T>();
        }

        /// <summary>
        /// Find returns null when the path matches no child, and calling GetComponent on that
        /// result then throws.
        /// </summary>
        protected T Bind<T>(MonoBehaviour trans, string path)
        {
            return trans.transform.Find(path).GetComponent<T>();
        }

        protected T Bind<T>(Transform trans, string path)
        {
            return trans.Find(path).GetComponent<T>();
        }

        protected virtual void EventBind() 
        { 
        
        }

        protected virtual void EventRemove() 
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

        protected virtual void OnEnable()
        {
            EventBind();
        }

        protected virtual void OnDisable()
        {
            EventRemove();
        }

        protected virtual void OnDestroy() 
        {
		}
    }
}
