/*
 * Base class for UI scripts that find named nodes under a RootUI object set by the subclass.
 * Lookups return null or false when RootUI is unset or the node is missing, and a found node can
 * get a click delegate.
 */
using UnityEngine;

public class BJL_UIBehaviour : MonoBehaviour
{
    private GameObject _rootNode;
    public GameObject RootUI
    {
        get { return _rootNode; }
        set { _rootNode = value; }
    }
    public GameObject QueryUINodes(string name)
    {
        if (RootUI != null)
        {
            // Transform.Find matches a direct child's exact name, or a slash-separated path, below
            // RootUI.
            Transform t = RootUI.gameObject.transform.Find(name);
            if (t != null)
            {
                return t.gameObject;
            }
        }
        return null; ;
    }
    public bool BindProperty(string name, out GameObject node)
    {
        node = QueryUINodes(name);
        return node != null;
    }
    public bool BindObjectClick(string name, EventTriggerListener.VoidDelegate del)
    {
        GameObject node = null;
        if (this.BindProperty(name, out node))
        {
            EventTriggerListener.Get(node).onClick = del;

            return true;
        }
        return false;
    }
    void Start()
    {

    }

    void Update()
    {

    }
}
