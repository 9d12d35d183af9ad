/*
 * Central holder that gives the rest of the game one shared view, one content object and the wheel
 * components (turnControl, showTurnResult), all reached through a lazily created singleton.
 */
using UnityEngine;
namespace MoreWealthMoreLuck
{
    public class GDController : MonoBehaviour
    {
        public GDViewProperty view;//属性部分
        public GDContent content;//内容部分

        public TurnControl turnControl;
        public ShowTurnResult showTurnResult;
        private static GDController instance = null;
        private static object _mutex = new object();
        public static GDController Instance
        {
            get
            {
                // Double-checked lock. On first access a new GameObject is created and this
                // component added, and the constructor below then builds view and content,
                // registering content's event listeners.
                if (instance == null)
                {
                    lock (_mutex)
                    {
                        if (instance == null)
                        {
                            GameObject o = new GameObject("GDController");
                            instance = o.AddComponent<GDController>();

                        }
                    }
                }

                return instance;
            }

        }


        public GDController()
        {
            view = new GDViewProperty();
            content = new GDContent();

        }


        /// <summary>
        /// 初始化
        /// </summary>
        public void Init()
        {


        }

    }
}
