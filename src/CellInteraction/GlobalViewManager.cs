/*
 * Lazily created singleton that caches one content object and one page per type, keyed by a
 * type-name string. GetContent and GetPage return the cached instance, or construct, store and
 * return a new one. AddPage registers a page the caller made, but only when that key is free.
 * RemovePage disposes a page before dropping it. Each dictionary is created on first use by
 * whichever method touches it first.
 */
using System.Collections.Generic;
using CellInteraction;

namespace CellInteraction
{
    public class GlobalViewManager
    {
        private static GlobalViewManager m_Instance = null;
        public static GlobalViewManager Instance
        {
            get
            {
                if (m_Instance == null)
                {
                    // The instance is created on the first read of Instance.
                    Init();
                }
                return m_Instance;
            }
        }

        private static void Init()
        {
            m_Instance = new GlobalViewManager();
        }

        //储存节目的内容管理器
        private Dictionary<string, ContentBase> contentDic;

        //储存的当前UI的管理器
        private Dictionary<string, UIPageBase> uiPageDic;


        /// <summary>
        /// 获取节目的内容管理器
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public T GetContent<T>() where T : ContentBase, new()
        {
            if (contentDic == null)
            {
                contentDic = new Dictionary<string, ContentBase>();
            }
            // Lookups use typeof(T).ToString(), the type's full name.
            if (contentDic.ContainsKey(typeof(T).ToString()))
            {
                return (T)contentDic[typeof(T).ToString()];
            }
            else
            {
                T ins = new T();
                // The store key comes from the instance's ToString while lookups use typeof(T).
                // The next call finds this entry only if both strings match; otherwise it misses,
                // and Add then meets the same key again.
                string n = ins.ToString();
                contentDic.Add(n, ins);
                return ins;
            }

        }


        public bool AddPage<T>(T page) where T : UIPageBase
        {
            if (uiPageDic == null)
            {
                uiPageDic = new Dictionary<string, UIPageBase>();
            }

            // If a page of this type is already registered, nothing changes and the caller's page
            // is not stored.
            if (uiPageDic.ContainsKey(typeof(T).ToString()))
            {
                return false;
            }
            else
            {
                string st = typeof(T).ToString();
                uiPageDic.Add(st, page);                
                return true;
            }
        }

        public bool RemovePage<T>() where T : UIPageBase
        {
            if (uiPageDic == null)
            {
                uiPageDic = new Dictionary<string, UIPageBase>();
            }

            if (uiPageDic.ContainsKey(typeof (T).ToString()))
            {
                string st = typeof (T).ToString();
                // The stored page is disposed first and then its entry is removed, so a later
                // GetPage<T> builds a fresh instance.
                uiPageDic[st].Dispose();
                uiPageDic.Remove(st);
                return true;
            }
            else
            {
                // Returns false and changes nothing when no page of T is registered.
                return false;

            }
        }

        public T GetPage<T>() where T : UIPageBase, new()
        {
            if (uiPageDic == null)
            {
                uiPageDic = new Dictionary<string, UIPageBase>();
            }
            if (uiPageDic.ContainsKey(typeof(T).ToString()))
            {
                return (T)uiPageDic[typeof(T).ToString()];
            }
            else
            {
                T ins = new T();
                // As in GetContent, the key comes from the instance's ToString, so later lookups
                // by typeof(T) find it only if that string is the type's full name.
                string n = ins.ToString();
                uiPageDic.Add(n, ins);
                return ins;
            }
        }


    }
}
