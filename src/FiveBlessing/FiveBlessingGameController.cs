/*
 * Holds one lazily created controller that owns the registries of views and contents for this
 * game. The Instance getter creates a GameObject, adds this component and fills DicContent with
 * three content objects. Views are added through RegistView, and other code looks both kinds up by
 * enum with GetViewPage and GetContentPage. DestroySelf disposes those contents and destroys the
 * controller's GameObject.
 */
using UnityEngine;
using System.Collections.Generic;
using Tools;

namespace FiveBlessing
{
    public class FiveBlessingGameController : MonoBehaviour
    {
        /// <summary>
        /// 控制器实例
        /// </summary>
        private static FiveBlessingGameController instance;
        private static object _mutex = new object();
        /// <summary>
        /// 获取控制器的唯一实例
        /// </summary>
        public static FiveBlessingGameController Instance
        {
            get
            {
                // Double-checked locking: the outer test skips the lock on the common path, and
                // the inner one stops a second controller being built when two callers pass the
                // first test together. Unity's overloaded == treats a destroyed controller as
                // null, so once Unity has destroyed it, the next access builds a new one.
                if (instance == null)
                {
                    lock (_mutex)
                    {
                        if (instance == null)
                        {
                            GameObject obj = new GameObject("GDController");
                            instance = obj.AddComponent<FiveBlessingGameController>();
                            instance.AddAllContent();
                        }
                    }
                }
                return instance;
            }
        }

        /// <summary>
        /// 当前界面上正展出的所有功能page
        /// </summary>
        public Dictionary<PageEnum, ViewBase> DicView;
        /// <summary>
        /// 游戏Content
        /// </summary>
        public Dictionary<ContentEnum, ContentBase> DicContent;
        public ViewProperty UserInfo;

        /// <summary>
        /// AddComponent runs this constructor, so both dictionaries exist before AddAllContent
        /// runs.
        /// </summary>
        public FiveBlessingGameController()
        {
            DicView = new Dictionary<PageEnum, ViewBase>();
            DicContent = new Dictionary<ContentEnum, ContentBase>();
            UserInfo = new ViewProperty();
        }

        /// <summary>
        /// Dictionary.Add throws on a key already present, so this must run only once per
        /// controller, as the Instance getter does.
        /// </summary>
        void AddAllContent()
        {
            DicContent.Add(ContentEnum.PlayerInfoContent, new PlayerInfoContent());
            DicContent.Add(ContentEnum.FiveBlessingGameContent, new FiveBlessingGameContent());
            DicContent.Add(ContentEnum.GamePlayContent, new GamePlayContent());
        }

        public T GetViewPage<T>(PageEnum pageName) where T : ViewBase
        {
            // Returns null for an unregistered page, and also, through the as cast, when the
            // stored view is not a T.
            if (DicView.Count == 0 || !DicView.ContainsKey(pageName))
            {
                return null;
            }

            foreach (PageEnum page in DicView.Keys)
            {
                if (page == pageName)
                {
                    return DicView[page] as T;
                }
            }

            return null;
        }

        public T GetContentPage<T>(ContentEnum contentName) where T : ContentBase
        {
            if (DicContent.Count == 0 || !DicContent.ContainsKey(contentName))
            {
                return null;
            }

            foreach (ContentEnum content in DicContent.Keys)
            {
                if (content == contentName)
                {
                    return DicContent[content] as T;
                }
            }

            return null;
        }

        public void RegistView(PageEnum pageName, ViewBase view)
        {
            if (null == DicView)
            {
                return;
            }
            // Registering the same page twice throws, since Dictionary.Add rejects duplicate keys.
            DicView.Add(pageName, view);
        }

        public void RegistContent(ContentEnum contentName, ContentBase content)
        {
            if (null == DicContent)
            {
                return;
            }
            DicContent.Add(contentName, content);
        }

        /// <summary>
        /// 销毁本控制器上的游戏
        /// </summary>
        public void DestroySelf()
        {
            try
            {
                // GameConfig is released before the contents are disposed. If this block throws a
                // NullReferenceException, the remaining disposals are skipped but the GameObject
                // is still destroyed.
                HNSingleton<GameConfig>.Instance.DelMe();
                DicContent[ContentEnum.PlayerInfoContent].Dispose();
                DicContent[ContentEnum.FiveBlessingGameContent].Dispose();
                DicContent[ContentEnum.GamePlayContent].Dispose();
            }
            catch (System.NullReferenceException)
            {
                Debug.Log("！！！");
            }

            Destroy(instance.gameObject);
        }
    }
}
