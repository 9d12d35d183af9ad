/*
 * Creates and wires the shared pop-up views (the floating message, the text tip and the marquee)
 * and feeds notices to them. The constructor runs Init, which creates each view once, publishes
 * them through their static Instance fields, links the marquee back to this object and subscribes
 * to the hall and room broadcast messages. Notices arrive by two routes. RequestNotice fetches the
 * system message list over HTTP and passes it to the marquee, while GetTcpNotice decodes pushed
 * game records and raises a RecieveNoticeEvent for each.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections.Generic;
using Tools;
using MiniJSON;
using Common;
using EventHandleModel;
using ClientPlat;

/// <summary>
/// 弹出框
/// </summary>
public class PopWindowContent : GameContent
{
    #region ----------- Member ------------
    /// <summary>
    /// 提示框
    /// </summary>
    private PopMessageView PopView;
    /// <summary>
    /// 文字提示框
    /// </summary>
    private TextTipView TipView;
    /// <summary>
    /// 跑马灯
    /// </summary>
    private MarqueeView MarqueeView;
    #endregion

    #region -------------- Method -------------
    public PopWindowContent()
    {
        Init();
    }

    public void Init()
    {
        //弹出框内容初始化
        PopView = InitPopView();
        //文字提示框初始化
        TipView = InitTextTipView();
        //跑马灯
        this.MarqueeView = InitMarqueeView();

        // Setting the statics after creation lets other code reach these views without holding
        // this object.
        PopMessageView.Instance = PopView;
        TextTipView.Instance = TipView;
        global::MarqueeView.Instance = this.MarqueeView;

        this.MarqueeView._Content = this;

        EventBind();
    }

    /// <summary>
    /// 订阅
    /// </summary>
    public void EventBind()
    {
        // The hall and room broadcast protocols both route to GetTcpNotice, so records can arrive
        // through either connection.
        ModuleContent.AddProcess((uint)HallDefine.HALL_MAINID.MDM_GP_Broadcast, (uint)HallDefine.HALL_ASSID.ASS_GP_Broadcast_GameRecord, GetTcpNotice);
        RoomSocket.Instance.AddProcess(RoomInterface.ProtocolID.MDM_GR_Broadcast, RoomInterface.ProtocolID.ASS_GR_Broadcast_GameRecord, GetTcpNotice);
    }

    public PopMessageView InitPopView()
    {
        if (PopView == null)
        {
            PopView = PopMessageView.Create<PopMessageView>("PopPrefabs/PopMessage");
        }
        return PopView;
    }

    /// <summary>
    /// 初始化文字提示框（转圈加载），已存在则不作重复申请
    /// </summary>
    /// <returns>文字提示对象</returns>
    public TextTipView InitTextTipView()
    {
        if (TipView == null)
        {
            TipView = TextTipView.Create<TextTipView>("PopPrefabs/TextTipView");
        }
        return TipView;
    }

    /// <summary>
    /// 跑马灯
    /// </summary>
    public MarqueeView InitMarqueeView()
    {
        if (this.MarqueeView == null)
        {
            this.MarqueeView = global::MarqueeView.Create<MarqueeView>("PopPrefabs/MarqueeView");
        }
        return this.MarqueeView;
    }

    public void RequestNotice()
    {
        string baseurl = HNSingleton<WebConfig>.Instance.getNoticeUrl();
        StringBuilder sb = new StringBuilder(baseurl);
        // Query parameters are appended directly to the base URL with no separator, so the
        // configured URL must already end where a parameter can start.
        sb.Append("Type=GetSystemMsg");
        sb.Append("&pageSize=-1");
        sb.Append("&pageindex=1");
        sb.Append("&platformType=1");
        string url = sb.ToString();
        HNLogger.Log("正在请求公告:" + url);
        HNHttpDwon http_down = HNHttpDwon.DoGet(url, RequestNoticeCallback);
        http_down.StartDown();
    }
    private void RequestNoticeCallback(HNHttpDwon down)
    {
        // Errors are dropped without logging, and no notices are set.
        if (down.HaveError)
        {
            return;
        }
        else
        {
            string content = down.GetResponseText();
            PaserNoticeJson(content);
        }
    }
    void PaserNoticeJson(string noticeJson)
    {
        HNLogger.Log(noticeJson);
        if (!string.IsNullOrEmpty(noticeJson))
        {
            // Expects an object with a "list" array whose entries carry "ID" and "MContent". ID
            // goes through ToString before int.Parse, so both numbers and numeric strings parse.
            var ser = HNJson.Deserialize(noticeJson) as Dictionary<string, object>;
            var list = ser["list"] as List<object>;

            List<NoticeItem> _noticeList = new List<NoticeItem>();
            for (int i = 0; i < list.Count; i++)
            {
                var item = list[i] as Dictionary<string, object>;
                NoticeItem notice = new NoticeItem();
                notice.id = int.Parse(item["ID"].ToString());
                notice.content = (string)item["MContent"];
                _noticeList.Add(notice);
            }
            // An empty list leaves the marquee untouched.
            if (_noticeList.Count != 0)
            {
                for (int i = 0; i < 3; i++)
                {
                    this.MarqueeView.SetHttpNotice(_noticeList);
                }
            }
        }
    }

    /// <summary>
    /// 接受tcp公告条数据
    /// </summary>
    /// <param name="package"></param>
    private void GetTcpNotice(IProtocol package)
    {
        uint MianID = package.MainID;
        uint AssID = package.AssID;
        uint handleCode = package.HandleCode;
        List<GameRecordData> datalist = new List<GameRecordData>();

        // Rejects packets with no data, with fewer than 4 bytes for the count, or with a buffer
        // shorter than the declared size.
        if (package.GetData() == null || package.GetDataSize() < 4 || package.GetData().Length < package.GetDataSize())
        {
            return;
        }

        byte[] count_arr = new byte[4];
        Array.Copy(package.GetData(), 0, count_arr, 0, 4);
        // BitConverter reads the count in the machine's byte order.
        int count = BitConverter.ToInt32(count_arr, 0);
        byte[] data_arr = new byte[package.GetDataSize() - 4];
        Array.Copy(package.GetData(), 4, data_arr, 0, package.GetDataSize() - 4);

        List<object> structArray = HNNetToolKit.Instance.BytesToStructArray(data_arr, typeof(GameRecordData));
        if (structArray == null)
        {
            return;
        }
        // The declared count is clamped to the number of decoded records. A header count of 5 with
        // 3 records parsed yields 3.
        count = Math.Min(count, structArray.Count);
        for (int j = 0; j < count; j++)
        {
            GameRecordData data = structArray[j] as GameRecordData;
            datalist.Add(data);
        }
        for (int i = 0; i < datalist.Count; i++)
        {
            // Entries that fail the cast to GameRecordData are null and are skipped.
            if (datalist[i] != null)
            {
                HallEvent.RecieveNoticeEvent recivedEvent = new HallEvent.RecieveNoticeEvent(datalist[i]);
                HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(recivedEvent);
            }
        }
    }

    #endregion
}
