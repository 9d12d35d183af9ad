/*
 * Drives the room-selection screen. It shows one room card, lets the player switch rooms with
 * arrow buttons or a horizontal drag, and carries the entry flow from the enter click to a desk
 * list, a queue-sit request or a match screen. OnEnable shows the current room, registers the room
 * and match event handlers and closes any open room socket; OnDisable removes the handlers and
 * destroys the card. OnClick checks gold and capacity, then either shows desks for a room that is
 * already connected and logged in or opens the room, asking for a password first when one is
 * needed. Server replies arrive through the handlers, which share info, isLoginSuccess,
 * IsQueueSit, IsEnable and the timing-match fields.
 */
using AssetsManager;
using ClientPlat;
using EventHandleModel;
using System;
using System.Collections.Generic;
using Tools;
using UnityEngine;
using UnityEngine.UI;

namespace HallUI
{
    //进入房间按钮类
    public class EnterRoomButton: MonoBehaviour
    {
        /// <summary>
        /// Holds the left and right arrow buttons; it is shown only when there is more than one
        /// room.
        /// </summary>
        private GameObject SelectButton;

        private ShareData.IRoomInfo info;

        private Transform RoomItemParent;

        /// <summary>
        /// Index into RoomInfoModule used by arrow and drag selection; it is reset to 0 on disable.
        /// </summary>
        private int RoomIndex=0;

        /// <summary>
        /// The card built by Show. It is null until the first Show and becomes null again after
        /// OnDisable destroys it.
        /// </summary>
        public RoomItem UIRoom = null;

        private void Awake()
        {
            FindChild();
            multiLoading = new AssetMultiLoading();
        }

        void Start()
        {
            object test = ClientPlat.RoomSocket.Instance;
            test.ToString();

            // OnEnable runs before Start and may already have built UIRoom, so the click hook is
            // assigned again here.
            if (UIRoom != null)
            {
                UIRoom.EnterRoomClick = OnClick;
            }
        }

        private void FindChild()
        {
            SelectButton = this.transform.Find("Button").gameObject;
            RoomItemParent = this.transform.Find("Center");
            // The arrow buttons are wired once in Awake; SelectLeft and SelectRight ignore them
            // while IsEnable is false.
            this.transform.Find("Button/left").GetComponent<Button>().onClick.AddListener(SelectLeft);
            this.transform.Find("Button/right").GetComponent<Button>().onClick.AddListener(SelectRight);
        }

        private void OnEnable()
        {
            // isFirst is true only for this call; room switches call Show with the default false.
            Show(HallUIControl.Instance.CurrunRoom,true);

            if (HNSingleton<ShareData.RoomInfoModule>.Instance.RoomCount > 1)
            {
                SelectButton.SetActive(true);
            }
            else
            {
                SelectButton.SetActive(false);
            }

            Addlistener();
            // Any open room socket is closed each time the screen is shown.
            RoomSocket.Instance.CloseRoom();

            IsQueueSit = false;  //检测是否已经发送排队坐下成功,防止具有排队坐下功能的游戏,进入房间后不停的排队坐下
            IsEnable = true;
        }

        private void OnDisable()
        {
            // The card is destroyed here so the next Show builds a new one for whichever room is
            // current.
            RoomIndex = 0;
            RemoveListener();

            if (UIRoom != null)
            {
                GameObject.DestroyObject(UIRoom.gameObject);
                UIRoom = null;
            }

            // The queue-sit tip is hidden only if a queue-sit request was sent while this screen
            // was active.
            if (IsQueueSit)
            {
                TextTipView.Instance.Hide();
            }
            IsQueueSit = false;
            IsEnable = true;
        }

