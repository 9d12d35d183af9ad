/*
 * Unity singleton that owns the VelveViaContent and holds the bet bar and view that the content's
 * handlers draw into. The content is built in the component's constructor, so its event handlers
 * are subscribed once the component is created, and OnDestroy disposes it to unsubscribe them.
 * Instance creates a GameObject carrying the component on first access.
 */
using UnityEngine;
using EventHandleModel;
using Tools;
using VelveVia;
namespace VelveVia{
    public class VelveViaController :MonoBehaviour
    {
        private static VelveViaController instance;

        /// <summary>
        /// 逻辑和数据
        /// </summary>
        public VelveViaContent gsContent;

        /// <summary>
        /// 二级面板控制类
        /// </summary>
        public VelveViaBetInfoBar betInfoBar;

		public VelveViaView sharkView;
        
        public VelveViaController()
        {
            gsContent = new VelveViaContent();
        }
        private static object _mutex = new object();

        /// <summary>
        /// 单例访问，不存在时自动创建
        /// </summary>
        public static VelveViaController Instance
        {
            get
            {
                if (instance == null)
                {
                    // Double-checked lock: the second null test stops two callers that both passed
                    // the first test from each creating an object.
                    lock (_mutex)
                    {
                        if (instance == null)//访问的时候，当对象不存在，则自动创建一个单例对象
                        {
                            GameObject go = new GameObject("GDController");
                            instance = go.AddComponent<VelveViaController>();
                        }
                    }
                }
                return instance;
            }
        }

        /// <summary>
        /// 单例是否存在
        /// </summary>
        public static bool Alive()
        {
            return instance != null;
        }
        public static void DestroyInstance()
        {
            if (instance != null)
            {
                // Destroying the object makes Unity call OnDestroy, which disposes the content;
                // clearing the static field lets the next Instance access build a fresh one.
                DestroyObject(instance.gameObject);
                instance = null;
            }
         
        }


        /// <summary>
        /// Unity引擎调用的函数，场景关闭或切换时调用，清空资源
        /// </summary>
        void OnDestroy()
        {
            if (gsContent != null)
            {
                gsContent.Dispose();
                gsContent = null;
            }
            
        }
    }
}
