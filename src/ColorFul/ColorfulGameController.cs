/*
 * Singleton registry holding every view page and content object of the game. It is created on
 * first access of Instance, as a component on a new GameObject, and that same access constructs
 * and registers the three content objects. Views register themselves from their Awake. Other
 * classes fetch typed pages and contents by enum key. DestroySelf tears down the game-wide
 * singletons and then the controller's own GameObject.
 */
using UnityEngine;
using System.Collections.Generic;
using Tools;
using System;

namespace ColorFul
{
    /// <summary>
    /// 所有的view子类注册到这里
    /// </summary>
    public class ColorfulGameController : MonoBehaviour
    {
        private static ColorfulGameController instance;
        public Dictionary<PageEnum, ViewBase> DicView;
        public Dictionary<ContentEnum, ContentBase> DicContent;
        /// <summary>
        /// Shared user info. ColorfulGameContent.Init points its own _userInfo at this object.
        /// </summary>
        public ViewProperty UserInfo;

        public ColorfulGameController()
        {
            DicView = new Dictionary<PageEnum, ViewBase>();
            DicContent = new Dictionary<ContentEnum, ContentBase>();
            UserInfo = new ViewProperty();
        }

        private static object _mutex = new object();
        public static ColorfulGameController Instance
        {
            get
            {
                if (instance == null)
                {
                    // Double-checked locking: the second null test stops two threads that both
                    // passed the first check from each creating a controller.
                    lock (_mutex)
                    {
                        if (instance == null)
                        {
                            GameObject obj = new GameObject("GDController");
                            instance = obj.AddComponent<ColorfulGameController>();
                            // Runs after instance is assigned, so any content code that reaches
                            // Instance during construction gets this object instead of creating
                            // another.
                            instance.AddAllContent();
                        }
                    }
                }
                return instance;
            }
        }

        private void AddAllContent()
        {
            DicContent.Add(ContentEnum.PlayerInfoContent, new PlayerInfoContent());
            DicContent.Add(ContentEnum.ColorfulGameContent, new ColorfulGameContent());
            DicContent.Add(ContentEnum.GamePlayContent, new GamePlayContent());
        }

        /// <summary>
        /// 根据页面名称获取已注册的视图页面
        /// </summary>
        public T GetViewPage<T>(PageEnum pageName) where T : ViewBase
        {
            // Returns null for an unregistered page. A registered page of a different type makes
            // the cast below throw InvalidCastException.
            if (DicView.Count == 0 || !DicView.ContainsKey(pageName))
            {
                return null;
            }
            foreach (var item in DicView.Keys)
            {
                if (item == pageName)
                {
                    return (T)DicView[item];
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
            foreach (var item in DicContent.Keys)
            {
                if (item == contentName)
                {
                    return (T)DicContent[item];
                }
            }
            return null;
        }

        /// <summary>
        /// 将试图页面注册到容器中
        /// </summary>
        public void RegistView(PageEnum pageName, ViewBase view)
        {
            if (DicView == null)
            {
                return;
            }
            // Dictionary.Add throws ArgumentException on a duplicate page. ViewBase.Regist catches
            // that and logs it as a failed registration.
            DicView.Add(pageName, view);
        }

        public void RegistContent(ContentEnum contentName, ContentBase content)
        {
            if (DicContent == null)
            {
                return;
            }
            DicContent.Add(contentName, content);
        }

        public void DestroySelf()
        {
			try
			{
                HNSingleton<GameConfig>.Instance.DelMe();
                ColorfulLocalResuorces.Instance.Destroy();
                DicContent[ContentEnum.PlayerInfoContent].Dispose();
                DicContent[ContentEnum.ColorfulGameContent].Dispose();
                DicContent[ContentEnum.GamePlayContent].Dispose();
            }
            catch (System.NullReferenceException)
            {
                Debug.Log("！！！");
            }

            // Also runs after a NullReferenceException caught above, so that failure still ends
            // with the controller's GameObject destroyed.
            Destroy(instance.gameObject);
        }
    }
}