        /// <summary>
        /// 显示当前房间信息
        /// </summary>
        /// <param name="info">IRoomInfo 房间数据</param>
        /// <param name="isFirst">true 第一次进入该界面</param>
        public void Show(ShareData.IRoomInfo info,bool isFirst = false)
        {
            //根据人数动态加载房间
            if (UIRoom == null)
            {
                // The prefab depends on seats per desk. Counts of 3, 4 or 6 use Room6 with
                // DisplayMultiPeopleRoom; any other count uses Room1 with Display180Room. The card
                // is built only when none exists, so rooms reached later through the arrows reuse
                // the first card's layout.
                string RoomName="Room1";
                if (info.DeskUserCount == 3|| info.DeskUserCount == 4 || info.DeskUserCount == 6)
                {
                    RoomName ="Room6";
                }

                var go = HNSingleton<ResourceCacheManager>.Instance.GetGameObject(RoomName, "hall/roombase");
                if (go == null)
                {
                    // When the prefab is missing, Show returns before info is updated, so the
                    // previous room stays current.
                    Debug.LogError("no find RoomItem ,IRoomInfo:" + info.NameID);
                    return;
                }

                // The instance is parented under Center and reset to local origin and unit scale.
                var roomItem = GameObject.Instantiate(go);
                roomItem.transform.SetParent(RoomItemParent);
                roomItem.transform.localPosition = Vector3.zero;
                roomItem.transform.localScale = new Vector3(1, 1, 1);


                RoomItem item = null;
                if (info.DeskUserCount == 3||info.DeskUserCount == 4 || info.DeskUserCount == 6)
                {
                    //房间要显示6个人名称就挂上这个脚本
                    item = roomItem.AddComponent<DisplayMultiPeopleRoom>();
                }
                else
                {
                    //房间要显示2个人名称就挂上这个脚本
                    item =roomItem.AddComponent<Display180Room>();
                }

                if (item != null)
                {
                    UIRoom = item;
                    UIRoom.EnterRoomClick = OnClick;
                }
                else
                {
                    Debug.LogError("no find RoomItem!");
                    return;
                }

            }

            //显示房间头像,信息
            UIRoom.Show(info,isFirst);

            //设置当前房间
            this.info = info;

            //检查定时赛初始化信息
            CheckMatchRoom();
        }

        /// <summary>
        /// 检查定时赛初始化信息 
        /// </summary>
        private void CheckMatchRoom()
        {
            uint uRoomRule = info.RoomRule;
            if (HNRoomRuleUtis.IsMatchRoom(uRoomRule) == true)
            {
                if (HNRoomRuleUtis.IsTimingContest(uRoomRule) == true)
                {
                    // Both requests go out only for match rooms, and the begin-time request only
                    // for timing contests. Their replies come back through
                    // HandlerTimingMatchBeginTimeResEvent and HandlerMatchInitEvent.
                    PlatFormSocket.Instance.RequestTimingMatchBeginTime(info);
                }
                PlatFormSocket.Instance.RequestMatchInit(info);
            }
        }

        /// <summary>
        /// 进入房间点击
        /// </summary>
        private void OnClick()
        {
            // The checks run in order and the first failure stops the click: too little gold, room
            // full, too much gold. For example, Money 500 with GoldLessPoint 1000 stops at the
            // first check, and MaxPeople 100 with OnlineCount 100 stops at the second.
            HNSingleton<HNAudioResource>.Instance.PlayUISelect();
            long CurrentPoint = GameController.Instance.UserContent.Detail.Money;
            //检查金币不足判断
            if (CurrentPoint < info.GoldLessPoint)
            {
                PopMessageView.Instance.ShowPopMessage("游戏币不足，请您先去充值");
                return;
            }

            //检查满房
            if (info.MaxPeople <= info.OnlineCount)
            {
                PopMessageView.Instance.ShowPopMessage("房间已满");
                return;
            }

            //检查金币上限, GoldMaxPoint>0 时表示限制数, 为0表示没有该条件
            if (CurrentPoint > info.GoldMaxPoint && info.GoldMaxPoint > 0)
            {
                PopMessageView.Instance.ShowPopMessage("您太富有了。去更高级的房间碰碰运气吧！");
                return;
            }

            HNLogger.Log(string.Format("进入房间 room:{0},RoomSocket Connecte State:{1},isLoginSuccess:{2}",
                                                            info.toString(),RoomSocket.Instance.isConnected,isLoginSuccess), "EnterRoomButton", "OnClick");

            //要进的房间已经激活且已经连接，直接进入
            if (RoomSocket.Instance.SelectedRoom == info && RoomSocket.Instance.isConnected && isLoginSuccess == true)
            {
                HNLogger.Log("房间已经处于打开状态，直接进入房间", null, null);
                //断线重入的游戏,需要排队功能的游戏,不再选桌
                if (RoomSocket.Instance.IsNoCheat || RoomSocket.Instance.IsQueueGame)
                {
                }
                //除断线重连或者排队坐下的游戏外,进入房间去选桌
                else
                {
                //修改为直接选桌
                ShowDeskList();
            }
            }

            //要进的房间不处于激活,则设置当前进入房间Info
            if (RoomSocket.Instance.SelectedRoom != info || !RoomSocket.Instance.isConnected)
            {
                //重选房间
                HallUIControl.Instance.CurrunRoom = info;
                // A password room opens the input window, and OpenRoom then runs from
                // HandlerRoomPsdResEvent once the check succeeds. If the room is the selected one
                // and connected but login has not succeeded, neither branch acts and the click
                // does nothing.
                if (info.IsPasswordRoom)
                {
                    HallUIControl.Instance.PropWindow.ShowRoomPsdInputWindow();
                }
                else
                {
                    OpenRoom();
                }
            }

        }

