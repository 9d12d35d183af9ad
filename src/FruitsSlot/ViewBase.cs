/*
 * Base for Unity view components. Awake registers the view with the game controller under the
 * PageEnum member named like the class, then binds child objects, then runs Init. Event listeners
 * are added in OnEnable and removed in OnDisable, so they are live only while the object is
 * enabled.
 */
using UnityEngine;
using System;
using EventHandleModel;
namespace FruitsSlot
{
    /// <summary>
    /// 视图层的基类 所有的视图脚本继承此类
    /// </summary>
    public class ViewBase : MonoBehaviour
    {
        public ViewBase()
        {

        }
        /// <summary>
        /// 初始化方法   手动调用    进入游戏 调用一次
        /// </summary>
        protected virtual void Awake()
        {
            // Init runs after BindGameObject so it can use the fields bound there. Unity calls
            // Awake once per component, so Init runs once, not each time the view opens.
            Regist();
            BindGameObject();
            Init();

        }
        protected virtual void Regist()
        {
            Debug.Log(this.GetType().ToString());

            // For FruitsSlot.MainView this yields MainView. A name with no matching PageEnum
            // member makes Enum.Parse throw ArgumentException, which is logged and leaves the view
            // unregistered.
            string temp = this.GetType().ToString().Split('.')[1];
            try
            {
                PageEnum controllerID = (PageEnum)Enum.Parse(typeof(PageEnum), temp);
                FruitsSlotGameController.Instance.RegistView(controllerID, this);
            }
            catch (ArgumentException)
            {
                Debug.Log("脚本 " + temp + " ==> 注册失败！");
            }
            catch (NullReferenceException)
            {
                // Reached when the controller has no instance; the view still binds and
                // initializes.
                Debug.Log("JMGameController can not be found！");
            }
        }
        /// <summary>
        /// 每次打开该视图会自动调用    手动实现 逻辑处理
        /// </summary>
        protected virtual void Init()
        {

        }
        /// <summary>
        /// 绑定游戏对象   实现时手动调用    进入游戏调用一次
        /// </summary>
        protected virtual void BindGameObject()
        {
        }

        protected T Bind<T>(Transform trans)
        {
            Debug.Log("=>> " + trans.name);
            return trans.GetComponent<T>();
        }
        protected T Bind<T>(MonoBehaviour trans, string path)
        {
            // Find returns null for a path with no such child, and the chained GetComponent then
            // throws NullReferenceException.
            return trans.transform.Find(path).GetComponent<T>();
        }
        protected T Bind<T>(Transform trans, string path)
        {
            return trans.Find(path).GetComponent<T>();
        }

        /// <summary>
        /// 绑定事件     继承自Mono的View重用此方法    OnEnable 自动调用
        /// </summary>
        protected virtual void EventBind()
        {

        }
        /// <summary>
        /// 移除事件     继承自Mono的View重用此方法    OnDisable自动调用
        /// </summary>
        protected virtual void EventRemove()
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

        protected virtual void OnEnable()
        {
            // Pair every listener added in EventBind with a removal in EventRemove, or a disabled
            // view stays subscribed.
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
