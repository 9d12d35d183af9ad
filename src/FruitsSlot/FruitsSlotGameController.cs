/*
 * A singleton MonoBehaviour that holds the game's views and contents in two dictionaries keyed by
 * enum. The first read of Instance creates a GameObject with this component and registers the
 * three content objects. Views are added through RegistView. Other classes look up pages with
 * GetViewPage and GetContentPage, which return null for a key that is not registered. DestroySelf
 * clears GameConfig, disposes the three contents and destroys the controller's GameObject.
 */
using UnityEngine;
using System.Collections.Generic;
using Tools;

namespace FruitsSlot
{
    /// <summary>
    /// 游戏控制器
    /// 
    /// 内容：
    /// （1）页面（View）管理
    /// （2）逻辑处理（Content）管理
    /// （3）游戏配置（GameConfig），游戏自身存数据（setup）读取 存取
    /// </summary>
    public class FruitsSlotGameController : MonoBehaviour
    {
        /// <summary>
        /// 声明FruitsSlotGameController静态变量
        /// </summary>
        private static FruitsSlotGameController instance;

        /// <summary>
        /// 定义存放View的字典
        /// </summary>
        public Dictionary<PageEnum, ViewBase> DicView;

        /// <summary>
        /// 定义存放Content的字典
        /// </summary>
        public Dictionary<ContentEnum, ContentBase> DicContent;

        //把用户数据类变成控制器的公共变量
        public ViewProperty UserInfo;

        /// <summary>
        /// 构造方法
        /// </summary>
        public FruitsSlotGameController()
        {
            // The constructor runs when AddComponent creates the component, so both dictionaries
            // exist before Instance calls AddAllContent.
            DicView = new Dictionary<PageEnum, ViewBase>();
            DicContent = new Dictionary<ContentEnum, ContentBase>();
            UserInfo = new ViewProperty();
        }

        /// <summary>
        /// 获取实例对象
        /// </summary>
        private static object _mutex = new object();
        public static FruitsSlotGameController Instance
        {
            get
            {
                if (instance == null)
                {
                    // The null check is repeated under the lock, so only one controller is created
                    // even if two threads race on the first read.
                    lock (_mutex)
                    {
                        if (instance == null)
                        {
                            GameObject go = new GameObject("GDController");
                            instance = go.AddComponent<FruitsSlotGameController>();

                            // Contents are registered once, right after creation. A second call
                            // would throw, because Dictionary.Add rejects a duplicate key.
                            instance.AddAllContent();
                        }
                    }

                }
                return instance;
            }
        }

        /// <summary>
        /// 添加Content对象
        /// </summary>
        private void AddAllContent()
        {
            DicContent.Add(ContentEnum.PlayerInfoContent, new PlayerInfoContent());
            DicContent.Add(ContentEnum.FruitsSlotGameContent, new FruitsSlotGameContent());
            DicContent.Add(ContentEnum.GamePlayContent, new GamePlayContent());

        }

        /// <summary>
        /// 获取View对象
        /// </summary>
        public T GetViewPage<T>(PageEnum pageName) where T : ViewBase
        {
            // A key that is not registered gives null. The cast to T throws InvalidCastException
            // if the stored view is a different type.
            if (DicView.Count == 0 || !DicView.ContainsKey(pageName))
            {
                return null;
            }

            foreach (PageEnum key in DicView.Keys)
            {
                if (key == pageName)
                {
                    return (T)DicView[key];
                }
            }
            return null;
        }

        /// <summary>
        /// 获取Content对象
        /// </summary>
        public T GetContentPage<T>(ContentEnum contentName) where T : ContentBase
        {
            // Same lookup rule as GetViewPage, applied to the content dictionary.
            if (DicContent.Count == 0 || !DicContent.ContainsKey(contentName))
            {
                return null;
            }
            foreach (ContentEnum key in DicContent.Keys)
            {
                if (key == contentName)
                {
                    return (T)DicContent[key];
                }
            }
            return null;
        }

        //页面注册
        public void RegistView(PageEnum pageName, ViewBase view)
        {
            if (DicView == null)
            {
                return;
            }
            // Dictionary.Add throws ArgumentException on a duplicate, so each page can be
            // registered only once.
            DicView.Add(pageName, view);
        }

        //处理逻辑注册
        public void RegistContent(ContentEnum contentName, ContentBase content)
        {
            if (DicContent == null)
            {
                return;
            }
            DicContent.Add(contentName, content);
        }

        //退出游戏销毁资源
        public void DestroySelf()
        {
            try
            {
                // GameConfig is cleared first, and then the three contents from AddAllContent are
                // disposed.
                HNSingleton<GameConfig>.Instance.DelMe();
                DicContent[ContentEnum.PlayerInfoContent].Dispose();
                DicContent[ContentEnum.FruitsSlotGameContent].Dispose();
                DicContent[ContentEnum.GamePlayContent].Dispose();
            }
            catch (System.NullReferenceException)
            {
                Debug.Log("！！！");
            }
            // Destroys the controller's GameObject, and with it this component.
            Destroy(instance.gameObject);
        }
    }
}
