using UnityEngine;

namespace Tools
{
    /// <summary>
    /// MonoBehaviour 单例: the first use makes a GameObject named after T holding T, kept across
    /// scene loads. After the application quits Instance answers null.
    /// </summary>
    public class HNBehaviourSingleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T instance;

        private static bool applicationIsQuitting = false;

        private static readonly object locker = new object();

        public static T Instance
        {
            get
            {
                if (applicationIsQuitting)
                {
                    return null;
                }
                lock (locker)
                {
                    if (instance == null)
                    {
                        instance = (T)FindObjectOfType(typeof(T));
                        if (instance == null)
                        {
                            GameObject singleton = new GameObject(typeof(T).Name);
                            instance = singleton.AddComponent<T>();
                            DontDestroyOnLoad(singleton);
                        }
                    }
                    return instance;
                }
            }
        }

        protected virtual void OnApplicationQuit()
        {
            applicationIsQuitting = true;
        }
    }
}
