/*
 * Connects room socket callbacks to per-desk game state for a card or board game client. The
 * constructor takes the signed-in user's info and the room player module, sizes the per-seat
 * arrays to maxPlayers, loads the players already at the desk and binds to the room socket;
 * SendGameInfo must then run to register this object as the socket's consumer and request the game
 * state. Each On*Message callback drops messages for other desks, updates the seat arrays indexed
 * by logic seat and then calls a protected virtual deal* hook for subclasses, some of which push
 * events onto the main thread. UserDataTable mirrors one desk's players, kept current by observer
 * callbacks from the player module and by explicit Update(deskNo) reloads. View seats rotate logic
 * seats by SeatOffset so that the local player's seat is always view seat 0.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Common;
using UserInterface;
using RoomInterface;
using Tools;
using EventHandleModel;
using ClientPlat;

namespace GameAdapter
{
    public class GameLogicBase : IDestroy, ISocetConsumercs
    {

        #region 成员变量定义
        /// <summary>
        /// Every Send* method and the IsQueueGame/IsNoCheat properties go through this; the
        /// constructor sets it to RoomSocket.Instance, SendGameInfo replaces it and DestroySelf
        /// sets it to null, so DestroySelf must be the last call on this object.
        /// </summary>
        private ISocketSevice socketService;

        /// <summary>
        /// Players at the current desk; built in InitParams and reloaded whenever the desk or own
        /// seat changes.
        /// </summary>
        protected UserDataTable deskUserList;

        protected int MyLogicSeat;
        protected UserInfo _MyUserInfo;

        protected byte wathchOther;
        public byte GameStatus;
        /// <summary>
        /// Added to a logic seat to get its view seat, set to minus the local player's logic seat.
        /// With maxPlayers 4 and own seat 2 the offset is -2, so logic 2 maps to view 0 and logic 3
        /// to view (3 - 2 + 4) % 4 = 1.
        /// </summary>
        protected int SeatOffset;
        protected byte waitTime;
        protected int maxPlayers;
        private bool isConversion;
        /// <summary>
        /// Set by SendResetGame; while true, the local player's own stand-up message in
        /// OnUserUpMessage triggers an automatic quick or queue sit.
        /// </summary>
        private bool _bReset;
        private bool autoCreate;

        /// <summary>
        /// All five per-seat arrays are indexed by logic seat and have length maxPlayers, so any
        /// seat outside 0..maxPlayers-1 throws IndexOutOfRangeException. existPlayer marks seats
        /// with a player; playing marks seats that agreed or are in a game.
        /// </summary>
        protected bool[] existPlayer;
        protected bool[] playing;
        protected string[] userNickName;
        protected int[] UserIds;
        protected bool[] isBoy;

        /// <summary>
        /// Cache for the myInfo property, refreshed there when the user id changes.
        /// </summary>
        private RoomPlayer _MyRoomPlayinfo;
        private RoomPlayerModule _PlayerModule;
        #endregion

        #region 构造函数
        /// <summary>
        /// The order matters: _PlayerModule must be set before InitParams so the new table can
        /// subscribe to it, and maxPlayers before InitParams because it sizes the arrays that
        /// UpdateDeskSeat then fills.
        /// </summary>
        public GameLogicBase(byte deskNo, int maxPlayers)
        {
            if (GameConfig.DebugModule)
            {
                var debugMessage = string.Format("GameLogicBase init:>deskNo:{0},maxPlayers:{1},autoCreate:{2}", deskNo, maxPlayers, autoCreate);
                HNLogger.Log(debugMessage);
            }
            _MyUserInfo = GameController.Instance.UserContent.Detail;
            _PlayerModule = GameController.Instance.RoomContent.PlayerModule;
            this.maxPlayers = maxPlayers;
            _bReset = false;
            // InitParams is virtual and called from the constructor, so a subclass override runs
            // before the subclass's own constructor body and sees its fields still unassigned.
            InitParams();
            //添加自己
            UpdateDeskSeat();
            //初始socket_service
            SetSocketService(RoomSocket.Instance);
        }
        #endregion

        #region 状态变化

        protected virtual void OnSysMessage(string message)
        {
            if (GameConfig.DebugModule)
            {
                HNLogger.Log("GameLogicBase->OnSysMessage:" + message);
            }
        }
        /// <summary>
        /// 处理连接状态回调
        /// </summary>
        /// <param name="connected"> true当前已经连接</param>
        protected virtual void DealConnectMessage(bool connected)
        {
            return;
        }

        protected virtual void DealDisConnect()
        {
        }

        /// <summary>
        /// Returns silently when no EventCenter exists; otherwise it queues TriggerEvent onto
        /// Unity's main thread through Loom, so hooks may call it from socket callbacks.
        /// </summary>
        public void PushEvent(IEvent evt)
        {
            if (HNBehaviourSingleton<EventCenter>.Instance == null)
            {
                return;
            }
            Loom.DispatchToMainThread(new CallBack(
                delegate()
                {
                    HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(evt);

                }
          ), false, true);
        }


        #region
        /// <summary>
        /// Called by OnUserAgreeMessage after the playing flag for the seat has been updated; the
        /// default logs and publishes an agree event.
        /// </summary>
        protected virtual void dealUserAgreeResp(int DeskNo, int LogicSeat, bool IsAgree)
        {
            if (GameConfig.DebugModule)
            {
                var debugMessage = string.Format("user agree event=>desk no:{0},logic seat:{1},is agreed:{2} ", DeskNo, LogicSeat, IsAgree);
                HNLogger.Log(debugMessage, "GameLogicBase", "dealUserAgreeResp");
            }
            HallEvent.HNRoomUserAgreeEvent eventData = new HallEvent.HNRoomUserAgreeEvent(DeskNo, LogicSeat, IsAgree);
            PushEvent(eventData);
        }

        protected virtual void dealGameStartResp(byte bDeskNO)
        {
            // Promotes every agreeing user to the playing state; OnGameStartMessage calls
            // LoadDeskUsers right after, which then marks those seats as playing.
            deskUserList.Foreach((RoomPlayer user) =>
            {
                if (user.UserState == UserState.USER_ARGEE)
                {
                    user.UserState = UserState.USER_PLAY_GAME;
                }
                return;
            });
            return;
        }

        protected virtual void dealGameInfoResp(byte bGameStation, byte bWaitTime,
            byte bWatchOther, string noticeMessage)
        {

            OnSysMessage(noticeMessage);
            return;
        }

        protected virtual void dealGameStationResp(byte[] data)
        {
            return;
        }

        protected virtual void dealGameMessage(IProtocol package)
        {
            return;
        }

        protected virtual void dealGamePointResp(byte[] data)
        {
            return;
        }

        /// <summary>
        /// Runs after OnGameEndMessage has cleared existPlayer and reloaded the table, and marks
        /// each seat still held by a table entry as occupied again.
        /// </summary>
        protected virtual void dealGameEndResp(byte bDeskNO)
        {

            if (deskUserList != null)
            {
                deskUserList.Foreach((RoomPlayer user) =>
                {
                    var state = user.UserState;
                    var uId = user.UserID;
                    var deskStation = user.LogicSeat;
                    existPlayer[deskStation] = true;
                    if (GameConfig.DebugModule)
                    {
                        var debugMessage = string.Format("uid:{0},userState:{1},DeskStation:{2}", uId, state, deskStation);
                        HNLogger.Log(debugMessage, "GameLogicBase", "OnGameEndMessage");
                    }

                });
            }

            return;
        }
        protected virtual void dealGameBankResp(IProtocol package)
        {
            return;
        }
        protected virtual void dealGameChatResp(IProtocol package)
        {
            return;
        }

        protected virtual void dealGameBegin()
        {
            return;
        }

        /// <summary>
        /// Not virtual: every game publishes the same quit event when the server forces a quit.
        /// </summary>
        protected void dealGameQuit()
        {
            HallEvent.HNHallQuitGameEvent eventData = new HallEvent.HNHallQuitGameEvent();
            PushEvent(eventData);
            return;
        }

        protected virtual void dealUserSitResp(int UserID, int DeskNo, int LogicSeat, int UserState)
        {
            if (GameConfig.DebugModule)
            {
                var debugMessage = string.Format("user sit => uid:{0},desk no:{1},logic seat:{2},user state:{3}", UserID, DeskNo, LogicSeat, UserState);
                HNLogger.Log(debugMessage);
            }
            return;
        }

        protected virtual void dealUserUpResp(int UserID, int DeskNo, int LogicSeat, int UserState)
        {
            if (GameConfig.DebugModule)
            {
                var debugMessage = string.Format("user up => uid:{0},desk no:{1},logic seat:{2},user state:{3}", UserID, DeskNo, LogicSeat, UserState);
                HNLogger.Log(debugMessage);
            }
            return;
        }

        /// <summary>
        /// Looks the seat up in UserIds, not in the table; returns without an event when the user
        /// has no seat (-1) or seat 255.
        /// </summary>
        protected virtual void dealUserCutMessageResp(int userId)
        {
            var seatNo = GetLogicSeatByUserID(userId);
            if (seatNo == 255 || seatNo < 0)
                return;
            HallEvent.HNRoomUserCutEvent eventData = new HallEvent.HNRoomUserCutEvent(userId, deskNo, seatNo);
            PushEvent(eventData);

        }

        protected virtual void dealGameInLine(bool isInLine)
        {
            HNLogger.Log("排队状态：" + isInLine);
        }


        protected virtual void dealUserChatMessage(int sendID, int targetID, string message)
        {
            return;
        }
        protected virtual void dealPlayerDataSelf(RoomPlayer user)
        {
            if (GameConfig.DebugModule)
            {
                HNLogger.Log(" revieve myself data !!!", "GameLogicBase", "dealPlayerDataSelf");
            }
        }
        #endregion

        public virtual void CleanGameData() { }
        protected virtual void ClearDesk() { }

        #endregion

        #region 属性区域设置
        /// <summary>
        /// Reads the current desk from the local user's info on each call, so it changes as soon as
        /// OnUserSitMessage or OnUserUpMessage writes new values; 0 when there is no user info.
        /// </summary>
        public int deskNo
        {
            get
            {
                if (_MyUserInfo == null)
                {
                    return 0;
                }
                return _MyUserInfo.DeskNo;
            }
        }

        /// <summary>
        /// 255 when there is no user info; 255 is also the seat that OnGameEndMessage gives to
        /// detached players.
        /// </summary>
        public int MySeatNo
        {
            get
            {
                if (_MyUserInfo == null)
                {
                    return 255;
                }
                return _MyUserInfo.LogicSeat;
            }
        }

        public UserInfo Self
        {
            get { return _MyUserInfo; }
        }

        /// <summary>
        /// Looked up lazily by own logic seat and looked up again when the cached player's id no
        /// longer matches the local user. Can return null when no table entry holds that seat even
        /// after the reload done by GetUserByDeskStation.
        /// </summary>
        public RoomPlayer myInfo
        {
            get
            {
                if (_MyRoomPlayinfo == null)
                {
                    if (_MyUserInfo != null)
                    {
                        _MyRoomPlayinfo = GetUserByDeskStation(_MyUserInfo.LogicSeat);
                    }
                }
                else
                {
                    if (_MyUserInfo != null)
                    {
                        if (_MyUserInfo.UserID != _MyRoomPlayinfo.UserID)
                        {
                            _MyRoomPlayinfo = GetUserByDeskStation(_MyUserInfo.LogicSeat);
                        }
                    }
                }
                return _MyRoomPlayinfo;
            }
        }

        public RoomInterface.RoomPlayerModule PlayerModule
        {
            get { return _PlayerModule; }
            set { _PlayerModule = value; }
        }
        /// <summary>
        /// Read live from the socket; RequestNextGame and OnUserUpMessage combine it with IsNoCheat
        /// to choose how the player re-enters a game.
        /// </summary>
        public bool IsQueueGame
        {
            get { return socketService.IsQueueGame; }
        }

        public bool IsNoCheat
        {
            get { return socketService.IsNoCheat; }
        }
        #endregion

        #region 外部数据操作

        public void SetSocketService(ISocketSevice socket)
        {
            socketService = socket;
        }

        public void CloseRoom()
        {
            socketService.CloseRoom();
        }
        #endregion

        #region 座椅
        /// <summary>
        /// Recomputes SeatOffset from the local user's current seat, marks that seat occupied,
        /// reloads the table for the current desk and refills the seat arrays from it.
        /// </summary>
        public void UpdateDeskSeat(int deskNo, int logicSeat)
        {
            SeatOffset = -MySeatNo;
            existPlayer[MySeatNo] = true;
            deskUserList.Update(this.deskNo);
            LoadDeskUsers();
        }

        /// <summary>
        /// Only refreshes when the table, after an on-demand reload, holds a player at the local
        /// user's seat; otherwise nothing changes.
        /// </summary>
        public void UpdateDeskSeat()
        {
            HNLogger.Log("更新桌子用户信息", "GameLogicBase", "UpdateDeskSeat");
            var userInfo = GetMySelfRoomPlayerInfo();
            if (userInfo != null)
            {
                //原座椅
                var seatNo = userInfo.LogicSeat;
                var deskNo = userInfo.DeskNo;
                UpdateDeskSeat(deskNo, seatNo);
            }
        }

        /// <summary>
        /// Resets status and seat offset, builds a fresh table bound to the player module and
        /// allocates every per-seat array with maxPlayers entries, all flags false.
        /// </summary>
        protected virtual void InitParams()
        {
            GameStatus = 0;
            waitTime = 0;
            SeatOffset = 0;
            deskUserList = new UserDataTable();
            deskUserList.PlayerModule = PlayerModule;
            playing = new bool[maxPlayers];
            existPlayer = new bool[maxPlayers];
            userNickName = new string[maxPlayers];
            UserIds = new int[maxPlayers];
            isBoy = new bool[maxPlayers];
            ClearExistReady();
        }
        // 清除玩家坐下.准备标志.
        private void ClearExistReady()
        {
            // Loops over the arrays' own lengths, which InitParams sets to maxPlayers, so the
            // result matches ClearReady's maxPlayers loop.
            for (int i = 0; i < playing.Length; i++)
            {
                playing[i] = false;
            }
            for (int j = 0; j < existPlayer.Length; j++)
            {
                existPlayer[j] = false;
            }
        }

        //public interface
        public void ClearReady()
        {
            for (int i = 0; i < maxPlayers; i++)
            {
                playing[i] = false;
            }
        }

        /// <summary>
        /// Fills the seat arrays from the table for each seat that has a player; seats with no
        /// player keep their earlier values, so callers clear the flags first when they need a
        /// clean state.
        /// </summary>
        protected virtual void LoadDeskUsers()
        {
            for (int i = 0; i < maxPlayers; i++)
            {
                RoomPlayer user = deskUserList.GetUserByDeskStation((byte)i);
                if (user != null)
                {
                    // Seeing the local user's entry recomputes the offset so view seat 0 stays on
                    // the local player.
                    if (user.UserID == _MyUserInfo.UserID)
                    {
                        SeatOffset = -MySeatNo;
                    }
                    var debugMessage = string.Format("加载现有游戏玩家:LogicSeat:{0}", user.LogicSeat);
                    HNLogger.Log(debugMessage, "GameLogicBase", "LoadDeskUsers");
                    existPlayer[i] = true;
                    // Both agreeing and playing users count as playing, so GetNextUserSeatNo also
                    // stops at players who have agreed but not started.
                    if (user.UserState == UserState.USER_ARGEE
                        || user.UserState == UserState.USER_PLAY_GAME)
                    {
                        playing[i] = true;
                    }
                    userNickName[i] = user.NickName;
                    UserIds[i] = (int)user.UserID;
                    isBoy[i] = user.IsBoy;
                }
            }
            return;
        }

        /// <summary>
        /// Returns a copy with maxPlayers entries; seats that were never filled hold null.
        /// </summary>
        public List<string> GetAllUserNick()
        {
            List<string> nickList = new List<string>();
            nickList.AddRange(userNickName);
            return nickList;
        }
        #endregion

        #region 网络
        public void SendData(uint MainID, uint AssistantID, object structobject)
        {
            if (socketService == null)
            {
                HNLogger.ErrorInfo("not set socket service !!!");
            }
            socketService.SendGameData(MainID, AssistantID, structobject);
        }

        public void SendData(uint AssistantID, object structobject)
        {
            if (socketService == null)
            {
                HNLogger.ErrorInfo("not set socket service !!!");
            }
            socketService.SendGameData(AssistantID, structobject);
        }

        public void SendData(uint AssistantID)
        {
            if (socketService == null)
            {
                HNLogger.ErrorInfo("not set socket service !!!");
            }
            socketService.SendGameData(AssistantID);
        }
        /// <summary>
        /// With true, clears local status, seat flags and the table, then stands up; the flag stays
        /// set so the server's stand-up reply for the local user makes OnUserUpMessage sit down
        /// again. With false it only stores the flag.
        /// </summary>
        public virtual void SendResetGame(bool bReset)
        {
            _bReset = bReset;
            if (_bReset)
            {
                GameStatus = 0;
                waitTime = 0;
                SeatOffset = 0;

                ClearExistReady();
                ClearReady();
                deskUserList.Clear();

                SendUp();
                HNLogger.Log("重置游戏，起立!");

            }
        }

        /// <summary>
        /// The order matters: this object becomes the socket's consumer so callbacks reach it, the
        /// socket replaces the current one, seats are refreshed and only then is game info
        /// requested; the reply arrives in OnGameInfoMessage. Without a socket it logs an error and
        /// does nothing.
        /// </summary>
        public virtual void SendGameInfo()
        {
            ISocketSevice socket = HNSingleton<GameListAdapter>.Instance.GetSocketSevice();
            if (socket == null)
            {
                Debug.LogError("ISocketSevice==null");
                return;
            }
            socket.SetConsumercs(this);
            SetSocketService(socket);
            UpdateDeskSeat();
            HNLogger.Log("进入游戏，发送gameInfo", "GameLogicBase", "SendGameInfo");
            socketService.SendGameInfo();
        }
        public virtual void SendUp()
        {
            socketService.SendUp();
        }
        public virtual void SendForceQuit()
        {
            socketService.SendForceQuit();
        }
        public virtual void SendAgreeGame()
        {
            socketService.SendUserAgree(deskNo, MySeatNo, true);
        }

        /// <summary>
        /// No-cheat and queue rooms take the reset path (stand up, then automatic re-sit in
        /// OnUserUpMessage); other rooms just send agree for the current desk and seat.
        /// </summary>
        public virtual void RequestNextGame()
        {
            if (IsNoCheat || IsQueueGame)
            {
                SendResetGame(true);
            }
            else
            {
                SendAgreeGame();
            }
        }

        /// <summary>
        /// The target id is passed before the default index in the socket call, the reverse of this
        /// method's parameter order.
        /// </summary>
        public void SendChatMessage(string msg, int defaultIndex = 0, int TargetId = -1)
        {
            socketService.SendChatMessage(msg, TargetId, defaultIndex, true);
        }

        #endregion

        #region 根据参数获取用户和座椅

        /// <summary>
        /// Reads the cached array, not the table, so it reflects the last sit or load message.
        /// </summary>
        public int GetUserID(int logicSeatNo)
        {
            return UserIds[logicSeatNo];
        }

        public RoomPlayer GetUserByUserID(int userID)
        {
            return deskUserList.GetUserByUserID(userID);
        }

        public string GetNickNamebyLogicSeat(int logicSeat)
        {
            return userNickName[logicSeat];
        }

        /// <summary>
        /// First seat whose cached nickname matches exactly; -1 when none does.
        /// </summary>
        public int GetLogicSeatByNickName(string nickName)
        {
            for (int i = 0; i < maxPlayers; i++)
            {
                if (userNickName[i] == nickName)
                {
                    return i;
                }
            }
            return -1;
        }

        public RoomPlayer GetMySelfRoomPlayerInfo()
        {
            return GetUserByDeskStation(MySeatNo);
        }

        public RoomPlayer GetUserByDeskStation(int logicSeatNo, int deskNo)
        {
            return deskUserList.GetUserByDeskStation(logicSeatNo, deskNo);
        }

        /// <summary>
        /// On a miss the table is reloaded once from the player module for the current desk and
        /// searched again; still null when the seat is empty.
        /// </summary>
        public RoomPlayer GetUserByDeskStation(int logicSeatNo)
        {
            var result = deskUserList.GetUserByDeskStation(logicSeatNo);
            if (result == null)
            {
                deskUserList.Update(deskNo);
                result = deskUserList.GetUserByDeskStation(logicSeatNo);
            }
            return result;
        }

        /// <summary>
        /// Returns the player's LogoID, or -1 when the seat has no player; the user-id variant
        /// below follows the same rule.
        /// </summary>
        public int GetAvataIdBySeatNo(int logicSeatNo)
        {
            var userItem = GetUserByDeskStation(logicSeatNo);
            if (userItem != null)
                return (int)userItem.LogoID;
            return -1;
        }

        public int GetAvataIdByUserId(int userId)
        {
            var userItem = GetUserByUserID(userId);
            if (userItem != null)
                return (int)userItem.LogoID;
            return -1;
        }

        /// <summary>
        /// First seat whose cached id equals userID, or -1.
        /// </summary>
        public int GetLogicSeatByUserID(int userID)
        {
            for (int i = 0; i < maxPlayers; i++)
            {
                if (UserIds[i] == userID)
                {
                    return i;
                }
            }
            return -1;
        }

        public bool GetUserIsBoy(int logicSeatNo)
        {
            return isBoy[logicSeatNo];
        }

        /// <summary>
        /// True when the seat lies in the lower half of the table by integer division: with
        /// maxPlayers 4 seats 0 and 1 are true, with 5 players only seats 0 and 1 as well.
        /// </summary>
        public bool IsViewTran()
        {
            return MySeatNo < maxPlayers / 2;
        }
        public bool IsViewTran(int seat)
        {
            return seat < maxPlayers / 2;
        }
        #endregion

        #region 下一个上一个玩家获取
        /// <summary>
        /// Steps forward one seat at a time, wrapping, for at most maxPlayers steps, and returns
        /// the first seat that has a table entry and is flagged playing. With 4 seats, start 3,
        /// seat 0 empty and seat 1 playing, it returns 1; after a full circle it can return the
        /// starting seat itself.
        /// </summary>
        public int GetNextUserSeatNo(int LogicSeatNo)
        {
            if (maxPlayers <= 0)
            {
                return -1;
            }
            int nowSeatNo = LogicSeatNo;
            for (int i = 0; i < maxPlayers; i++)
            {
                nowSeatNo = (nowSeatNo + 1 + maxPlayers) % maxPlayers;
                RoomPlayer nextUser = deskUserList.GetUserByDeskStation(nowSeatNo);
                if (nextUser != null && playing[nowSeatNo] == true)
                {
                    return nowSeatNo;
                }
            }
            return -1;
        }

        public int GetLastUserSeatNo(int LogicSeatNo)
        {
            if (maxPlayers <= 0)
            {
                return -1;
            }
            int nowSeatNo = LogicSeatNo;
            for (int i = 0; i < maxPlayers; i++)
            {
                // Adding maxPlayers keeps the result non-negative when stepping back from seat 0:
                // (0 - 1 + 4) % 4 = 3.
                nowSeatNo = (nowSeatNo - 1 + maxPlayers) % maxPlayers;
                RoomPlayer nextUser = deskUserList.GetUserByDeskStation(nowSeatNo);
                if (nextUser != null && playing[nowSeatNo] == true)
                {
                    return nowSeatNo;
                }
            }
            return -1;
        }

        #endregion

        #region 逻辑座椅和视图座椅的转换
        /// <summary>
        /// Inverse of LogicToViewSeatNo: with maxPlayers 4 and SeatOffset -2, view 0 gives (0 + 2 +
        /// 4) % 4 = 2, the local player's seat.
        /// </summary>
        public virtual int ViewToLogicSeatNo(int ViewSeatNo)
        {
            int dwDesk = ViewSeatNo - SeatOffset;
            int _logicSeat = (dwDesk + maxPlayers) % maxPlayers;
            return _logicSeat;
        }

        public virtual int LogicToViewSeatNo(int LogicSeatNo)
        {
            int dwDesk = LogicSeatNo + SeatOffset;
            int _viewSeat = (dwDesk + maxPlayers) % maxPlayers;
            return _viewSeat;
        }

        /// <summary>
        /// A fixed rotation by half the table that does not depend on the local seat; both
        /// directions use the same formula, so with an even maxPlayers it is its own inverse (4
        /// seats: 1 to 3 and 3 back to 1).
        /// </summary>
        public int ViewToLogicSeatNoForFish(int ViewSeatNo)
        {
            var offset = maxPlayers / 2;
            int _logicSeat = (offset + ViewSeatNo) % maxPlayers;
            return _logicSeat;
        }

        public int LogicToViewSeatNoForFish(int logicSeatNo)
        {
            var offset = maxPlayers / 2;
            int _viewSeat = (offset + logicSeatNo) % maxPlayers;
            return _viewSeat;
        }

        #endregion

        #region 基础接口

        /// <summary>
        /// True only when every seat is flagged playing, so one empty or unready seat makes it
        /// false; with maxPlayers 0 it returns true.
        /// </summary>
        public bool GameIsPlaying()
        {
            for (int i = 0; i < maxPlayers; i++)
            {
                if (!playing[i])
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns copies, so changing the list does not touch the internal flags.
        /// </summary>
        public List<bool> GetExistPlayer()
        {
            List<bool> existList = new List<bool>();
            existList.AddRange(existPlayer);
            return existList;
        }

        public List<bool> GetPlayingPlayer()
        {
            List<bool> playingList = new List<bool>();
            playingList.AddRange(playing);
            return playingList;
        }

        public bool PlayerIsExist(int logicSeat)
        {
            return existPlayer[logicSeat];
        }

        public bool PlayerIsReady(int logicSeat)
        {
            return playing[logicSeat];
        }
        #endregion

        #region 网络回调接口

        /// <summary>
        /// LogicSeat indexes the playing array directly, so it must be within 0..maxPlayers-1.
        /// </summary>
        public void OnUserAgreeMessage(int DeskNo, int LogicSeat, bool IsAgree)
        {
            if (DeskNo != deskNo)//not in same desk
                return;
            int seatNo = LogicSeat;
            if (IsAgree)
            {
                playing[seatNo] = true;
            }
            else
            {
                playing[seatNo] = false;
            }
            //逻辑处理
            dealUserAgreeResp(DeskNo, LogicSeat, IsAgree);
        }

        public void OnGameStartMessage(Byte DeskNo)
        {
            if (DeskNo != deskNo)//not in same desk
                return;
            // The hook runs first so that its state promotions are visible when LoadDeskUsers
            // rebuilds the playing flags.
            dealGameStartResp(DeskNo);
            LoadDeskUsers();
        }

        public void OnGameEndMessage(byte DeskNo)
        {
            if (DeskNo != deskNo)//not in same desk
                return;
            // Users who agreed, sat or played go back to sitting; everyone else is detached with
            // desk and seat 255 and put into look-on state.
            deskUserList.Foreach((RoomPlayer user) =>
            {
                UserState state = user.UserState;
                if (state == UserState.USER_ARGEE
                    || state == UserState.USER_SITTING
                    || state == UserState.USER_PLAY_GAME)
                {
                    user.UserState = UserState.USER_SITTING;
                }
                else
                {
                    user.LogicSeat = 255;
                    user.DeskNo = 255;
                    user.UserState = UserState.USER_LOOK_STATE;
                }
                return;
            });
            // Clearing the flags before the reload means playing stays false for every seat until
            // new agree messages arrive, while the hook re-marks occupied seats.
            ClearExistReady();

            deskUserList.Update(DeskNo);
            dealGameEndResp(DeskNo);
        }

        /// <summary>
        /// 有玩家坐下
        /// </summary>
        public void OnUserSitMessage(int UserID, int DeskNo, int LogicSeat, int userState)
        {
            //玩家坐下成功
            if (UserID == _MyUserInfo.UserID)
            {
                // The local user's info is written before the desk filter so the deskNo property
                // already reports the new desk, letting a sit at another desk pass the filter
                // below.
                _MyUserInfo.DeskNo = (byte)DeskNo;
                _MyUserInfo.LogicSeat = (byte)LogicSeat;
                _MyUserInfo.State = (UserState)userState;
                UpdateDeskSeat(DeskNo, LogicSeat);
            }
            if (DeskNo != deskNo)//not in same desk
                return;
            existPlayer[LogicSeat] = true;
            // Set from the message first, then overwritten from the table entry when the player is
            // known, so the id is cached even if the table has not caught up.
            UserIds[LogicSeat] = UserID;
            var userInfo = GetUserByUserID(UserID);
            if (userInfo != null)
            {
                userNickName[LogicSeat] = userInfo.NickName;
                UserIds[LogicSeat] = (int)userInfo.UserID;
                isBoy[LogicSeat] = userInfo.IsBoy;
            }
            dealUserSitResp(UserID, DeskNo, LogicSeat, userState);
        }

        public void OnUserUpMessage(int UserID, int DeskNo, int LogicSeat, int userState)
        {
            if (DeskNo != deskNo)//not in same desk
                return;
            //有玩家起立
            if (maxPlayers > 0)
            {
                // The seat is cleared before the local user's fields change, so it is the seat
                // being left that is freed.
                int seatNo = LogicSeat;
                existPlayer[seatNo] = false;
                playing[seatNo] = false;
            }
            if (UserID == _MyUserInfo.UserID)
            {
                _MyUserInfo.DeskNo = (byte)DeskNo;
                _MyUserInfo.LogicSeat = (byte)LogicSeat;
                _MyUserInfo.State = (UserState)userState;
                // Only a pending reset re-seats the player: no-cheat rooms without a queue ask for
                // a quick sit passing 255, queue rooms ask for a queue sit and report the in-line
                // state through dealGameInLine(true).
                if (_bReset)
                {
                    if (IsNoCheat && !IsQueueGame)
                    {

                        HNLogger.Log(" 单防作弊场，快速坐下!", "GameLogicBase", "OnUserUpMessage");
                        socketService.RequestQuickSit(255);
                    }
                    else if (IsQueueGame)
                    {
                        HNLogger.Log(" 排队机，排队坐下!", "GameLogicBase", "OnUserUpMessage");
                        socketService.RequestQueueSit();
                        dealGameInLine(true);
                    }
                }
            }
            //逻辑处理
            dealUserUpResp(UserID, DeskNo, LogicSeat, userState);
        }

        /// <summary>
        /// 玩家掉线
        /// </summary>
        public void OnUserCutMessage(int dwUserID)
        {
            // Only players present in this table are handled; the desk comparison uses the desk
            // value cast to byte.
            var result = deskUserList.GetUserByUserID(dwUserID);
            if (result == null)
            {
                return;
            }
            byte deskNoValue = (byte)result.DeskNo;
            if (deskNoValue != deskNo)//not in same desk
                return;
            //通知场景有玩家掉线
            dealUserCutMessageResp(dwUserID);
        }

        /// <summary>
        /// 连接上gameInfo后返回的游戏状态
        /// </summary>
        public void OnGameInfoMessage(byte bGameStation, byte bWaitTime,
            byte bWatchOther, string noticeMessage)
        {
            // Stored before the hook runs so overrides can read GameStatus and waitTime.
            GameStatus = bGameStation;
            waitTime = bWaitTime;
            wathchOther = bWatchOther;
            dealGameInfoResp(bGameStation,
                    bWaitTime, bWatchOther, noticeMessage);
        }


        public void OnGameStationMessage(byte[] data)
        {
            dealGameStationResp(data);
        }

        public void OnGameNotifyMessage(IProtocol package)
        {
            dealGameMessage(package);
        }

        public void OnGameBankMessage(IProtocol package)
        {
            dealGameBankResp(package);
        }

        public void OnGameChatMessage(IProtocol package)
        {
            dealGameChatResp(package);
        }

        public void OnGamePointMessage(byte[] data)
        {
            dealGamePointResp(data);
        }

        public void OnUserChatMessage(int sendID, int targetID, string msg)
        {
            // Null or empty messages never reach the hook.
            if (string.IsNullOrEmpty(msg)) { return; }
            dealUserChatMessage(sendID, targetID, msg);
        }

        /// <summary>
        /// 收到GAME_BEGIN
        /// </summary>
        public void OnGameBeginMessage()
        {
            dealGameBegin();
        }
        /// <summary>
        /// 收到强退通知
        /// </summary>
		public void OnGameQuitMessage()
        {
            dealGameQuit();
        }
        public void OnKickPlayerMessage(IProtocol package)
        {
        }

        public void ReConnect()
        {
            socketService.ReConnect();
        }
        #endregion

        /// <summary>
        /// Detaches in order: drops the socket, unsubscribes the table from the player module and
        /// empties it, clears the flags, then removes the adapter socket's consumer so no further
        /// callbacks arrive.
        /// </summary>
        public virtual void DestroySelf()
        {
            socketService = null;
            deskUserList.DestroySelf();
            ClearExistReady();
            ClearReady();
            var dataService = HNSingleton<GameListAdapter>.Instance.GetSocketSevice();
            if(dataService != null)
            {
                dataService.ClearConsumercs();
            }
            _MyRoomPlayinfo = null;
        }
    }

}


namespace GameAdapter
{
    /// <summary>
    /// 用户表类
    /// </summary>
    public class UserDataTable
    {
        /***********Data*************/
        private RoomPlayerModule _PlayerModule;
        /// <summary>
        /// Holds the RoomPlayer objects given by the player module; an OnChange update replaces an
        /// entry by user id.
        /// </summary>
        private List<RoomPlayer> Users = new List<RoomPlayer>();
        /// <summary>
        /// Set only by Update; OnChange adds new players only when their desk equals it.
        /// </summary>
        private int DeskNo;

        /// <summary>
        /// 构造函数
        /// </summary>
        public UserDataTable()
        {
        }

        public RoomPlayerModule PlayerModule
        {
            get
            {
                return _PlayerModule;
            }
            // On replacement the old module is unsubscribed first, so only one module calls
            // OnChange at a time.
            set
            {
                if (_PlayerModule == null)
                {
                    _PlayerModule = value;
                    _PlayerModule.AddObserver(this.OnChange);
                }
                else
                {
                    _PlayerModule.RemoveObserver(this.OnChange);
                    _PlayerModule = value;
                    _PlayerModule.AddObserver(this.OnChange);
                }
            }
        }

        public void DestroySelf()
        {
            if (_PlayerModule != null)
            {
                _PlayerModule.RemoveObserver(this.OnChange);
            }
            Users.Clear();
        }

        /// <summary>
        /// Null users are ignored. Add accepts only players at this desk and skips duplicates;
        /// Remove leaves a player in the table while in the playing state; Update replaces the
        /// entry with the same id or appends it without a desk check; Unknow does nothing.
        /// </summary>
        public virtual void OnChange(PlayerCommand command, RoomPlayer user)
        {
            if (user == null) { return; }
            int index = Users.FindIndex((RoomPlayer u) =>
            {
                if (u.UserID == user.UserID)
                {
                    return true;
                }
                return false;
            });

            switch (command)
            {
                case PlayerCommand.Unknow:
                    {
                        break;
                    }
                case PlayerCommand.Add:
                    {
                        if (user.DeskNo != DeskNo)
                            return;
                        if (index == -1)
                        {
                            Users.Add(user);
                        }
                        break;
                    }
                case PlayerCommand.Remove:
                    {
                        if ((index != -1) && user.UserState != UserState.USER_PLAY_GAME)
                        {
                            Users.RemoveAt(index);
                        }
                        break;
                    }
                case PlayerCommand.Update:
                    {
                        if (index != -1)
                        {
                            Users[index] = user;
                        }
                        else
                        {
                            Users.Add(user);
                        }
                        break;
                    }
            }
        }
        /// <summary>
        /// 根据索引返回玩家
        /// </summary>
        /// <param name="index">索引</param>
        /// <returns>玩家</returns>
        public RoomPlayer GetUserByIndex(int index)
        {
            // Returns null past the end; a negative index throws from the list indexer.
            if (index >= Users.Count)
            {
                return null;
            }
            return Users[index];

        }

        /// <summary>
        /// 根据UserID返回RoomPlayer
        /// </summary>
        /// <param name="UserID">UserID</param>
        /// <returns>RoomPlayer</returns>
        public RoomPlayer GetUserByUserID(int UserID)
        {
            int result = Users.FindIndex((RoomPlayer user) =>
            {
                if (user.UserID == UserID) { return true; }
                return false;
            }
             );
            if (result == -1) { return null; }
            return Users[result];
        }

        /// <summary>
        /// 根据桌子号以及椅子号值返回玩家
        /// </summary>
        /// <param name="station">椅子号</param>
        /// <param name="deskNo">桌子号</param>
        /// <returns>返回玩家</returns>
        public RoomPlayer GetUserByDeskStation(int station, int deskNo)
        {
            // Matches on both seat and desk; the seat is cast to byte before comparing, like the
            // stored seat values.
            int result = Users.FindIndex((RoomPlayer user) =>
            {
                if (user.LogicSeat == (byte)station && user.DeskNo == deskNo) { return true; }
                return false;
            }
       );
            if (result == -1) { return null; }
            return Users[result];
        }

        /// <summary>
        /// 根据椅子号返回玩家
        /// </summary>
        /// <param name="station">椅子号</param>
        /// <returns>玩家</returns>
        public RoomPlayer GetUserByDeskStation(int station)
        {
            // Ignores the desk and returns the first entry in list order at that seat, so a table
            // reloaded for a single desk gives at most one match per seat.
            int result = Users.FindIndex((RoomPlayer user) =>
            {
                if (user.LogicSeat == (byte)station) { return true; }
                return false;
            }
       );
            if (result == -1) { return null; }
            return Users[result];
        }

        /// <summary>
        /// 循环整个桌子上玩家
        /// </summary>
        /// <param name="f">委托接口</param>
        public void Foreach(ForeachProcess f)
        {
            if (Users == null)
            {
                Debug.LogError("user list is destroyed!!");
                return;
            }
            // Visits entries by index in list order; the callback may change player fields in
            // place.
            for (int i = 0; i < Users.Count; ++i)
            {
                RoomPlayer user = Users[i];
                f(user);
            }
            return;
        }

        /// <summary>
        /// 添加桌子号
        /// </summary>
        /// <param name="deskNo">桌子号</param>
        public void Update(int deskNo)
        {
            // Does nothing when no module is set, not even recording the desk; otherwise it
            // records the desk and replaces the contents with the module's players for it.
            if (_PlayerModule != null)
            {
                DeskNo = deskNo;
                Users.Clear();
                List<RoomPlayer> userList = _PlayerModule.FindGamePlayers(deskNo);
                if(userList != null && userList.Count > 0)
                {
                    Users.AddRange(userList);
                } 
            }
        }

        /// <summary>
        /// 清空玩家
        /// </summary>
        public void Clear()
        {
            Users.Clear();
        }

        /// <summary>
        /// 委托接口.
        /// </summary>
        /// <param name="User">RoomPlayer</param>
        public delegate void ForeachProcess(RoomPlayer User);

    }
}
