/*
 * Base for panel MonoBehaviours: subclasses override GameObjectBind, EventBind and EventRemove,
 * while ShowPanel and HidePanel switch the Root object on and off. The left and right buttons hook
 * their click handlers when assigned, and the Bind overloads fetch a component from a child found
 * by path or from a given transform.
 */
using UnityEngine;
using UnityEngine.UI;
using EventHandleModel;

namespace VelveVia
{
    public class VelveViaPanelBase:MonoBehaviour
    {
        private GameObject root;

        /// <summary>
        /// 面板根物体
        /// </summary>
        protected virtual GameObject Root
        {
            get { return root; }
            set { root = value; }
        }

        private Button buttonLeft;
        protected virtual Button ButtonLeft
        {
            get { return buttonLeft; }
            // Each assignment adds LeftButtonClick to the new button's click event, so the value
            // must not be null and assigning the same button twice adds the handler twice.
            set { buttonLeft = value; buttonLeft.onClick.AddListener(LeftButtonClick); }
        }

        private Button buttonRight;
        /// <summary>
        /// 面板右侧按钮
        /// </summary>
        protected virtual Button ButtonRight
        {
            get { return buttonRight; }
            set { buttonRight = value; buttonRight.onClick.AddListener(RightButtonClick); }
        }

        /// <summary>
        /// 绑定对象（子类重写）
        /// </summary>
        protected virtual void GameObjectBind()
        {

        }

        /// <summary>
        /// 绑定事件（子类重写）
        /// </summary>
        protected virtual void EventBind()
        {

        }

        /// <summary>
        /// 解除事件绑定（子类重写）
        /// </summary>
        protected virtual void EventRemove()
        {

        }

        /// <summary>
        /// 显示面板（子类添加额外内容）
        /// </summary>
        public virtual void ShowPanel()
        {
            // Root must be set, normally in the subclass's GameObjectBind, before this or
            // HidePanel is called.
            Root.SetActive(true);
        }

        /// <summary>
        /// 退出页面
        /// </summary>
        protected virtual void HidePanel()
        {
            Root.SetActive(false);
        }

        /// <summary>
        /// 面板左侧按钮（子类重写事件发生代码）
        /// </summary>
        protected virtual void LeftButtonClick()
        {

        }

        /// <summary>
        /// 面板右侧按钮（子类重写事件发生代码）
        /// </summary>
        protected virtual void RightButtonClick()
        {

        }

        /// <summary>
        /// 面板关闭按钮（子类重写事件发生代码）
        /// </summary>
        protected virtual void Exit()
        {

        }

        /// <summary>
        /// 绑定对象
        /// </summary>
        public T Bind<T>(string path)
        {
            // The path is searched under this panel's own transform; the overloads below search
            // under a given transform instead.
            return transform.Find(path).GetComponent<T>();
        }

        public T Bind<T>(Transform trans)
        {
            // Logs the name of each transform bound through this overload.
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
