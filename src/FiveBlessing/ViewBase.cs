/*
 * Serves as the base MonoBehaviour for UI views. Awake registers the view with the game controller
 * under the PageEnum member named like the class, then lets subclasses bind child components, then
 * runs their Init. Event listeners follow the component's active state: OnEnable calls EventBind
 * and OnDisable calls EventRemove, so a hidden view stops receiving events. Registration failures
 * are logged rather than thrown.
 */
using System;
using EventHandleModel;
using Tools;
using UnityEngine;

namespace FiveBlessing
{
    public class ViewBase : MonoBehaviour
    {
        protected virtual void Awake()
        {
            // The order matters: the view is registered first, and Init runs after BindGameObject,
            // so Init can use references that BindGameObject has set.
            Regist();
            BindGameObject();
            Init();
        }

        protected virtual void Regist()
        {
            Debug.Log(this.GetType().ToString());
            // A class named FiveBlessing.MainView yields "MainView", which Enum.Parse must find in
            // PageEnum.
            string name = this.GetType().ToString().Split('.')[1];
            try
            {
                PageEnum _page = (PageEnum)Enum.Parse(typeof(PageEnum), name);
                FiveBlessingGameController.Instance.RegistView(_page, this);
            }
            catch (ArgumentException e)
            {
                Debug.Log("脚本 " + name + " ==> 注册失败！");
            }
            catch (NullReferenceException e)
            {
                Debug.Log("JMGameController can not be found！");
            }
        }

        protected virtual void Init()
        {
        }

        protected virtual void BindGameObject()
        {
        }

        protected T Bind<T>(Transform trans)
        {
            if (trans == null)
            {
                Debug.Log("bind script failed");
            }
            return trans.GetComponent<T>();
        }

        protected T Bind<T>(MonoBehaviour trans, string path)
        {
            // The path is resolved relative to the given component's transform by Transform.Find.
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

        protected void AddEventListener(Enum EventID, EventHandle CallBack)
        {
            if (HNBehaviourSingleton<EventCenter>.Instance == null)
                return;
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(EventID, CallBack);
        }

        protected void RemoveEventListener(Enum EventID, EventHandle CallBack)
        {
            if (HNBehaviourSingleton<EventCenter>.Instance == null)
                return;
            HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(EventID, CallBack);
        }

        protected virtual void OnEnable()
        {
            // Listeners are re-added on every enable, paired with removal on every disable, so
            // they are never doubled.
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
