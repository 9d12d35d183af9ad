/*
 * Looks up child objects by name under a root Transform that callers assign through UIRoot, and
 * attaches click handlers to them. Until UIRoot is set every lookup yields null, so ReturnNodeGo
 * and BindBtnClickEvent return false.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class HBUIBehabior : MonoBehaviour
{
    private Transform _rootNode;

    public Transform UIRoot
    {
        get { return _rootNode; }
        set { _rootNode = value; }
    }

    public bool BindBtnClickEvent(string BtnName, EventTriggerListener.VoidDelegate onClik)
    {
        GameObject clickNode = null;
        var isSuccess = ReturnNodeGo(BtnName, out clickNode);
        if (isSuccess)
        {
            // Assigning onClick replaces any handler the listener held before rather than adding
            // to it.
            EventTriggerListener.Get(clickNode.gameObject).onClick = onClik;
            return true;
        }
        return false;
    }

    //通过子物体名称，查找子对象的GameObject
    public bool ReturnNodeGo(string nodeName, out GameObject node)
    {
        node = null;
        node = SearchChildGo(nodeName);
        return node != null;
    }

    //通过子物体名称，查找子对象
    private GameObject SearchChildGo(string nodeName)
    {
        if (_rootNode != null)
        {
            Transform nodeTrans = _rootNode.Find(nodeName);
            if (nodeTrans != null)
            {
                return nodeTrans.gameObject;
            }
        }
        return null;
    }
}