        private void OpenRoom()
        {
            // Opens HallUIControl.CurrunRoom, which OnClick has just set to info; the retry from
            // the timeout dialog reopens whatever room is current there.
            TextTipView.Instance.ShowTip("正在打开房间...", 10);
            RoomSocket.Instance.OpenRoom(HallUIControl.Instance.CurrunRoom);
        }

        /// <summary>
        /// 返回大厅
        /// </summary>
        public void ReturnHall()
        {
            // Also the cancel path of the connection-timeout dialog. After showing the game list
            // it clears the room list and closes the room socket.
            this.gameObject.SetActive(false);
            HallUIControl.Instance.ShowNewGameUI();
            HNSingleton<ShareData.RoomInfoModule>.Instance.Clear();
            RoomSocket.Instance.CloseRoom();
        }

        /// <summary>
        /// 显示桌子列表
        /// </summary>
        private void ShowDeskList()
        {
            int nameId = (int)info.NameID;
            string assetBundle = AssetBundleStr.GetDeskBundle(nameId);
            List<string> listAssetBundle = new List<string>();
            listAssetBundle.Add(assetBundle);
            // The shared loader is re-initialised before each load. On success
            // HallUIControl.ShowDesk receives the result; on failure LoadDeskAssetError shows a
            // dialog that returns to the game list.
            multiLoading.Init();
            multiLoading.LoadAsset(listAssetBundle, HallUIControl.Instance.ShowDesk, null, LoadDeskAssetError);
        }

        /// <summary>
        /// 加载游戏桌资源失败
        /// </summary>
        private void LoadDeskAssetError(string deskError)
        {
            MessageBox.Show(string.Format("下载资源{0}出现异常，点击游戏重新下载资源", deskError), HallUIControl.Instance.ShowNewGameUI);
        }

        public void SelectRight()
        {
            if(IsEnable==false)
            {
                return;
            }
            // Wraps around: with RoomCount 3, index 2 becomes 3 and then 0.
            RoomIndex++;
            if (RoomIndex >= HNSingleton<ShareData.RoomInfoModule>.Instance.RoomCount)
            {
                RoomIndex = 0;
            }
            ShareData.IRoomInfo room = HNSingleton<ShareData.RoomInfoModule>.Instance.GetRoomByIndex(RoomIndex);
            // The chosen room becomes HallUIControl's current room before it is shown, so OnClick
            // and OpenRoom act on it.
            HallUIControl.Instance.CurrunRoom = room;
            Show(room);
        }

