/*
 * Gives each subclass one shared instance. GetInstance first uses the cached one, then searches
 * the scene for a T. Only if none exists does it create a new GameObject named after T and add
 * that component.
 */
using UnityEngine;

namespace FourBeef
{
    /// <summary>
    /// 继承mono的单例类
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class FBTools_SingletonMono<T> : MonoBehaviour where T : Component
    {
        private static T instance;
        public static T GetInstance
        {
            get
            {
                JudgeInstanceIsNull();
                return instance;
            }
        }
        private static void JudgeInstanceIsNull()
        {
            if (instance == null)//如果实例为空
            {
                instance = FindObjectOfType<T>();
                if (instance == null)
                {

                    CreatNewInstance();
                }
            }
        }
        private static void CreatNewInstance()
        {
            GameObject gameobjecs = new GameObject();
            gameobjecs.name = typeof(T).Name;
            // DontSave keeps the created object out of saved scenes.
            gameobjecs.hideFlags = HideFlags.DontSave;
            instance = gameobjecs.AddComponent<T>();
        }

        public virtual void Awake()
        {
            // The first Awake claims the slot. A later duplicate destroys its whole GameObject,
            // not just the component.
            if (instance == null)
            {
                instance = this as T;
            }
            else if (instance != this)
            {
                Destroy(this.gameObject);
            }
        }
    }
}
