/*
 * A two-tab window for activities and notices that share one table view. On Awake it finds its
 * widgets and starts an HTTP fetch of notices into the data manager, and Start opens the activity
 * tab. Switching tabs swaps the table's data source, each created once and reused, and toggles the
 * highlight images. Clicking a cell raises a select event through the EventCenter; the window
 * listens only while enabled, moves the disabled state from the old cell to the new one, and
 * records the Id in the data source so refilled cells keep it.
 */
using EventHandleModel;
using HallEvent;
using System;
using System.Collections.Generic;
using Tools;
using UGUIExtern;
using UnityEngine;
using UnityEngine.UI;

public class AnnouncementWindow : MonoBehaviour
{
    /// <summary>
    /// kPageUnknow is the starting value, so the first SwitchPage always counts as a change.
    /// </summary>
    private enum EPageType
    {
        kPageActivity = 1,
        kPageNotice,
        kPageUnknow,
    };

    private Image btn_activity;
    private Image btn_notice;
    private Image imageBlur;
    private MyTableView view_entry;
    private ScrollRect view_content;
    private Transform entry_cell_acticity;
    private Transform entry_cell_notice;
    private RectTransform list;
    private RectTransform content;
    private RectTransform noticePanel;
    private ActvitiesDataSource activity_datasource;
    private ActvitiesDataSource notice_datasource;
    private Text notice_model;
    private ActivityCell activity_select_cell;
    private NoticeCell notice_select_cell;
    private EPageType current_page = EPageType.kPageUnknow;
    private Sprite blurBK;
    private static CallBack ado;

    /// <summary>
    /// The setter writes to imageBlur, which is only found in Awake, so set it after the window has
    /// woken.
    /// </summary>
    public Sprite BlurBK
    {
        get
        {
            return blurBK;
        }
        set
        {
            blurBK = value;
            imageBlur.sprite = blurBK;
        }
    }
    /// <summary>
    /// Looks up widgets by fixed paths, wires the return button to hide the window (which also
    /// unbinds listeners through OnDisable) and the tab titles to page switches, then hides both
    /// cell templates so they serve only as clone sources.
    /// </summary>
    void InitializeComponent()
    {
        btn_activity = UGUITools.SearchChild<Image>(transform, "Bkitems/Table/btn_activity");
        btn_notice = UGUITools.SearchChild<Image>(transform, "Bkitems/Table/btn_notice");
        imageBlur = UGUITools.SearchChild<Image>(transform, "Bkitems/Image");
        list = UGUITools.SearchChild<RectTransform>(transform, "Bkitems/List");
        content = UGUITools.SearchChild<RectTransform>(transform, "Bkitems/Content");
        Button btnReturn = UGUITools.SearchChild<Button>(transform, "Bkitems/ReturnButton");

        if (btnReturn != null)
        {
            btnReturn.onClick.AddListener(() =>
            {
                gameObject.SetActive(false);
            }
            );
        }
        var t = UGUITools.SearchChild<Image>(transform, "Bkitems/Table/Activity_Title");
        EventTriggerListener.Get(t.gameObject).onClick += OnActiviyClicked;

        t = UGUITools.SearchChild<Image>(transform, "Bkitems/Table/Notice_Title");
        EventTriggerListener.Get(t.gameObject).onClick += OnNoticeClicked;

        view_entry = UGUITools.SearchChild<MyTableView>(transform, "Bkitems/List/Scroll View");
        view_content = UGUITools.SearchChild<ScrollRect>(transform, "Bkitems/Content/Scroll View");
        notice_model = UGUITools.SearchChild<Text>(view_content.viewport.transform, "Content/notice_text");

        entry_cell_acticity = UGUITools.SearchChild<RectTransform>(transform, "Bkitems/List/cell_activity").gameObject.transform;
        entry_cell_acticity.gameObject.SetActive(false);
        entry_cell_notice = UGUITools.SearchChild<RectTransform>(transform, "Bkitems/List/cell_notice").gameObject.transform;
        entry_cell_notice.gameObject.SetActive(false);
    }

    private void InitNoticeDatas()
    {
        TextTipView.Instance.ShowTip("正在初始化数据",10);
        String url = HNSingleton<ClientPlat.WebConfig>.Instance.getGetGameNoticeUrl();
        HNHttpDwon dwon = HNHttpDwon.DoGet(url, this.RequestNoticeInfo);
        dwon.StartDown();
    }