        public void SelectLeft()
        {
            if (IsEnable == false)
            {
                return;
            }
            // Wraps around: with RoomCount 3, index 0 becomes -1 and then 2.
            RoomIndex--;
            if (RoomIndex < 0)
            {
                RoomIndex = HNSingleton<ShareData.RoomInfoModule>.Instance.RoomCount - 1;
            }
            ShareData.IRoomInfo room = HNSingleton<ShareData.RoomInfoModule>.Instance.GetRoomByIndex(RoomIndex);
            HallUIControl.Instance.CurrunRoom = room;
            Show(room);
        }

        #region 定时赛
        /// <summary>
        /// 定时赛-房间是否过期
        /// </summary>
        bool overdueTime = false;

        /// <summary>
        /// 定时赛-开始时间
        /// </summary>
        DateTime TimingMatchBeginTime;
        #endregion

        #region  房间服务器事件监听

        /// <summary>
        /// Created in Awake, reused for every desk-bundle load and released in OnDestroy.
        /// </summary>
        AssetMultiLoading multiLoading = null;

        /// <summary>
        /// Set after a queue-sit request is sent from HandlerRoomDeskInfoComeEvent; cleared on
        /// enable and on disable.
        /// </summary>
        bool IsQueueSit = false;

        ///房间是否登录成功
        //由于在进入房间。登录房间成功后有一个选桌子的过程，此过程很长，期间用户如果在点击它处下面的房间，则会出现逻辑错误，故有此标识辨别，防止此种情况出现
        bool isLoginSuccess = false;

        /// <summary>
        /// Called from OnEnable and paired with RemoveListener in OnDisable, so the handlers are
        /// live only while the screen is active.
        /// </summary>
        void Addlistener()
        {
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(HallEvent.HNHallEventID.Hall_Connect_Event, HandlerRoomConnect);
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(HallEvent.HNHallEventID.Hall_ConnectTimeout_Event, HandlerRoomConnectTimeout);
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(HallEvent.HNHallEventID.Room_User_QueueSit_Event, HandlerQueueSitEvent);
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(HallEvent.HNHallEventID.Room_Login_Event, HandlerRoomLogin);
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(HallEvent.HNHallEventID.Room_DeskInfoCome_Event, HandlerRoomDeskInfoComeEvent);
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(HallEvent.HNHallEventID.Room_MatchInit_Event, HandlerMatchInitEvent);
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(HallEvent.HNHallEventID.Room_TimingMatchBeginTimeRes_Event, HandlerTimingMatchBeginTimeResEvent);
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(HallEvent.HNHallEventID.Hall_CheckRoomPsdRes_Event, HandlerRoomPsdResEvent);
        }

        void RemoveListener()
        {
            // If the EventCenter instance is already null, nothing is removed.
            if (HNBehaviourSingleton<EventCenter>.Instance == null)   return;

            HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(HallEvent.HNHallEventID.Hall_Connect_Event, HandlerRoomConnect);
            HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(HallEvent.HNHallEventID.Hall_ConnectTimeout_Event, HandlerRoomConnectTimeout);
            HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(HallEvent.HNHallEventID.Room_User_QueueSit_Event, HandlerQueueSitEvent);
            HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(HallEvent.HNHallEventID.Room_Login_Event, HandlerRoomLogin);
            HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(HallEvent.HNHallEventID.Room_DeskInfoCome_Event, HandlerRoomDeskInfoComeEvent);
            HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(HallEvent.HNHallEventID.Room_MatchInit_Event, HandlerMatchInitEvent);
            HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(HallEvent.HNHallEventID.Room_TimingMatchBeginTimeRes_Event, HandlerTimingMatchBeginTimeResEvent);
            HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(HallEvent.HNHallEventID.Hall_CheckRoomPsdRes_Event, HandlerRoomPsdResEvent);
        }

        private void HandlerRoomPsdResEvent(IEvent evt)
        {
            var data = evt as HallEvent.HNRoomPsdResEvent;
            // Replies for any room other than the current info are ignored. A wrong password shows
            // a message and reopens the input window.
            if (data.RoomId == info.RoomID)
            {
                if (data.Result == true)
                {
                    OpenRoom();
                }
                else
                {
                    PopMessageView.Instance.ShowPopMessage("房间密码错误，请重新输入!");
                    HallUIControl.Instance.PropWindow.ShowRoomPsdInputWindow();
                }
            }
        }

