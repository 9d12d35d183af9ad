/*
 * Represents one room card in the room grid and carries the flow from a click to sitting at a
 * table. InitByRoomInfo fills the labels and, through GetPointString, stores the RoomInfo that
 * OnClick and OpenRoom use later. Each enabled card subscribes to the same global room events.
 * OnClick clears roomSelected on the other cards and sets it on the clicked one, so that flag
 * decides which card reacts to login and connect results. After a click and an entry-limit check,
 * the card opens the room if no room connection exists, or sends a quick-sit request if it is
 * already connected and logged in. A successful login for the selected room also sends the
 * quick-sit request.
 */
using ClientPlat;
using Common;
using EventHandleModel;
using HallEvent;
using ShareData;
using System;
using System.Collections;
using System.Text;
using Tools;
using UnityEngine;
using UnityEngine.UI;

namespace HallUI
{
    /// <summary>
    /// 房间信息
    /// </summary>
    public class NewRoomUIItem : MonoBehaviour
    {
        /// <summary>
        /// 是否显示
        /// </summary>
        public bool isShow;
        /// <summary>
        /// 倍率
        /// </summary>
        public Text text_BeiLv;
        /// <summary>
        /// 入场规则
        /// </summary>
        public Text text_RuChang;
        /// <summary>
        /// 标题
        /// </summary>
        public Text text_Title;
        /// <summary>
        /// 设置
        /// </summary>
        public bool isSetting;

        private Button buttonClick;
        /// <summary>
        /// 房间信息
        /// </summary>
        private RoomInfo info;
        /// <summary>
        /// 是否选中房间
        /// </summary>
        public bool roomSelected;
        /// <summary>
        /// 是否登录成功
        /// </summary>
        private bool isLoginSuccess;
        /// <summary>
        /// 房间是否已应答(登录或桌子信息)
        /// </summary>
        private bool roomAnswered;

        /// <summary>
        /// 重写awake方法,初始化
        /// </summary>
        void Awake()
        {
            // The labels and the room button are found by child path, and a Button is added when
            // the prefab lacks one.
            text_BeiLv = transform.Find("Item/Text_Beilv").GetComponent<Text>();
            text_RuChang = transform.Find("Item/Text_Ruchang").GetComponent<Text>();
            text_Title = transform.Find("Item/Text").GetComponent<Text>();
            buttonClick = transform.Find("Item/Image_Room").GetComponent<Button>();
            if (buttonClick == null)
                buttonClick = transform.Find("Item/Image_Room").gameObject.AddComponent<Button>();
        }

