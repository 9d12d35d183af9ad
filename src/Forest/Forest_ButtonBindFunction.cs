/*
 * Base class for the Forest panels. A subclass sets RootUI, finds children by name or slash path
 * with QueryUINodes and attaches click handlers through EventTriggerListener with BindObjectClick.
 * When RootUI is unset or the child is missing, the lookups return null or false.
 */
using UnityEngine;
using Tools;

namespace Forest
{
    public class Forest_ButtonBindFunction : MonoBehaviour
    {
        //根节点
        private GameObject _rootNode = null;
        public GameObject RootUI
        {
            get { return _rootNode; }
            set { _rootNode = value; }
        }

        /// <summary>
        /// The name can be a slash-separated path relative to RootUI.
        /// </summary>
        public GameObject QueryUINodes(string name)
        {
            if (RootUI != null)
            {
                Transform temp = RootUI.gameObject.transform.Find(name);
                if (temp != null)
                    return temp.gameObject;
            }
            return null;
        }

        //属性绑定
        public bool BindProperty(string name, out GameObject node)
        {
            node = QueryUINodes(name);

            return (node != null);
        }

        //按钮事件绑定
        public bool BindObjectClick(string name, EventTriggerListener.VoidDelegate del)
        {
            GameObject target = null;

            if (BindProperty(name, out target))
            {
                // The handler is assigned rather than added, so binding the same name again
                // replaces the earlier handler.
                EventTriggerListener.Get(target).onClick = del;
                return true;
            }

            return false;
        }


    }
}
