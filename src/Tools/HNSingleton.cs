using System;

namespace Tools
{
    /// <summary>
    /// 单例模板. T may keep its constructor private (GameListAdapter does).
    /// </summary>
    public class HNSingleton<T> where T : class
    {
        private static T instance;

        private static readonly object locker = new object();

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (locker)
                    {
                        if (instance == null)
                        {
                            instance = (T)Activator.CreateInstance(typeof(T), true);
                        }
                    }
                }
                return instance;
            }
        }

        /// <summary>
        /// 释放单例, 下次取 Instance 时重新创建
        /// </summary>
        public void DelMe()
        {
            instance = null;
        }
    }
}