    /// <summary>
    /// Runs when the download finishes; UI calls go through Loom.DispatchToMainThread so they
    /// execute on Unity's main thread.
    /// </summary>
    private void RequestNoticeInfo(HNHttpDwon down)
    {
        if (down.HaveError)
        {
            Loom.DispatchToMainThread(()=>
            {
                TextTipView.Instance.Hide();
                PopMessageView.Instance.ShowPopMessage("收到的公告信息错误", 1.0f);
            }, false, true);
            return;
        }
        Loom.DispatchToMainThread(TextTipView.Instance.Hide, false, true);

        // The body must be a JSON object with a list array of notice objects; each is appended
        // without clearing, and any exception, such as a missing key, is only logged, leaving
        // notices already added in place.
        try
        {
            String responce = down.GetResponseText();
            var dict = MiniJSON.HNJson.Deserialize(responce) as Dictionary<string, object>;
            List<object> l = dict["list"] as List<object>;

            for (int i = 0; i < l.Count; i++)
            {
                ActivityProtocol.NoticeData data = new ActivityProtocol.NoticeData();
                data.SetData(l[i] as Dictionary<string, object>);
                HNSingleton<ActivityDataManager>.Instance.AddNotice(data);
                
            }
        }
        catch (Exception e)
        {
            HNLogger.Log(e.Message + "\n\n" + e.StackTrace);
        }

        string ss = down.GetResponseText();
    }

    private void BindListener()
    {
        HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(HallEvent.HNHallEventID.Activity_Select_Event, this.OnActivitySelect);
        HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(HallEvent.HNHallEventID.Notice_Select_Event, this.OnNoticeSelect);
    }

    private void UnbindListener()
    {
        // Skips removal if the EventCenter instance is null.
        if (HNBehaviourSingleton<EventCenter>.Instance != null)
        {
            HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(HallEvent.HNHallEventID.Activity_Select_Event, this.OnActivitySelect);
            HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(HallEvent.HNHallEventID.Notice_Select_Event, this.OnNoticeSelect);
        }
    }

    private void OnActivitySelect(IEvent e)
    {
        ActivitySelectEvent act_event = e as ActivitySelectEvent;
        // Re-enable the previous cell first; after a tab switch the field is null, so nothing is
        // restored.
        if (activity_select_cell != null)
        {
            activity_select_cell.EnableEntry();
        }
        activity_select_cell = act_event._selectCell;
        activity_select_cell.DisableEntry();
        // Recording the Id lets ResetCell disable the selected row again whenever the table
        // refills cells.
        activity_datasource.SetSelectId(activity_select_cell.data.Id);
        ShowActivity(activity_select_cell.data);
    }

    private void OnNoticeSelect(IEvent e)
    {
        NoticeSelectEvent not_event = e as NoticeSelectEvent;
        if (notice_select_cell != null)
        {
            notice_select_cell.EnableEntry();
        }
        notice_select_cell = not_event._selectCell;
        notice_select_cell.DisableEntry();
        notice_datasource.SetSelectId(notice_select_cell.data.Id);

        ShowNotice(notice_select_cell.data);
    }

    private void ShowActivity(ActivityProtocol.ActivityData data)
    {
    }

    private void ShowNotice(ActivityProtocol.NoticeData data)
    {
    }

    void OnActiviyClicked(GameObject go)
    {
        SwitchPage(EPageType.kPageActivity);
    }

    void OnNoticeClicked(GameObject go)
    {
        SwitchPage(EPageType.kPageNotice);
    }

    void SwitchPage(EPageType page)
    {
        // Clicking the tab already shown does nothing; a real change drops both selected cells and
        // rebuilds the view.
        if (page != current_page)
        {
            activity_select_cell = null;
            notice_select_cell = null;
            current_page = page;
            RefreshUI();
        }
    }

    void RefreshUI()
    {
        ResetShowElements();
        ResetActivity();
        ResetNotice();
    }

    void ResetShowElements()
    {
        btn_activity.gameObject.SetActive(current_page == EPageType.kPageActivity);
        btn_notice.gameObject.SetActive(current_page == EPageType.kPageNotice);
    }

    void ResetActivity()
    {
        if (current_page == EPageType.kPageActivity)
        {
            if (activity_datasource == null)
            {
                activity_datasource = new ActvitiesDataSource();
                activity_datasource.SetModel(entry_cell_acticity.gameObject);
            }

            // Clears the notice text area when the activity tab is shown.
            notice_model.text = string.Empty;
            view_entry.DataSourceDelegate = activity_datasource;
        }
    }

    void ResetNotice()
    {
        if (current_page == EPageType.kPageNotice)
        {

            if (notice_datasource == null)
            {
                notice_datasource = new NoticeDataSource();
                notice_datasource.SetModel(entry_cell_notice.gameObject);
            }

            view_entry.DataSourceDelegate = notice_datasource;
        }
    }

    void Awake()
    {
        InitializeComponent();
        InitNoticeDatas();
    }

    /// <summary>
    /// Listeners exist only while the window is enabled, so select events raised while it is hidden
    /// are not handled.
    /// </summary>
    void OnEnable()
    {
        BindListener();
    }

    void OnDisable()
    {
        UnbindListener();
    }

    // Use this for initialization
    void Start()
    {
        SwitchPage(EPageType.kPageActivity);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
