/*
 * A notice list cell. Awake looks up its button and title, SetNoticeData stores the notice and
 * writes its title, and Select makes the button non-interactable and then raises the selection
 * event through the shared EventCenter. Awake has to run before SetNoticeData or Select, because
 * both use the components it finds.
 */
using EventHandleModel;
using HallEvent;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One entry in the notice list; selecting it disables its button and broadcasts a
/// NoticeSelectEvent so the window can show it.
/// </summary>
public class NoticeCell : MonoBehaviour
{
    private ActivityProtocol.NoticeData _data;

    private Button btn_notice;
    private Text txt_title;

    public void SetNoticeData(ActivityProtocol.NoticeData data)
    {
        _data = data;
        RefreshUI();
    }

    public ActivityProtocol.NoticeData data { get { return _data; } }

    void Awake()
    {
        btn_notice = UGUITools.SearchChild<Button>(transform, "btn_notice");
        txt_title = UGUITools.SearchChild<Text>(transform, "title");
    }

    void OnNoticeClicked()
    {
        NoticeSelectEvent e = new NoticeSelectEvent();
        e._selectCell = this;
        Tools.HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(e);
    }

    private void RefreshUI()
    {
        // A null notice leaves the title text as it was.
        if (_data != null)
        {
            txt_title.text = _data.Title;
        }
    }

    public void Select()
    {
        if (btn_notice.enabled)
        {
            // The entry is made non-interactable before the event goes out, so listeners already
            // see it disabled when they handle the selection.
            DisableEntry();
            OnNoticeClicked();
        }
    }

    public void DisableEntry()
    {
        btn_notice.interactable = false;
    }

    public void EnableEntry()
    {
        btn_notice.interactable = true;
    }
}