        /// <summary>
        /// 房间服务器连接
        /// </summary>
        /// <param name="evt"></param>
        private void HandlerRoomConnect(IEvent evt)
        {
            var data = evt as HallEvent.HNHallConnectEvent;

            //不是房间服务器身份
            if (data.Type != Common.HNSocketType.eSocket_Room)   return;

            if (data.ConnectState == true)
            {
                //房间服务器连接成功
                TextTipView.Instance.ShowTip("正在为您登录房间...", 10);
            }
            else
            {
                PopMessageView.Instance.ShowPopMessage("登录房间失败!");
            }
        }

        /// <summary>
        /// 房间连接超时
        /// </summary>
        /// <param name="evt"></param>
        private void HandlerRoomConnectTimeout(IEvent evt)
        {
            var data = evt as HallEvent.HNHallConnectTimeoutEvent;

            //不是房间服务器身份
            if (data.Type != Common.HNSocketType.eSocket_Room)   return;

            // Offers two choices: ReturnHall leaves for the game list, and OpenRoom retries the
            // current room.
            MessageBox.Show("连接房间服务器超时,是否重新连接", ReturnHall, OpenRoom,"取消","重连",false);
        }

        /// <summary>
        /// 服务器登录返回
        /// </summary>
        /// <param name="evt"></param>
        private void HandlerRoomLogin(IEvent evt)
        {
            var temp = evt as HallEvent.HNRoomLoginEvent;

            // Stored from every login event, including unfinished ones; OnClick reads it to decide
            // whether a click can go straight to the desk list.
            isLoginSuccess = temp.IsSuccess;

            if (temp.IsFinished == true)
            {
                // When login finishes, both info and CurrunRoom are set to the socket's selected
                // room.
                info = RoomSocket.Instance.SelectedRoom;
                HallUIControl.Instance.CurrunRoom = info;

                //判断是定时赛,过期的房间需要提示
                if (HNRoomRuleUtis.IsMatchRoom(info.RoomRule) == true)
                {
                    //房间是否过期
                    if (overdueTime==true)
                    {
                        // The overdue flag is used up here: it is cleared, the player is told, and
                        // the room is closed before any match screen opens.
                        overdueTime = false;
                        PopMessageView.Instance.ShowPopMessage("定时赛已经过期");
                        RoomSocket.Instance.CloseRoom();
                        return;
                    }

                    // Runs only when the room was not closed as overdue, passing the last begin time
                    // that was stored.
                    HallUIControl.Instance.ShowMatchRoom(TimingMatchBeginTime);
                }
            }
            else if (temp.IsSuccess == false)
            {
                // A login that failed without finishing shows the server's message and clears the
                // loading tip.
                MessageBox.Show(temp.CodeTip);
                TextTipView.Instance.Hide();
            }
        }

        /// <summary>
        /// 桌子信息结束
        /// </summary>
        /// <param name="evt"></param>
        private void HandlerRoomDeskInfoComeEvent(IEvent evt)
        {
            // Match rooms do nothing further here; their screen is opened from HandlerRoomLogin.
            TextTipView.Instance.Hide();

            //非定时赛
            if (HNRoomRuleUtis.IsMatchRoom(info.RoomRule) == false)
            {
                //1,需要排队  2,无作弊房间(防作弊)
                if (ClientPlat.RoomSocket.Instance.IsQueueGame == true || RoomSocket.Instance.IsNoCheat == true)
                {
                    //发送排队坐下请求
                    ClientPlat.RoomSocket.Instance.RequestQueueSit();
                    TextTipView.Instance.ShowTip("正在排队坐下,请稍后...", 10);
                    // Together these lock the arrow buttons and drag selection until the screen is
                    // re-enabled, and tell OnDisable to hide the tip.
                    IsQueueSit = true;
                    IsEnable = false; //排队坐下过程中,不可点击房间下面的模块
                }
                else
                {
                    //不需要排队的游戏进入选桌
                    ShowDeskList();
                }
            }
        }

