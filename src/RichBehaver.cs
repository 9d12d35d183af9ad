/*
 * Gives MonoBehaviour subclasses shared helpers: finding a typed component on a child transform by
 * path, wiring a button click, and adding, removing or raising events through the EventCenter
 * singleton. Each event helper silently does nothing while EventCenter.Instance is null.
 */
using UnityEngine;
using Content;
using Common;
using EventHandleModel;
using Tools;

public class RichBehaver:MonoBehaviour {

    /// <summary>
    /// Returns null and logs an error when parent is null or no child exists at path; a found child
    /// without a T component returns null without any log.
    /// </summary>
    protected static T SearchChild<T>(Transform parent,string path) where T : Component {
        if (null != parent) {
            Transform child = parent.FindChild(path);
            if (child != null) {
                return child.GetComponent<T>();
            }
        }
        Debug.LogError("can not find this child at " + path);
        return null;
    }
    /// <summary>
    /// The listener is attached only when the button was found, so callers get null back otherwise
    /// and must check before using it.
    /// </summary>
    protected static UnityEngine.UI.Button BindButtonClick(Transform parent, string path, UnityEngine.Events.UnityAction action) {
        UnityEngine.UI.Button button = SearchChild<UnityEngine.UI.Button>(parent,path);
        if (button != null) {
            button.onClick.AddListener(action);
        }
        return button;
    }

    #region add or remove event

    protected void AddListenEvent(System.Enum eventType, EventHandle handler, bool isPermanently = false) {
        if (EventCenter.Instance == null) {
            return;
        }

        // The flag picks between two separate EventCenter registries, so removal must pass the
        // same isPermanently value that was used when adding.
        if (isPermanently) {
            EventCenter.Instance.AddEventListenerPermanently(eventType, handler);
        }
        else {
            EventCenter.Instance.AddEventListener(eventType, handler, false);
        }
    }

    protected void RemoveListenEvent(System.Enum eventType, EventHandle handler, bool isPermanently = false) {
        if (EventCenter.Instance == null) {
            return;
        }
        if (isPermanently) {
            EventCenter.Instance.RemoveEventListenerPermanently(eventType, handler);
        }
        else {
            EventCenter.Instance.RemoveEventListener(eventType, handler);
        }
    }
    public static void PushEvent(IEvent evt){
        if (EventCenter.Instance == null) {
            return;
        }
        EventCenter.Instance.TriggerEvent(evt);
        
    }
    protected void PopMessage(string msg,float time=2f){
        Debug.Log(msg);
    }
    #endregion

    /// <summary>
    /// Uses the same HNNetToolKit converter that the room classes use for their sbyte text fields.
    /// </summary>
    public static string BytesToString(sbyte[] bytes) {
        return HNNetToolKit.Instance.SbyteArrayToString(bytes);
    }
}
