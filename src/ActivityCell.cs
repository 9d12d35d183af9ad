/*
 * A list entry for one activity: it caches its child widgets in Awake, shows the new and hot flags
 * and title of the data it is given, and on Select locks its button and raises an
 * ActivitySelectEvent carrying itself through the EventCenter, which the announcement window
 * handles.
 */
using EventHandleModel;
using HallEvent;
using UnityEngine;
using UnityEngine.UI;

public class ActivityCell : MonoBehaviour
{
    private ActivityProtocol.ActivityData _data;

    private Button btn_activity;
    private Image img_new;
    private Image img_hot;
    private Text txt_title;

    /// <summary>
    /// Stores the data and redraws at once, so the widget fields found in Awake must already be
    /// set.
    /// </summary>
    public void SetActvityData(ActivityProtocol.ActivityData data)
    {
        _data = data;
        RefreshUI();
    }

    public ActivityProtocol.ActivityData data { get { return _data; } }

    void Awake()
    {
        btn_activity = UGUITools.SearchChild<Button>(transform, "btn_activity");
        img_new = UGUITools.SearchChild<Image>(transform, "flag_new");
        img_hot = UGUITools.SearchChild<Image>(transform, "flag_hot");
        txt_title = UGUITools.SearchChild<Text>(transform, "title");
    }

    void OnActivityClicked()
    {
        ActivitySelectEvent e = new ActivitySelectEvent();
        e._selectCell = this;
        Tools.HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(e);
    }

    private void RefreshUI()
    {
        // With null data the cell keeps whatever flags and title it showed before.
        if (_data != null)
        {
            img_new.gameObject.SetActive(_data.New);
            img_hot.gameObject.SetActive(_data.Hot);
            txt_title.text = _data.Title;
        }
    }

    public void Select()
    {
        if (btn_activity.enabled)
        {
            DisableEntry();
            OnActivityClicked();
        }
    }

    public void DisableEntry()
    {
        btn_activity.interactable = false;
    }

    public void EnableEntry()
    {
        btn_activity.interactable = true;
    }

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