        #region [ 侦听消息 ]
        void OnEnable()
        {
            // Subscriptions are made on enable and removed on disable, so a card listens only
            // while shown and a re-enable does not register twice.
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(HNHallEventID.Room_Login_Event, this.HandlerRoomLogin, false);
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(HNHallEventID.Hall_Connect_Event, this.HandlerRoomConnect, false);
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(HNHallEventID.Hall_ConnectTimeout_Event, this.HandlerRoomConnectTimeout, false);
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(HNHallEventID.Room_DeskInfoCome_Event, this.HandlerRoomDeskInfoComeEvent, false);
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(HNHallEventID.Room_UserSitError_Event, this.HandlerUserSitErrorEvent, false);
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(HNHallEventID.Room_UserSit_Event, this.HandlerUserSitEvent, false);

            buttonClick.onClick.AddListener(OnClick);
        }
        void OnDisable()
        {
            // Removal is skipped entirely, including the button listener, when no EventCenter
            // instance exists.
            if (HNBehaviourSingleton<EventCenter>.Instance != null)
            {
                HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(HNHallEventID.Room_Login_Event, this.HandlerRoomLogin);
                HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(HNHallEventID.Hall_Connect_Event, this.HandlerRoomConnect);
                HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(HNHallEventID.Hall_ConnectTimeout_Event, this.HandlerRoomConnectTimeout);
                HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(HNHallEventID.Room_DeskInfoCome_Event, this.HandlerRoomDeskInfoComeEvent);
                HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(HNHallEventID.Room_UserSitError_Event, this.HandlerUserSitErrorEvent);
                HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(HNHallEventID.Room_UserSit_Event, this.HandlerUserSitEvent);
                buttonClick.onClick.RemoveListener(OnClick);
            }

        }
        #endregion
        void Start()
        {
        }
        void Update()
        {
        }
        /// <summary>
        ///  根据房间信息获得房间详细信息
        /// </summary>
        /// <param name="info">游戏房间信息</param>
        /// <param name="id">房间序号（代表第几个房间）</param>
        public void InitByRoomInfo(RoomInfo info, int id)
        {
            // The title shows the per-screen-type number computed by NewRoomUI, not a room ID.
            isShow = true;
            text_BeiLv.text = GetPointString(info);
            text_RuChang.text = GetEnterString(info);
            text_Title.text = id+ "号房";
        }
        /// <summary>
        /// 房间点击方法
        /// </summary>
        void OnClick()
        {
            UIQuitGameControl.RunState = GameRunState.InGame;
            HNSingleton<HNAudioResource>.Instance.PlayUISelect();
            long outPrice = GameController.Instance.UserContent.Detail.Money;
            // Money below GoldLessPoint blocks entry, and a GoldMaxPoint of 0 means no upper
            // limit. With limits 1000 and 50000, money of 500 is too little and money of 60000 is
            // too much.
            if (outPrice < info.GoldLessPoint)
            {
                PopMessageView.Instance.ShowPopMessage("游戏币不足，请您先去充值");
                return;
            }
            if (outPrice > info.GoldMaxPoint && info.GoldMaxPoint > 0)
            {
                PopMessageView.Instance.ShowPopMessage("您太富有了。去更高级的房间碰碰运气吧！");
                return;
            }
            RoomSocket.Instance.SelectedRoom = info;
            // The flag is cleared on every card under NewRoomUI first, so only this card answers
            // the login and connect events that follow.
            foreach (NewRoomUIItem item in NewRoomUI.Instance.GetComponentsInChildren<NewRoomUIItem>())
            {
                item.roomSelected = false;
            }
            roomSelected = true;
            // When the room is already connected and logged in, the card goes straight to quick
            // sit; when it is not connected, the room is opened. When it is connected but not yet
            // logged in, nothing is sent and the pending login result decides.
            if (RoomSocket.Instance.isConnected && isLoginSuccess)
            {
                HNLogger.Log("房间已经处于打开状态，直接进入游戏");
                OnQuickSit();
            }
            else if (!RoomSocket.Instance.isConnected)
            {
                OpenRoom();
            }
           
        }
        /// <summary>
        /// 房间登录事件
        /// </summary>
        /// <param name="evt"></param>
        private void HandlerRoomLogin(IEvent evt)
        {
            HNRoomLoginEvent e = evt as HNRoomLoginEvent;
            // isLoginSuccess is computed before the roomSelected check, so each unselected card
            // resets it to false on every login event.
            isLoginSuccess = roomSelected && e.IsSuccess;
            if (!roomSelected)
                return;
            roomAnswered = true;
            // The seat request is sent only if the selected room has not changed since the click;
            // the tip is hidden either way.
            if (e.IsSuccess)
            {
                //当登录成功之后,如果此时选择的房间还是进入房间时候的选择房间,就直接进入游戏
                if (info == RoomSocket.Instance.SelectedRoom)
                {
                    //发送坐下请求
                    OnQuickSit();
                }
                TextTipView.Instance.Hide();
            }
            else
            {
                MessageBox.Show(e.CodeTip);
                TextTipView.Instance.Hide();
            }
        }
        /// <summary>
        /// 房间连接事件
        /// </summary>
        /// <param name="evt"></param>
        private void HandlerRoomConnect(IEvent evt)
        {
            HNHallConnectEvent e = evt as HNHallConnectEvent;
            // Only connects on the room socket, and only on the selected card, are handled.
            if (e.Type != HNSocketType.Room)
                return;
            //不是本item点击的连接, 过滤
            if(!roomSelected)
            {
                return;
            }
            if (e.ConnectState)
            {
                TextTipView.Instance.ShowTip("正在为您登录房间...", 10f);
                // After a successful connect, OpenRoom is called with the stored info and a wait
                // of about five seconds for a login or desk reply starts.
                OpenRoom();
                StartCoroutine( RoomConnectTimeout());
            }
            else
            {
                PopMessageView.Instance.ShowPopMessage("登录房间失败!", 3f);
            }
        }
        /// <summary>
        /// 房间连接超时
        /// </summary>
        /// <returns></returns>
        IEnumerator RoomConnectTimeout()
        {
            float time = 0f;
            // roomAnswered is reset at the start, so only a login or desk-info reply that arrives
            // during this wait stops the timeout prompt.
            roomAnswered = false;
            // Waits up to 5 seconds for desk info or login to answer, and then 0.2 seconds more
            // before reporting a timeout.
            while (time < 5f && !roomAnswered)
            {
                time += Time.deltaTime;
                yield return new WaitForEndOfFrame();
            }

            yield return new WaitForSeconds(0.2f); //等待房间返回,再报错
            if (!roomAnswered)
            {
                TextTipView.Instance.Hide();
                // The dialog offers ReturnHall to give up and OpenRoom to try again, the same
                // choices as the connect-timeout handler below.
                MessageBox.Show("连接房间服务器超时,是否重新连接", NewRoomUI.Instance.ReturnHall, OpenRoom, "取消","重连",false);
            }

            yield break;
        }
        /// <summary>
        /// 房间连接超时
        /// </summary>
        /// <param name="evt"></param>
        private void HandlerRoomConnectTimeout(IEvent evt)
        {
            HNHallConnectTimeoutEvent e = evt as HNHallConnectTimeoutEvent; ;
            // The dialog appears only for the room socket and only on the selected card, so
            // unselected cards stay silent.
            if (e.Type == HNSocketType.Room && roomSelected)
            {
                TextTipView.Instance.Hide();
                MessageBox.Show("连接房间服务器超时,是否重新连接", NewRoomUI.Instance.ReturnHall, OpenRoom, "取消", "重连",false);
            }
        }
        /// <summary>
        /// 房间desk信息
        /// </summary>
        /// <param name="evt"></param>
        private void HandlerRoomDeskInfoComeEvent(IEvent evt)
        {
            // This handler is not filtered by roomSelected: any desk info marks each listening
            // card as answered and hides the tip.
            roomAnswered = true;
            TextTipView.Instance.Hide();
        }
        /// <summary>
        /// 玩家坐下失败
        /// </summary>
        /// <param name="evt"></param>
        private void HandlerUserSitErrorEvent(IEvent evt)
        {
            // This handler is not filtered by roomSelected either. After returning to the hall it
            // drops its two sit subscriptions, which OnDisable also removes.
            PopMessageView.Instance.ShowPopMessage("重新坐下失败,将自动返回大厅");
            NewRoomUI.Instance.ReturnHall();
            HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(HNHallEventID.Room_UserSitError_Event, this.HandlerUserSitErrorEvent);
            HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(HNHallEventID.Room_UserSit_Event, this.HandlerUserSitEvent);
        }
        /// <summary>
        ///  玩家坐下事件
        /// </summary>
        /// <param name="evt"></param>
        private void HandlerUserSitEvent(IEvent evt)
        {
            HNRoomUserSitEvent e = evt as HNRoomUserSitEvent;
            int DeskPos = e.UserID;
        }
        /// <summary>
        /// 打开房间
        /// </summary>
        private void OpenRoom()
        {
            TextTipView.Instance.ShowTip("正在打开房间...", true);
            // CloseTextTip hides the tip after five seconds if it is still showing, whether or not
            // a reply has come.
            RoomSocket.Instance.OpenRoom(info);
            StartCoroutine( CloseTextTip());
        }
        /// <summary>
        /// 文本提示
        /// </summary>
        /// <returns></returns>
        IEnumerator CloseTextTip()
        {
            yield return new WaitForSeconds(5f);
            if (TextTipView.Instance.isShowing)
            {
                TextTipView.Instance.Hide();
            }
        }
        /// <summary>
        /// 快速坐下
        /// </summary>
        private void OnQuickSit()
        {
            // isSetting blocks repeated quick-sit requests for five seconds after one is sent;
            // SetChange clears it after that time, and StartGame clears it as well.
            if (isSetting) return;
            isSetting = true;
            StartCoroutine( SetChange());
            RoomSocket.Instance.RequestQuickSit(255);
            
        }
        /// <summary>
        /// 设置切换
        /// </summary>
        /// <returns></returns>
        IEnumerator SetChange()
        {
            yield return new WaitForSeconds(5f);
            isSetting = false;
        }
        /// <summary>
        /// 开始游戏
        /// </summary>
        private void StartGame()
        {
            isSetting = false;
            UIQuitGameControl.Instance.LaunchGame();
        }
        /// <summary>
        /// 获得入场规则
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        private string GetEnterString(RoomInfo info)
        {
            StringBuilder sb = new StringBuilder();
            // A limit of 0 means no bound on that side. When both limits are 0 the no-limit text
            // is returned; otherwise the text is one-sided or a range. Limits 0 and 5000 give
            // 5千以下, 10000 and 0 give 1万以上, and 1000 and 15000 give 1千-1.5万.
            if (info.GoldLessPoint == 0 && info.GoldMaxPoint == 0)
                return "无限制";
            sb.Append("入场:");
            if (info.GoldLessPoint == 0)
            {
                sb.Append(FormatPointInt((int)info.GoldMaxPoint) + "以下");
                return sb.ToString();
            }
            if (info.GoldMaxPoint == 0)
            {
                sb.Append(FormatPointInt((int)info.GoldLessPoint) + "以上");
                return sb.ToString();
            }
            sb.Append(FormatPointInt((int)info.GoldLessPoint));
            sb.Append("-");
            sb.Append(FormatPointInt((int)info.GoldMaxPoint));
            return sb.ToString();

        }
        /// <summary>
        /// 获得倍率
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        private string GetPointString(RoomInfo info)
        {
            // Besides building the label, this stores info in the field that OnClick and OpenRoom
            // read, so InitByRoomInfo must run before the card is clicked.
            this.info = info;
            StringBuilder sb = new StringBuilder();
            // GameKindID 1 gets a different label prefix from all other kinds. The range shown is
            // the minimum and maximum play points.
            if (info.GameKindID == 1)
            {
                sb.Append("炮率:");
            }
            else
            {
                sb.Append("下注:");
            }

            sb.Append(FormatPointInt((int)info.PlyGameLessPoint));
            sb.Append("-");
            sb.Append(FormatPointInt((int)info.PlyGameMaxPoint));
            return sb.ToString();
        }
        /// <summary>
        ///格式化分数显示方式
        /// </summary>
        /// <param name="value"></param>
        /// <returns>value(不足1000)
        /// 小于10000，整除显示为千，否则保留一位小数
        /// 整除时显示万，否则保留一位小数</returns>
        private string FormatPointInt(int value)
        {
            // Values from 1000 are shown in thousands and values from 10000 in ten-thousands, with
            // one decimal when the division is not exact. For example, 999 stays 999, 3000 gives
            // 3千, 2500 gives 2.5千, 20000 gives 2万 and 12345 gives 1.2万. Negative values fall into
            // the first non-zero branch and are printed as they are.
            string text = string.Empty;
            if (value == 0)
            {
                text = "1";//针对底注为0时候显示为1
            }
            else if (value < 1000)
            {
                text = value.ToString();
            }
            else if (value < 10000)
            {
                if (value % 1000 == 0)
                {
                    text = (value / 1000).ToString() + "千";
                }
                else
                {
                    // The {0:0.0} format rounds to one decimal, so 9999 prints as 10.0千.
                    text = string.Format("{0:0.0}", value * 1f / 1000) + "千";
                }
            }
            else
            {
                if (value % 10000 == 0)
                {
                    text = (value / 10000).ToString() + "万";
                }
                else
                {
                    text = string.Format("{0:0.0}", value * 1f / 10000) + "万";
                }
            }
            return text;
        }

    }
}