        /// <summary>
        /// 排队坐下
        /// </summary>
        /// <param name="evt"></param>
        private void HandlerQueueSitEvent(IEvent evt)
        {
            var temp = evt as HallEvent.HNRoomUserQueueSitEvent;
            //自己坐下
            if (temp.FindSelf == true)
            {
                //重新进入房间处于等待阶段,游戏已经开始则进入游戏
                UIQuitGameControl.Instance.LaunchGame();
            }
        }

        /// <summary>
        /// 定时赛初始化返回
        /// </summary>
        /// <param name="evt"></param>
        private void HandlerMatchInitEvent(IEvent evt)
        {
            var temp = evt as HallEvent.HNRoomMatchInitEvent;
            // Each field is stored under its own key; the two arrays use SetIntArray.
            Tools.HNDataSave.Instance.SetInt("iConstestNum", temp.iConstestNum);
            Tools.HNDataSave.Instance.SetInt("iChampionCount", temp.iChampionCount);
            Tools.HNDataSave.Instance.SetInt("iBestRank", temp.iBestRank);
            Tools.HNDataSave.Instance.SetInt("iJoinCount", temp.iJoinCount);
            Tools.HNDataSave.Instance.SetInt("iEntryFee", temp.iEntryFee);
            Tools.HNDataSave.Instance.SetIntArray("iRankAward", temp.iRankAward);
            Tools.HNDataSave.Instance.SetIntArray("iAwardType", temp.iAwardType);
        }

        /// <summary>
        /// 定时赛开始时间返回
        /// </summary>
        /// <param name="evt"></param>
        private void HandlerTimingMatchBeginTimeResEvent(IEvent evt)
        {
            var temp = evt as HallEvent.HNRoomTimingMatchBeginTimeResEvent;
            // Compared with local time. A begin time ten minutes ago sets overdueTime and leaves
            // TimingMatchBeginTime unchanged, while a future time is stored for ShowMatchRoom.
            if (temp.BeginTime < DateTime.Now)
            {
                overdueTime = true;
            }
            else
            {
                //获取房间开始时间
                TimingMatchBeginTime = temp.BeginTime;
            }
        }
        #endregion

        #region 响应鼠标拖动
        /// <summary>
        /// 是否可用,排队坐下后不可用
        /// </summary>
        bool IsEnable = true;

        /// <summary>
        /// Drag start point in this transform's local space, recorded on mouse down.
        /// </summary>
        private Vector3 MouseClick;
        /// <summary>
        /// Set on mouse down and cleared on release, so a release counts only after a recorded
        /// press.
        /// </summary>
        private bool IsOnClick;

        private void Update()
        {
            //当前打开界面,不能响应房间移动
            if (HallUIControl.Instance.OnPropWindow == true)   return;
            // Drag selection is blocked during queue-sit, the same as the arrow buttons.
            if (IsEnable == false) return;

            if (Input.GetMouseButtonDown(0))
            {
                //获取鼠标按下位置
                MouseClick= this.transform.InverseTransformPoint(Input.mousePosition);
                IsOnClick = true;
            }
            if (Input.GetMouseButtonUp(0))
            {
                // Horizontal drag in local units scaled by 0.002, so the ±10 threshold needs a
                // drag of more than 5000 units. Dragging right 6000 gives 12 and selects left;
                // dragging left 6000 gives -12 and selects right; 3000 either way gives ±6 and
                // does nothing.
                float distance = (this.transform.InverseTransformPoint(Input.mousePosition).x - MouseClick.x) * 0.002f;
                if (IsOnClick == true)  
                {
                    IsOnClick = false;                  
                    if (distance > 10)
                    {
                        SelectLeft();
                    }
                    else if (distance < -10)
                    {
                        SelectRight();
                    }
                }
            }
        }
        #endregion

        public void OnDestroy()
        {
            // Releases the loader created in Awake.
            if(multiLoading!=null)
            {
                multiLoading.DestroySelf();
                multiLoading = null;
            }
        }
    }
}
