/*
 * Base class for game panels. Root is the part toggled by ShowPanel and HidePanel, and derived
 * panels fill in GameObjectBind, EventBind, EventRemove and the click hooks. It also wraps
 * EventCenter registration and offers Bind overloads that fetch a component from a transform or a
 * child path.
 */
using UnityEngine;
using UnityEngine.UI;

using Tools;
using UserInterface;
using UnityEngine.EventSystems;

using EventHandleModel;

namespace MoreWealthMoreLuck
{
    public class GDPanelBase : MonoBehaviour
    {
        //面板
        GameObject root;
        //左按钮
        Button buttonLeft;
        //右按钮
        Button buttonRight;
        protected virtual GameObject Root
        {
            get
            {
                return root;
            }
            set
            {
                root = value;
            }
        }

        protected virtual Button ButtonLeft
        {
            get
            {
                return buttonLeft;
            }
            set
            {
                buttonLeft = value;
                // Each assignment adds another LeftButtonClick listener, so assigning the same
                // button twice makes a click call the handler twice.
                buttonLeft.onClick.AddListener(LeftButtonClick);
            }

        }
        protected virtual Button ButtonRight
        {
            get
            {
                return buttonRight;
            }
            set
            {
                buttonRight = value;
                // Same as ButtonLeft: every assignment adds one more RightButtonClick listener.
                buttonRight.onClick.AddListener(RightButtonClick);
            }

        }

        /// <summary>
        /// 游戏组件绑定
        /// </summary>
        protected virtual void GameObjectBind()
        {

        }
        /// <summary>
        /// 游戏事件绑定
        /// </summary>
        protected virtual void EventBind()
        {

        }
        /// <summary>
        /// 游戏事件解除
        /// </summary>
        protected virtual void EventRemove()
        {

        }



        /// <summary>
        /// 显示面板
        /// </summary>
        public virtual void ShowPanel()
        {
            // Root must be assigned, normally by a derived GameObjectBind, before ShowPanel or
            // HidePanel is called.
            Root.SetActive(true);
        }
        /// <summary>
        /// 隐藏面板
        /// </summary>
        protected virtual void HidePanel()
        {
            Root.SetActive(false);
        }
        /// <summary>
        /// 左按钮点击事件
        /// </summary>
        protected virtual void LeftButtonClick()
        {

        }
        /// <summary>
        /// 右按钮点击事件
        /// </summary>
        protected virtual void RightButtonClick()
        {

        }
        protected virtual void Exit()
        {

        }

        /// <summary>
        /// 游戏事件监听
        /// </summary>
        /// <param name="EventID"></param>
        /// <param name="callBack"></param>
        protected void AddEventListener(GameEventID EventID, EventHandleModel.EventHandle callBack)
        {
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(EventID, callBack);
        }
        protected void RemoveEventListener(GameEventID EventID, EventHandleModel.EventHandle callBack)
        {
            #region 内存清理
            // When the EventCenter instance is null, removal is skipped rather than called on it.
            if (HNBehaviourSingleton<EventCenter>.Instance == null)
            {
                return;
            }
            #endregion
            HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(EventID, callBack);
        }

        public T Bind<T>(string path)
        {
            // transform.Find returns null for a path that does not exist, and GetComponent on that
            // null then throws.
            return transform.Find(path).GetComponent<T>();
        }
        public T Bind<T>(Transform trans)
        {
            // Logs the transform's name every time a component is bound.
            Debug.Log("=>:" + trans.name);
            return trans.GetComponent<T>();
        }
        public T Bind<T>(MonoBehaviour Trans, string path)
        {
            return Trans.transform.Find(path).GetComponent<T>();
        }
        public T Bind<T>(Transform Trans, string path)
        {
            return Trans.Find(path).GetComponent<T>();
        }


    }
}
