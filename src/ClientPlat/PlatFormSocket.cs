/*
 * Keeps one lazily created connection to the hall server and turns its traffic into UI events. A
 * login-center helper first looks up the hall address; when it succeeds, that address becomes this
 * socket's server address and the helper is destroyed. Incoming packets are routed by main and
 * assistant ID to handlers registered in the constructor or passed along with a request. Each
 * handler checks the payload size, converts the bytes to protocol structs, updates the shared game
 * and room modules, and pushes or triggers an event. Room-population and system-notice updates
 * also fan out through two multicast delegates, which DestroySelf clears before the base teardown.
 * Free drops the instance, so the next Instance read builds a new one.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;
using Common;
using Tools;
using ShareData;
using HallInterface;

namespace ClientPlat
{
    //大厅连接服务
    public class PlatFormSocket : PlatSocketTemplate
    {
        /// <summary>
        /// Helper that looks up the hall server address. It is set to null once a lookup succeeds,
        /// and from then on SetLoginCenterServer silently does nothing.
        /// </summary>
        private LoginCenterSever loginCenter;

        private sbyte[] szLoginCode = new sbyte[16];

        /// <summary>
        /// Private so that Instance is the only way to build the object. The lookup callback and
        /// every fixed packet handler are wired up here, before any connection can deliver data.
        /// </summary>
        private PlatFormSocket()
            : base(HNSocketType.HNPlatSocket)
        {
            loginCenter = new LoginCenterSever();
            // Routes the helper's lookup result, success or failure, to LoginCenterSeverState.
            loginCenter.AddFinishedMission(LoginCenterSeverState);
            // Handlers are registered before the socket has an address, so no early packet on
            // these ID pairs arrives without a listener.
            BindListen();

            this.Priority = 1;

        }
        /// <summary>
        /// Stays null until the first Instance read, and becomes null again after Free.
        /// </summary>
        private static   PlatFormSocket instance = null;
        //房间人数变化回调
        private event RoomPeopleChange peoplechange = null;
        //系统公告
        private event SysNotice SysNoticeProcess = null;

        public bool isfastRegister=false;

        /// <summary>
        /// Subscribers are called from RoomPopulationListen with the room ID and new online count,
        /// once for each room the shared room module already knows. Adding the same delegate twice
        /// makes it run twice per update, and a remove takes out only one copy.
        /// </summary>
        public void AddRoomPeopleChangeEvent(RoomPeopleChange e)
        {
            this.peoplechange += e;
        }
        public void RemoveRoomPeopleChangeEvent(RoomPeopleChange e)
        {
            this.peoplechange -= e;
        }

        /// <summary>
        /// Drops every subscriber, including those added by other callers, not just the caller's
        /// own handler. DestroySelf relies on this.
        /// </summary>
        public void ClearRoomPeopleChangeEvent()
        {
            this.peoplechange = null;
        }

        /// <summary>
        /// The null check is needed because a field-like event is null while it has no subscribers,
        /// and invoking it then would throw.
        /// </summary>
        private void OnRoomPeopleChangeMessage(uint roomID,uint OnlineCount)
        {
            if (peoplechange != null)
            {
                peoplechange(roomID, OnlineCount);
            }
        }
        /// <========================系统公告
        public void AddSysNoticeEvent(SysNotice e)
        {
            HNLogger.Log("PlatFormSocket-->OnSysNoticeMessage-->AddSysNoticeEvent==>" + e);
            // Multicast add: each call adds one more invocation of the handler per notice.
            this.SysNoticeProcess += e;
        }
        public void RemoveSysNoticeEvent(SysNotice e)
        {
            this.SysNoticeProcess -= e;
        }

        /// <summary>
        /// Removes all notice subscribers at once. Notices that arrive afterwards are only logged.
        /// </summary>
        public void ClearSysNoticeEvent()
        {
            SysNoticeProcess = null;
        }

        /// <summary>
        /// Notices are not queued. If nothing is subscribed when one arrives, it is logged and
        /// lost, so screens that show notices must subscribe before the hall connection starts
        /// receiving.
        /// </summary>
        private void OnSysNoticeMessage(string notice)
        {
            if (SysNoticeProcess != null)
            {
                SysNoticeProcess(notice);
            }
            else
            {
                HNLogger.Log("PlatFormSocket-->OnSysNoticeMessage-->SysNoticeProcess==null");
            }
        }
        /// ========================系统公告>

        public static PlatFormSocket Instance
        {
            // Lazy singleton. While no instance exists and GameController.IsQuitGame is true, this
            // returns null, so code that can run during shutdown must check for null. An instance
            // created before quitting is still returned afterwards.
            get
            {
                if (instance == null)
                {
                    if (GameController.IsQuitGame)
                    {
                        HNLogger.Log("程序已经退出，不再创建对象,返回 NULL!", "PlatFormSocket", "Instance");
                        return null;
                    }
                    instance = new PlatFormSocket();
                }
                return instance;
            }
        }

        /// <summary>
        /// Call this before StartConnectCenterSever. After a successful lookup the helper is gone
        /// and this call has no effect.
        /// </summary>
        public void SetLoginCenterServer(string ip, int port)
        {
            if (this.loginCenter != null)
            {
                this.loginCenter.SetSeverAddress(ip, port);
            }
        }

        /// <summary>
        /// Starts the address lookup. Its outcome comes back through LoginCenterSeverState, not
        /// through a return value.
        /// </summary>
        public void StartConnectCenterSever()
        {
            this.loginCenter.ConnectSever();
        }

        /// <summary>
        /// The result event is triggered for both outcomes. On success the helper's callbacks are
        /// cleared, the returned address and port become this socket's server address, and the
        /// helper is destroyed. On failure nothing else changes, so the helper remains and can be
        /// asked again. The defaults (null, 0) apply when the helper reports without an address.
        /// </summary>
        private void LoginCenterSeverState(bool state, string address = null, int port = 0)
        {
            HallEvent.HNHallLoginCenterResultEvent evt = new HallEvent.HNHallLoginCenterResultEvent();
            evt.Result = state;
            evt.Tip = "登录中心服务器结果回调";
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.TriggerEvent<HallEvent.HNHallLoginCenterResultEvent>(evt);
            if (state)
            {
                this.loginCenter.ClearFinishedMission();
                base.SetSeverAddress(address, port);
                DestroyLoginCenter();
            }
            else
            {
                //连接登录中心服务器失败
            }
        }

        /// <summary>
        /// Safe to call twice: the null check plus nulling the field make a second call do nothing.
        /// </summary>
        private void DestroyLoginCenter()
        {
            if (this.loginCenter != null)
            {
                this.loginCenter.DestroySelf();
                this.loginCenter = null;
            }
        }

        /// <summary>
        /// The base state update runs first, so handlers of the pushed connect event see the
        /// socket's own state already updated.
        /// </summary>
        protected override void ConnectedSeverState(bool State)
        {
            base.ConnectedSeverState(State);
            ConnectPlatCallback(State);
        }

        /// <summary>
        /// Tags the event with this socket's Type, so listeners can tell the hall connection apart
        /// from other socket types that share the event.
        /// </summary>
        private void ConnectPlatCallback(bool State)
        {
            string tip = "connect plat sever state:" + State;
            HNLogger.Log(tip);
            HallEvent.HNHallConnectEvent evet = new HallEvent.HNHallConnectEvent();
            evet.ConnectState = State;
            evet.Type = this.Type;
            this.PushEvent(evet);
        }

        /// <summary>
        /// Same order as ConnectedSeverState: base bookkeeping first, then the hall login event.
        /// </summary>
        protected override void LoginSeverState(bool State)
        {
            base.LoginSeverState(State);
            LoginPlatCallback(State);
        }

        private void LoginPlatCallback(bool State)
        {
            string tip = "login plat sever state:" + State;
            HNLogger.Log(tip);
            HallEvent.HNHallLoginSeverEvent evet = new HallEvent.HNHallLoginSeverEvent();
            evet.LoginState = State;
            evet.Type = this.Type;
            this.PushEvent(evet);
        }




        #region 请求 签到
        /// <summary>
        /// 签到
        /// </summary>
        public void Sign()
        {
            // Sends a request with no body. Its ID pair (160, 2) and the check request's (160, 1)
            // are the two that RemoveSignListen unregisters.
            this.SendData(160, 2);
        }

        #endregion
        /// <summary>
        /// 检测签到数据
        /// </summary>
        public void CheckSignData()
        {
            this.SendData(160, 1);
        }

        #region 请求房间
        /// <summary>
        /// 请求同一游戏房间列表信息
        /// </summary>
        public void RequestRoomListInfo(uint uKindID, uint uNameID)
        {
            // The log string is only built when the debug module flag is set, so normal builds
            // skip the formatting.
            if (GameConfig.DebugModule)
            {
                string content = string.Format("请求房间列表：[uKindID:{0},uNameID:{1}]", uKindID, uNameID);
                HNLogger.Log(content, "PlatFormSocket", "RequestRoomListInfo");
            }

            //清空ShareData中的房间信息
            HNSingleton<RoomInfoModule>.Instance.Clear();

            // The shared room list was emptied just above, before sending. The list rebuilt from
            // GameRoomListListen replies then holds only rooms for this kind and name, and it
            // stays empty until the first reply arrives.
            MSG_GP_SR_GetRoomStruct msgRoom = new MSG_GP_SR_GetRoomStruct();
            msgRoom.uKindID = uKindID;
            msgRoom.uNameID = uNameID;
            // No callback is passed here. The reply is handled by GameRoomListListen, which the
            // constructor registered for the same ID pair.
            this.SendData(101, 3, msgRoom);
        }

        /// <summary>
        /// 请求同一游戏房间列表信息
        /// </summary>
        public void RequestRoomListInfo(uint uNameID)
        {
            // Looks up the kind ID from the shared game-name list filled by GameNameListListen.
            // For an unknown name ID it only logs: nothing is sent, and the room list is not
            // cleared either.
            ShareData.INameInfo nameInfo = HNSingleton<GameInfoModule>.Instance.FindGameNameByNameID(uNameID);
            if (nameInfo == null)
            {
                string content = string.Format("no find  NameInfo:{0}", uNameID);
                HNLogger.Log(content, "PlatFormSocket", "RequestRoomListInfo");
                return;
            }
            this.RequestRoomListInfo(nameInfo.KindID, nameInfo.NameID);
            return;
        }

        /// <summary>
        /// 请求财富排行
        /// </summary>
        public void RequestRankListInfo()
        {
            MSG_GP_PaiHangBang_In msg = new MSG_GP_PaiHangBang_In();
            // Asks for ten entries, which matches the fixed ten-item loop in RankListlisten.
            msg.count = 10;
            //类型 0 财富总榜
            msg.type = 0;
            // The reply handler travels with this request instead of being registered in
            // BindListen.
            this.SendData(133, 1, msg, RankListlisten);
        }

        #endregion

        /// <summary>
        /// 绑定监听响应
        /// </summary>
        private void BindListen()
        {
            //游戏名称
            this.AddProcess(101, 2, GameNameListListen);
            //房间人数
            this.AddProcess(101, 4, RoomPopulationListen);
            //房间列表
            this.AddProcess(101, 3, GameRoomListListen);
            //系统公告
            this.AddProcess(103, 1, SystemNoticeListen);
            //登录的人数监听
            this.AddProcess(119, 1, LoginPeopleCount);

            AddSignListen();
            ReadyToLogin();
            // Registers the handler for ID pair (138, 1). Both the verify and the bind agency
            // requests send on this pair, so both replies land in AgencyRightfulListen.
            ReadyToRegister();
        }
        #region 签到的响应
        private void AddSignListen()
        {
        }
        /// <summary>
        /// Unregisters both sign ID pairs, the do-sign pair (160, 2) and the check pair (160, 1).
        /// </summary>
        private void RemoveSignListen()
        {
            this.RemoveProcess(160, 2);
            this.RemoveProcess(160, 1);
        }
        #endregion
        /// <summary>
        /// 财富排行
        /// </summary>
        /// <param name="package"></param>
        private void RankListlisten(IProtocol package)
        {
            // An event is pushed whatever the reply. Only handle code 1 with a payload of exactly
            // the expected size sets IsSuccess and fills RankItems. Any other reply leaves
            // IsSuccess false and the list empty, so listeners always get an answer to a request.
            uint handlecode = package.HandleCode;
            bool isSuccess = false;

            HallEvent.HNRankInfoEvent evnet = new HallEvent.HNRankInfoEvent();
            if (handlecode == 1)
            {
                MSG_GP_MoneyPaiHangBang_Result msg = new MSG_GP_MoneyPaiHangBang_Result();
                if (HNNetToolKit.Instance.AssertSize(package.GetDataSize(), msg.GetType()))
                {
                    isSuccess = true;
                    msg = (MSG_GP_MoneyPaiHangBang_Result)HNNetToolKit.Instance.BytesToStruct(package.GetData(), msg.GetType());
                    string myNickName = GameController.Instance.UserContent.Detail.NickName;
                    evnet.IsSuccess = isSuccess;
                    // Reads exactly ten items, to match the count of 10 in RequestRankListInfo.
                    // The struct's items array must therefore hold at least ten entries.
                    for (int i = 0; i < 10; i++)
                    {
                        MSG_GP_MoneyPaiHangBang_Item_Ex itemex = msg.items[i];
                        string nickname = HNNetToolKit.Instance.SbyteArrayToString(itemex.nickName);
                        string sigText = HNNetToolKit.Instance.SbyteArrayToString(itemex.signTxt);
                        long value = itemex.i64Money;
                        // The loop index is passed as the rank position, so the first entry has
                        // rank 0, not 1.
                        HallEvent.RankItemInfo info = new HallEvent.RankItemInfo(itemex.iUserID, nickname, value, i, sigText, itemex.iLogoID);
                        evnet.RankItems.Add(info);
                    }
                }
            }
            PushEvent(evnet);
        }
        /// <summary>
        /// 游戏类型列表
        /// </summary>
        /// <param name="package"></param>
        private void GameKindListListen(IProtocol package)
        {
            uint mainID = package.MainID;
            uint assID = package.AssID;
            uint handleCode = package.HandleCode;
            byte[] datas = package.GetData();
            int datasize = datas.Length;
            ComKindInfo tempInfo = new ComKindInfo();
            int size = HNNetToolKit.Instance.ObjectSize(tempInfo.GetType());
            int count = datasize / size;
            if (count > 0)
            {
                List<object> outobjects = HNNetToolKit.Instance.BytesToStructArray(datas, tempInfo.GetType());
                for (int i = 0; i < count; i++)
                {
                    object obj = outobjects[i];
                    if (obj is ComKindInfo)
                    {
                        ComKindInfo info = (ComKindInfo)obj;
                        IKindInfo kind = new KindInfo(info);
                        HNSingleton<GameInfoModule>.Instance.AddGameKind(kind);
                    }
                }
            }
            else
            {
                HNLogger.Log("游戏类型列表为空", "PlatFormSocket", "GameKindListListen");
            }


        }
        /// <summary>
        /// 游戏名称列表
        /// </summary>
        /// <param name="package"></param>
        private void GameNameListListen(IProtocol package)
        {
            uint mainID = package.MainID;
            uint assID = package.AssID;
            uint handleCode = package.HandleCode;
            byte[] datas = package.GetData();
            int datasize = datas.Length;
            ComNameInfo tempInfo = new ComNameInfo();
            int size = HNNetToolKit.Instance.ObjectSize(tempInfo.GetType());
            // Integer division counts the whole records. For example, 250 bytes with a 100-byte
            // record gives 2, and the trailing 50 bytes are ignored.
            int count = datasize / size;
            if (count > 0)
            {
                List<object> outobjects = HNNetToolKit.Instance.BytesToStructArray(datas, tempInfo.GetType());
                // The loop bound is the computed count, not outobjects.Count. It assumes the
                // converter returned at least that many items.
                for (int i = 0; i < count; i++)
                {
                    object obj = outobjects[i];
                    if (obj is ComNameInfo)
                    {
                        ComNameInfo info = (ComNameInfo)obj;
                        ShareData.INameInfo tempNameInfo = new NameInfo(info);

                        // Only names whose game the GameManager reports as finished are added.
                        // Other entries in the server list are dropped silently.
                        if (HNSingleton<AssetsManager.GameManager>.Instance.IsFinishedGame((int)tempNameInfo.NameID))
                        {
                            HNSingleton<ShareData.GameInfoModule>.Instance.AddGameName(tempNameInfo);
                        }
                    }
                }
            }
            else
            {
                HNLogger.Log("游戏名字列表为空", "PlatFormSocket", "GameNameListListen");
            }
            // The name list can arrive in several packets, and each one appends. Only the packet
            // whose handle code marks the end of the list pushes the finished event that lets the
            // UI show the list.
            if (handleCode == LoginErrorCode.ERR_GP_LIST_FINISH)
            {
                //显示界面
                HallEvent.HNHallRequestGameListFinishedEvent e = new HallEvent.HNHallRequestGameListFinishedEvent();
                PushEvent(e);
            }
        }

        /// <summary>
        /// 房间人数信息
        /// </summary>
        /// <param name="package"></param>
        private void RoomPopulationListen(IProtocol package)
        {
            uint handleCode = package.HandleCode;
            uint mainID = package.MainID;
            uint assID = package.AssID;
            byte[] datas = package.GetData();
            int datasize = datas.Length;
            // The ID check repeats the registration in BindListen, so this method ignores a packet
            // even if it is wired to another pair.
            if (mainID == 101 && assID == 4)
            {
                DL_GP_RoomListPeoCountStruct tempInfo = new DL_GP_RoomListPeoCountStruct();
                int size = HNNetToolKit.Instance.ObjectSize(tempInfo.GetType());
                // A payload shorter than one record is ignored. Longer payloads may carry several
                // records, one per room.
                if (datasize < size)
                {
                    return;
                }

                List<object> objects = HNNetToolKit.Instance.BytesToStructArray(datas, tempInfo.GetType());
                for (int i = 0; i < objects.Count; i++)
                {
                    object obj = objects[i];
                    if (obj is DL_GP_RoomListPeoCountStruct)
                    {
                        DL_GP_RoomListPeoCountStruct info = (DL_GP_RoomListPeoCountStruct)obj;
                        // Only rooms already in the shared module are updated. Counts that arrive
                        // before the room list, or for rooms filtered out as match rooms, are
                        // dropped without an event.
                        IRoomInfo tempRoomInfo = HNSingleton<ShareData.RoomInfoModule>.Instance.FindRoomByRoomID(info.uID);
                        if (tempRoomInfo != null)
                        {
                            tempRoomInfo.OnlineCount = info.uOnLineCount;
                            // The virtual-user count is cast to uint because the struct field has
                            // a different type. The online count is the only value passed on to
                            // subscribers.
                            tempRoomInfo.VirtualUserCount = (uint)info.uVirtualUser;
                            this.OnRoomPeopleChangeMessage(info.uID, info.uOnLineCount);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 在线人数
        /// </summary>
        private void LoginPeopleCount(IProtocol package)
        {
            int size = package.GetDataSize();
            ONLINEUSERSCOUNT msg = new ONLINEUSERSCOUNT();
            // The payload must be exactly one record. The online count is only logged and is not
            // stored or sent on as an event.
            if (HNNetToolKit.Instance.AssertSize(size, msg.GetType()))
            {
                msg = (ONLINEUSERSCOUNT)HNNetToolKit.Instance.BytesToStruct(package.GetData(), msg.GetType());
                uint onLinePeople = msg.uiLogonPeopCount;
                HNLogger.Log("onLinePeople:" + onLinePeople, "PlatFormSocket", "LoginPeopleCount");
            }

        }
        /// <summary>
        /// 游戏房间列表
        /// </summary>
        /// <param name="package"></param>
        private void GameRoomListListen(IProtocol package)
        {
            uint handleCode = package.HandleCode;
            uint mainID = package.MainID;
            uint assID = package.AssID;
            byte[] datas = package.GetData();
            int datasize = datas.Length;
            if (mainID == 101 && assID == 3)
            {
                // The reply starts with the request struct echoed back, followed by an array of
                // room records. The header size is subtracted to get the size of the room data.
                int GameRoomSize = HNNetToolKit.Instance.ObjectSize((new MSG_GP_SR_GetRoomStruct()).GetType());
                int userDataSize = datasize - GameRoomSize;
                // A reply that holds only the header (for example 8 bytes of data with an 8-byte
                // header, leaving 0) adds no rooms. If it is the last packet it still pushes the
                // finished event, so an empty room list still completes the request.
                if (userDataSize <= 0)
                {
                    string content = string.Format("userdataszie <= 0;datasize:{0},structsize:{1}", datasize, GameRoomSize);
                    Debug.Log(content);

                    if (handleCode == LoginErrorCode.ERR_GP_LIST_FINISH)
                    {
                        //显示界面
                        HallEvent.HNHallRequestRoomListFinishedEvent e = new HallEvent.HNHallRequestRoomListFinishedEvent();
                        PushEvent(e);
                    }

                    return;
                }

                byte[] userBytes = new byte[userDataSize];
                Array.Copy(datas, GameRoomSize, userBytes, 0, userDataSize);
                ComRoomInfo info = new ComRoomInfo();
                List<object> outobjects = HNNetToolKit.Instance.BytesToStructArray(userBytes, info.GetType());
                // When conversion yields null, no rooms are added and no finished event is pushed,
                // even if this was the last packet.
                if (outobjects == null)
                {
                    return;
                }
                for (int i = 0; i < outobjects.Count; i++)
                {
                    object obj = outobjects[i];
                    ComRoomInfo tmpInfo = (ComRoomInfo)obj;

                    IRoomInfo tmproomInfo = new RoomInfo(tmpInfo);
                    // Match rooms are left out of the shared module, so only rooms that are not
                    // match rooms are listed and can receive population updates.
                    if(!HNRoomRuleUtis.IsMatchRoom(tmproomInfo.RoomRule))
                    {
                        HNSingleton<ShareData.RoomInfoModule>.Instance.Add(tmproomInfo);
                    }
                }
                // As with game names, rooms can arrive over several packets. Only the final one
                // signals that the list is complete.
                if (handleCode == LoginErrorCode.ERR_GP_LIST_FINISH)
                {
                    //显示界面
                    HallEvent.HNHallRequestRoomListFinishedEvent e = new HallEvent.HNHallRequestRoomListFinishedEvent();
                    PushEvent(e);
                }
            }
        }

        /// <summary>
        /// 系统公告
        /// </summary>
        /// <param name="package"></param>
        private void SystemNoticeListen(IProtocol package)
        {
            uint handleCode = package.HandleCode;
            uint mainID = package.MainID;
            uint assID = package.AssID;
            byte[] datas = package.GetData();
            int datasize = datas.Length;

            MSG_GR_RS_NormalTalk info = new MSG_GR_RS_NormalTalk();
            int structSize = HNNetToolKit.Instance.ObjectSize(info.GetType());
            // The notice text follows a fixed MSG_GR_RS_NormalTalk header. The check is < 0 rather
            // than <= 0, so a header-only packet passes on an empty notice string.
            int userDataSize = datasize - structSize;
            if (userDataSize < 0)
            {
                string content = string.Format("userdataszie < 0;datasize:{0},structsize:{1}", datasize, structSize);
                HNLogger.Log(content, "PlatFormSocket", "SystemNoticeListen");
                return;
            }
            byte[] userBytes = new byte[userDataSize];
            Array.Copy(datas, structSize, userBytes, 0, userDataSize);
            // The text bytes are decoded with the toolkit's GB2312 encoding. Any padding bytes
            // after the text are decoded along with it.
            string notice = HNNetToolKit.Instance.Gb2312.GetString(userBytes);

            HNLogger.Log("SystemNoticeListen:" + notice);
            OnSysNoticeMessage(notice);
        }

        private void checkSignDataListener(IProtocol package)
        {
            uint mainID = package.MainID;
            uint assID = package.AssID;
            uint handleCode = package.HandleCode;

            MSG_GP_S_SIGN_CHECK_RESULT msg = new MSG_GP_S_SIGN_CHECK_RESULT();
            byte[] datas = package.GetData();
            if (!HNNetToolKit.Instance.AssertSize(datas.Length, msg.GetType()))
            {
                return;
            }
            msg = (MSG_GP_S_SIGN_CHECK_RESULT)HNNetToolKit.Instance.BytesToStruct(datas, msg.GetType());
            HallEvent.HallSignCheckResultEvent evt = new HallEvent.HallSignCheckResultEvent();
            evt.isSigned = msg.iRs == 1;
            evt.iGetMoney = msg.iGetMoney;
            evt.byCountDay = msg.byCountDay;
            evt.money = msg.money;
            PushEvent(evt);
        }
        /// <summary>
        /// 签到响应
        /// </summary>
        private void SignListen(IProtocol package)
        {
            uint mainID = package.MainID;
            uint assID = package.AssID;
            uint handleCode = package.HandleCode;

            MSG_GP_S_SIGN_DO_RESULT msg = new MSG_GP_S_SIGN_DO_RESULT();
            byte[] datas = package.GetData();
            if (!HNNetToolKit.Instance.AssertSize(datas.Length, msg.GetType()))
            {
                return;
            }
            msg = (MSG_GP_S_SIGN_DO_RESULT)HNNetToolKit.Instance.BytesToStruct(datas, msg.GetType());
            HallEvent.HNHallSignResultEvent evt = new HallEvent.HNHallSignResultEvent();
            evt.iRs = msg.iRs;
            evt.iGetMoney = msg.iGetMoney;
            PushEvent(evt);
        }

        private void OnLoginMessage(bool IsSuccess, string tip)
        {
            HallEvent.HNLoginHallNoticeEvent evet = new HallEvent.HNLoginHallNoticeEvent();
            evet.IsSuccess = IsSuccess;
            evet.CodeTip = tip;
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.TriggerEvent<HallEvent.HNLoginHallNoticeEvent>(evet);
        }

        /// <summary>
        /// 准备登录监听
        /// </summary>
        private void ReadyToLogin()
        {
        }

        private void RemoveLoginLister()
        {
        }
        /// <summary>
        /// 登录大厅
        /// </summary>
        /// <param name="name"></param>
        /// <param name="MD5psd"></param>
        public void Login(string name, string MD5psd)
        {
            // When the socket is not connected, a failed connect event is triggered directly
            // through the EventCenter and no login is sent. Instance here refers to this same
            // object once it has been created.
            if (!Instance.isConnected)
            {
                HNLogger.WarningInfo("PlatFormSocket.Instance.isConnected =false!!!!", "LoginHall", "Login");
                HallEvent.HNHallConnectEvent busEvent = new HallEvent.HNHallConnectEvent();
                busEvent.ConnectState = false;
                busEvent.Type = HNSocketType.HNPlatSocket;
                HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.TriggerEvent(busEvent);
                return;
            }
            MSG_GP_S_LogonByNameStruct msgLoginByName = new MSG_GP_S_LogonByNameStruct();
            msgLoginByName.uRoomVer = 4;
            sbyte[] tmpBytes = HNNetToolKit.Instance.StringToSbyteArray(HNSingleton<PlatFormConfig>.Instance.DigitalSignature);
            // Array.Copy copies only the encoded length into the fixed-size field. A string longer
            // than the field makes Array.Copy throw, and a shorter one leaves the rest of the
            // field as it was.
            Array.Copy(tmpBytes, msgLoginByName.TML_SN, tmpBytes.Length);


            sbyte[] nameBytes = HNNetToolKit.Instance.StringToSbyteArray(name);
            // The name and the already hashed password are copied the same way. The length rule
            // above applies to each field.
            Array.Copy(nameBytes, msgLoginByName.szName, nameBytes.Length);

            sbyte[] psdBytes = HNNetToolKit.Instance.StringToSbyteArray(MD5psd);
            Array.Copy(psdBytes, msgLoginByName.szMD5Pass, psdBytes.Length);
            msgLoginByName.gsqPs =5471;

            //机器码
            string machineID = "000266-703028-103FA5-C05024-006BBE-007F50";

            sbyte[] machineBytes = HNNetToolKit.Instance.StringToSbyteArray(machineID);
            Array.Copy(machineBytes, msgLoginByName.szMathineCode, machineBytes.Length);

            //CPUID
            string cpuID = "612826255";
            sbyte[] cpuBytes = HNNetToolKit.Instance.StringToSbyteArray(cpuID);
            Array.Copy(cpuBytes, msgLoginByName.szCPUID, cpuBytes.Length);

            //IDcardNo
            string idNo = SystemInfo.deviceUniqueIdentifier;
            Debug.Log("hardid:"+idNo);
            sbyte[] idBytes = HNNetToolKit.Instance.StringToSbyteArray(idNo);
            Array.Copy(idBytes, msgLoginByName.szIDcardNo, idBytes.Length);

            msgLoginByName.iUserID=-1;

            string tmmpd = "*";
            sbyte[] szBytes = Tools.HNNetToolKit.Instance.StringToSbyteArray(tmmpd);
            Array.Copy(szBytes, msgLoginByName.szMobileVCode, szBytes.Length);

            int structBytesLen = HNNetToolKit.Instance.ObjectSize(msgLoginByName.GetType());
            string content = string.Format("name:{0},structSzie:{1}", name, structBytesLen);
            HNLogger.Log(content, "LoginHall", "loginPlatform");
            // ConnectState is checked separately from isConnected. If it is false, only a warning
            // is logged and the request is not sent.
            if (Instance.ConnectState)
            {
                Instance.SendData(150, 1, msgLoginByName);
            }
            else
            {
                HNLogger.WarningInfo(" PlatFormSocket.ConnectState=false");
            }
        }
        /// <summary>
        /// 登录响应
        /// </summary>
        private void LoginMessageListen(IProtocol package)
        {
            uint MainID = package.MainID;
            uint AssID = package.AssID;
            uint handleCode = package.HandleCode;
            if (handleCode == HallCode.REV_ASS_LOGIN_SUCCESS_1)
            {
                ShareData.MSG_GP_R_LogonResult info = new ShareData.MSG_GP_R_LogonResult();
                if (!HNNetToolKit.Instance.AssertSize(package.GetData().Length, info.GetType()))
                {
                    return;
                }
                info = (ShareData.MSG_GP_R_LogonResult)HNNetToolKit.Instance.BytesToStruct(package.GetData(), info.GetType());
            }

            HNLogger.Log("handlecode:" + handleCode, "LoginHallLogic", "LoginMessageListen");

            string code = ParseErrorCode(handleCode);
            string tip = string.Format("code:{0},text:{1}", handleCode.ToString(), code);
            Debug.Log(tip);
            OnLoginMessage(handleCode == HallCode.REV_ASS_LOGIN_SUCCESS_1, code);
        }

        /// <summary>
        /// 重复登录
        /// </summary>
        /// <param name="package"></param>
        private void LoginOffsiteMessageListen(IProtocol package)
        {
            uint MainID = package.MainID;
            uint AssID = package.AssID;
            uint handleCode = package.HandleCode;
            if (handleCode == HallCode.REV_ASS_LOGIN_SUCCESS_50)
            {

                HallEvent.OffsetLoginEvent messageEvent = new HallEvent.OffsetLoginEvent();
                HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.TriggerEvent<HallEvent.OffsetLoginEvent>(messageEvent);
            }
        }

        private void AccountLockListen(IProtocol package)
        {
            string info = "您好，本帐号已经在其他机器上锁机！请使用正确的机器来登录。";
            OnLoginMessage(false, info);
        }
        private string ParseErrorCode(uint errorcode)
        {
            string error = "未知错误";
            switch (errorcode)
            {
                case LoginErrorCode.ERR_GP_ERROR_UNKNOW:
                    error = "未知错误";
                    break;
                case HallCode.REV_ASS_LOGIN_SUCCESS_1:
                    error = "登录成功";
                    break;
                case HallCode.LOGIN_ERROE_ASS_NOTEXIST_USER_6:
                    error = "很抱歉，这个用户名已经有人注册了！";
                    break;
                case HallCode.LOGIN_ERROE_ASS_IP_FORBID_5:
                    error = "您所在的 IP 地址被禁止登陆！";
                    break;
                case HallCode.LOGIN_ERROE_ASS_NO_USER_2:
                    error = "登录名字错误";
                    break;
                case HallCode.LOGIN_ERROE_ASS_LOGIN_ERROR_3:
                    error = "用户不存在或者密码错误，请查证后再次登录";
                    break;
                case HallCode.LOGIN_ERROE_NO_ALLOW_4:
                    error = "此帐号已被禁止登录";
                    break;
                case HallCode.LOGIN_ERROE_ASS_INVALID_USER_7:
                    error = "输入的密码错误！";
                    break;
                case HallCode.LOGIN_ERROE_ASS_IP_FORBID_8:
                    error = "您需要在指定的 IP 地址的系统登陆";
                    break;
                case HallCode.LOGIN_ERROE_ASS_HAS_LOGON_11:
                    error = "此帐号已经登录！";
                    break;
                case HallCode.LOGIN_ERROE_ASS_EXIST_NIKE_12:
                    error = "此昵称已经存在！";
                    break;
                case HallCode.LOGIN_ERROE_ASS_ERROR_CHARACTER_13:
                    error = "内含有非法字符！";
                    break;
                case HallCode.LOGIN_ERROE_REGISTER_IPLIMIT_14:
                    error = "同一IP每天只能注册20个帐号！";
                    break;
                case HallCode.REV_ASS_LOGIN_FAIL_20:
                    error = "您好，本帐号已经在其他机器上锁机！@请使用正确的机器来登录。";
                    break;
                case HallCode.REV_ASS_LOGIN_FAIL_21:
                    error = "您的电脑已经被禁止游戏,请您联系管理员！";
                    break;
                case HallCode.LOGIN_ERROE_NO_USER_30:
                    error = "用户不存在";
                    break;
                case HallCode.LOGIN_ERROE_USER_INVALID_31:
                    error = "用户已过期";
                    break;
                case HallCode.LOGIN_ERROE_SQL_32:
                    error = "数据库操作失败";
                    break;
                case HallCode.LOGIN_ERROE_SQL_RETRUN_33:
                    error = "数据库返回执行错误结果";
                    break;
                default:
                    error = string.Format("系统登录出现错误，错误码:{0}！请与管理员联系！", errorcode);
                    break;
            }
            return error;
        }

        #region 注册

        /// <summary>
        /// 准备注册监听
        /// </summary>
        private void ReadyToRegister()
        {
            this.AddProcess(138, 1, this.AgencyRightfulListen);
        }

        private void RemoveRegisterLister()
        {
            this.RemoveProcess(138, 1);
        }

        /// <summary>
        /// 账号注册
        /// </summary>
        /// <param name="name">注册时候的8位字符+后面3位数自增长</param>
        /// <param name="md5psd">md5密码</param>
        /// <param name="registerType"></param>
        /// <param name="szWeiXinName">微信名字符</param>
        /// <param name="sex">性别0女1男</param>
        /// <param name="szHeadUrl">用户头像URL地址字符</param>
        /// <param name="szUionID">唯一标示</param>
        /// <param name="verifyCode"></param>
        public void AccountRegister(string name, string md5psd, byte registerType,
            string szWeiXinName, byte sex, string szHeadUrl, string szUionID, string verifyCode)
        {
        }
        /// <summary>
        /// 检测账号是否有互联网账号关联
        /// </summary>
        /// <param name="account">手机号码</param>
        /// <param name="code">验证码</param>
        public void CheckLogin(string account, string code)
        {
            // Fills the phone number, verification code and device identifier, each copied at its
            // encoded length, which must fit its field. The request is sent on (150, 3) without a
            // callback and without the connection check that Login performs.
            MSG_GP_S_Phone_Login phoneLogin = new MSG_GP_S_Phone_Login();
            sbyte[] accountBytes = HNNetToolKit.Instance.StringToSbyteArray(account);
            Array.Copy(accountBytes, phoneLogin.szPhone, accountBytes.Length);
            sbyte[] codeBytes = HNNetToolKit.Instance.StringToSbyteArray(code);
            Array.Copy(codeBytes, phoneLogin.szCode, codeBytes.Length);
            string machineID = SystemInfo.deviceUniqueIdentifier;
            sbyte[] machineBytes = HNNetToolKit.Instance.StringToSbyteArray(machineID);
            Array.Copy(machineBytes, phoneLogin.szHardID, machineBytes.Length);
            phoneLogin.gsqPs = 5471;
            Instance.SendData(150, 3, phoneLogin);

        }

        /// <summary>
        /// 注册账号响应
        /// </summary>
        private void RegisterListen(IProtocol package)
        {
        }

        private void OnRegisterMessage(bool isSuccess, string username, string psd, string tip)
        {
            HallEvent.HNRegisterHallNoticeEvent evet = new HallEvent.HNRegisterHallNoticeEvent();
            evet.IsSuccess = isSuccess;
            evet.UserName = username;
            evet.PassWord = psd;
            evet.tip = tip;
            Debug.Log(tip);
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.TriggerEvent(evet);
        }

        /// <summary>
        /// 请求代理商验证
        /// </summary>
        /// <param name="agency"></param>
        public void RequestMakeSureAgency(string agency)
        {
            HNLogger.Log("查询代理商是否合法:" + agency, "RegisterLogic", "RequestMakeSureAgency");
            // The struct is initialised before any field is copied into, and iOperaType selects
            // the verify operation (1). RequestBindAgency uses 2 on the same ID pair.
            MSG_GP_SC_Agent msg = new MSG_GP_SC_Agent();
            msg.init();
            msg.iOperaType = 1;

            sbyte[] agencyBytes = HNNetToolKit.Instance.StringToSbyteArray(agency);
            Array.Copy(agencyBytes, msg.szAgentName, agencyBytes.Length);

            Instance.SendData(138, 1, msg);
        }
        /// <summary>
        /// 绑定代理商
        /// </summary>
        /// <param name="UserName"></param>
        /// <param name="agency"></param>
        public void RequestBindAgency(string UserName, string agency)
        {
            string content = string.Format("请求绑定代理商,UserName:{0},agency:{1}", UserName, agency);
            HNLogger.Log(content, "RegisterLogic", "RequestBindAgency");
            MSG_GP_SC_Agent msg = new MSG_GP_SC_Agent();
            msg.init();
            msg.iOperaType = 2;

            sbyte[] userNameBytes = HNNetToolKit.Instance.StringToSbyteArray(UserName);
            // Both the user name and the agency name are written into the same struct. Only the
            // operation type tells the server to bind rather than verify.
            Array.Copy(userNameBytes, msg.UserName, userNameBytes.Length);

            sbyte[] agencyBytes = HNNetToolKit.Instance.StringToSbyteArray(agency);
            Array.Copy(agencyBytes, msg.szAgentName, agencyBytes.Length);

            Instance.SendData(138, 1, msg);
        }

        /// <summary>
        /// 代理商验证响应
        /// </summary>
        /// <param name="package"></param>
        private void AgencyRightfulListen(IProtocol package)
        {
            HallEvent.HNAgencyRightfulEvent e = new HallEvent.HNAgencyRightfulEvent();
            // Known handle codes set Result and Tip. Any other code leaves both as the event's
            // constructor left them, and the event is still triggered, so listeners must handle an
            // unset Tip.
            switch (package.HandleCode)
            {
                case HallCode.REV_ASS_AGENCYRIGHTFUL_SUCCESS_0:
                    e.Result = true;
                    e.Tip = "成功";
                    break;
                case HallCode.REV_ASS_AGENCYRIGHTFUL_ERROE_NO_EXIST_AGENT_1:
                    e.Result = false;
                    e.Tip = "代理商不存在";
                    break;
                case HallCode.REV_ASS_AGENCYRIGHTFUL_ERROE_NO_USER_2:
                    e.Result = false;
                    e.Tip = "用户不存在";
                    break;
                case HallCode.REV_ASS_AGENCYRIGHTFUL_ERROE_OPERATIONTYPE_3:
                    e.Result = false;
                    e.Tip = "操作类型错误";
                    break;
            }
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.TriggerEvent(e);
        }
        #region  比赛场

        /// <summary>
        /// 请求定时赛的开赛时间
        /// </summary>
        /// <param name="roomInfo"></param>
        public void RequestTimingMatchBeginTime(ShareData.IRoomInfo roomInfo)
        {
            // Whether a room is a timed contest is decided from the room ID, while
            // RequestMatchInit decides from the room rule.
            if (HNRoomRuleUtis.IsTimingContest(roomInfo.RoomID))
            {
                MSG_GP_GetContestRoomID msg = new MSG_GP_GetContestRoomID();
                msg.iGameID = roomInfo.NameID;
                msg.iUserID = GameController.Instance.UserContent.Detail.UserID;
                msg.iContestID = roomInfo.MatchId;
                msg.iUpPeople = roomInfo.MatchBeginPeopleCount;
                // The contest ID, game ID, user ID and start-player count are sent, and the reply
                // handler is passed along with this request.
                this.SendData(52, 1, msg, TimingMatchBeginTimeListen);
            }
            else
            {
                HNLogger.Log("该房间不是定时赛场", "PlatFormSocket", "RequestTimingMatchBeginTime");
            }
        }
        /// <summary>
        /// 请去比赛的初始化数据
        /// </summary>
        /// <param name="roomInfo"></param>
        public void RequestMatchInit(ShareData.IRoomInfo roomInfo)
        {
            if (HNRoomRuleUtis.IsMatchRoom(roomInfo.RoomRule))
            {
                MSG_GP_GetContestRoomID msg = new MSG_GP_GetContestRoomID();
                msg.iGameID = roomInfo.NameID;
                msg.iUserID = GameController.Instance.UserContent.Detail.UserID;
                msg.iContestID = roomInfo.MatchId;
                msg.iUpPeople = roomInfo.MatchBeginPeopleCount;
                // Uses ID pair (51, 0) and its own reply handler. Rooms that are not match rooms
                // are only logged and nothing is sent.
                this.SendData(51, 0, msg, MatchInitListen);
            }
            else
            {
                HNLogger.Log("该房间不是比赛场", "PlatFormSocket", "RequestMatchInit");
            }
        }

        /// <summary>
        /// 获得定时赛开赛时间
        /// </summary>
        /// <param name="package"></param>
        private void TimingMatchBeginTimeListen(IProtocol package)
        {
            MSG_GP_GETMatchBeginTime info = new MSG_GP_GETMatchBeginTime();
            // A reply whose size does not match the struct is dropped without an event, so a
            // requester waiting for the begin time gets no answer.
            if (!HNNetToolKit.Instance.AssertSize(package.GetDataSize(), info.GetType()))
            {
                return;
            }

            info = (MSG_GP_GETMatchBeginTime)HNNetToolKit.Instance.BytesToStruct(package.GetData(), info.GetType());

            long msgTime = info.I64BeginTime;

            // The value is read as a Windows file time in 100-nanosecond ticks. For example,
            // 36,000,000,000 ticks is one hour past the file-time epoch. Adding 8 hours gives a
            // wall-clock time in UTC+8, but the DateTime's Kind stays Utc.
            System.DateTime beginTime = System.DateTime.FromFileTimeUtc(msgTime);
            beginTime = beginTime.AddHours(8);
            //开赛时间
            HallEvent.HNRoomTimingMatchBeginTimeResEvent evet = new HallEvent.HNRoomTimingMatchBeginTimeResEvent();
            evet.GameId = info.iGameID;
            evet.MatchId = info.iContestID;
            evet.BeginTime = beginTime;
            this.PushEvent(evet);
        }

        private void MatchInitListen(IProtocol package)
        {
            DL_GetContestRoomID info = new DL_GetContestRoomID();
            // As with the begin-time reply, a size mismatch drops the reply without an event.
            if (!HNNetToolKit.Instance.AssertSize(package.GetDataSize(), info.GetType()))
            {
                return;
            }
            info = (DL_GetContestRoomID)HNNetToolKit.Instance.BytesToStruct(package.GetData(), info.GetType());

          
            HallEvent.HNRoomMatchInitEvent evet = new HallEvent.HNRoomMatchInitEvent();
            evet.iGameID = info.iGameID;
            evet.iRoomID = info.iRoomID;
            evet.iContestID = info.iContestID;
            evet.iChampionCount = info.iChampionCount;
            evet.iBestRank = info.iBestRank;
            evet.iJoinCount = info.iJoinCount;
            evet.iEntryFee = info.iEntryFee;

            // The rank-award and award-type arrays are copied element by element into the event's
            // own arrays instead of sharing the struct's arrays.
            HNNetToolKit.Instance.memcpy<int>(evet.iRankAward, info.iRankAward);
            HNNetToolKit.Instance.memcpy<int>(evet.iAwardType, info.iAwardType);
            this.PushEvent(evet);
        }
        #endregion

        #region 房间相关


        /// <summary>
        /// 请求检测房间密码
        /// </summary>
        /// <param name="psd"></param>
        /// <param name="RoomId"></param>
        public void RequestCheckRoomPsd(string psd,uint RoomId)
        {
            MSG_GP_CheckRoomPasswd msg = new MSG_GP_CheckRoomPasswd();
            msg.Init();
            msg.uRoomID = RoomId;
            
            // The password is hashed here, so callers must pass the plain text. Passing an already
            // hashed value would hash it a second time.
            string md5Psd = HNEnctryptTools.MD5Encrypt(psd);
            sbyte[] temPath = HNNetToolKit.Instance.StringToSbyteArray(md5Psd);
            // The hash string is copied into the fixed password field with the toolkit's memcpy,
            // after Init has prepared the struct.
            HNNetToolKit.Instance.memcpy<sbyte>(msg.szMD5PassWord, temPath);
            this.SendData(101, 6, msg, CheckRoomPsdListen);
        }
        private void CheckRoomPsdListen(IProtocol package)
        {
            DL_CheckRoomPasswd msg = new DL_CheckRoomPasswd();
            if (!HNNetToolKit.Instance.AssertSize(package.GetDataSize(), msg.GetType()))
            {
                return;
            }
            msg = (DL_CheckRoomPasswd)HNNetToolKit.Instance.BytesToStruct(package.GetData(), msg.GetType());

            HallEvent.HNRoomPsdResEvent evet = new HallEvent.HNRoomPsdResEvent();
            evet.RoomId = msg.uRoomID;
            // Only a return value of exactly 1 counts as a correct password. Every other value
            // reports failure.
            evet.Result = msg.bRet == 1;
            this.PushEvent(evet);
        }
        #endregion
        /// <summary>
        /// Both delegate lists are emptied before the base teardown, so subscribers are released
        /// along with the socket.
        /// </summary>
        public override void DestroySelf()
        {
            ClearRoomPeopleChangeEvent();
            ClearSysNoticeEvent();
            base.DestroySelf();
        }

        /// <summary>
        /// Calling Free again does nothing. After Free, the next Instance read creates a fresh
        /// socket, with handlers re-registered, unless the game is quitting.
        /// </summary>
        public static void Free()
        {
            if (instance != null)
            {
                HNLogger.Log("清理大厅连接", "PlatFormSocket", "Free");
                instance.DestroySelf();
                instance = null;
            }
        }

        #endregion

        /// <summary>
        /// Signature for population subscribers: the room ID and its updated online count.
        /// </summary>
        public delegate void RoomPeopleChange(uint roomID, uint OnlineCount);

        /// <summary>
        /// Signature for notice subscribers: the decoded notice text, which may be empty.
        /// </summary>
        public delegate void SysNotice(string notice);

    }
}
