/*
 * Keeps the client's hall-to-room state: the game and room lists sent by the hall server, the
 * target room's connection details and the room's player module. The constructor registers
 * handlers for hall replies with ModuleContent and for room replies with RoomSocket, and Dispose
 * removes them. Entering a room goes in order: RequetEnterRoom asks the hall for the room's
 * address, RecvRoomConnectInfo fills _EnterRoomInfo, and TryEnterRoom either logs in over an
 * already open socket to that same target or opens a new connection. OnLoginListen then reports
 * the login as events. Sit and stand-up replies update both the local user record and the matching
 * RoomPlayer, and QuitPlayGame and QuitGameScene tear the room down and go back to the hall.
 */
using System;
using System.Collections.Generic;

using Common;
using EventHandleModel;
using Content;
using Tools;
using UserInterface;
using ClientPlat;
using HallEvent;
using UnityEngine;

namespace RoomInterface {
    /// <summary>
    /// Connection target for one room. The same instance is also assigned to
    /// RoomSocket.Instance.ConnectDetail, and TryEnterRoom and RequetEnterRoom compare the two by
    /// reference, not by field values.
    /// </summary>
    public class RoomConnect {
        public int roomId;
        public int nameId;
        public string ip;
        public int port;
        public string roomName;

        //将连接信息序列化
        /// <summary>
        /// 序列化房间连接信息
        /// </summary>
        /// <param name="room"></param>
        public void UpdateByEnterRoom ( MSG_GP_SC_ASK_ENTER_ROOM room ) {
            roomId = room.iRoomID;
            ip = HNNetToolKit.Instance.SbyteArrayToString ( room.szIP );
            port = room.iPort;
            nameId = room.iNameID;
            roomName = HNNetToolKit.Instance.SbyteArrayToString ( room.name );

        }
        /// <summary>
        /// 序列化玩家的游戏房间的信息
        /// </summary>
        /// <param name="game"></param>
        public void UpdateByPlayingGame ( MSG_GP_SC_UserInGameing game ) {
            roomId = game.roomID;
            nameId = game.GameNameID;
            ip = HNNetToolKit.Instance.SbyteArrayToString ( game.szHostIP );
            port = game.iPort;
            roomName = HNNetToolKit.Instance.SbyteArrayToString ( game.name );
        }
        /// <summary>
        /// 获取详细内容
        /// </summary>
        /// <returns></returns>
        public string GetString () {
            // roomName is not part of this text.
            return string.Format ( "roomId:{0} nameId{1} ip:{2} port:{3}", roomId, nameId, ip, port );
        }
    }
    public class RoomContent : GameContent {
        /// <summary>
        /// Room being entered or occupied. RequetEnterRoom and TryEnterRoom(connect) set it;
        /// CloseRoomSocket and QuitGameScene reset it to null, and so does a stand-up reply for
        /// this user unless its handle code is 71.
        /// </summary>
        RoomConnect _EnterRoomInfo;

        /// <summary>
        /// 房间连接的信息
        /// </summary>
        public RoomConnect ConnectDetail {
            get { return _EnterRoomInfo; }
            set { _EnterRoomInfo = value; }
        }
        /// <summary>
        /// 清除房间用户信息
        /// </summary>
        public void ClearPlayers () {
            if ( _PlayerModule != null ) {
                _PlayerModule.Clear ();
            }
        }
        RoomPlayerModule _PlayerModule;        /// <summary>
        /// 房间内玩家模块
        /// </summary>
        public RoomPlayerModule PlayerModule {
            get { return _PlayerModule; }
        }
        /// <summary>
        /// LaunchGame sets this to the room's nameId as text and QuitGameScene clears it;
        /// QuitPlayGame does nothing while it is empty.
        /// </summary>
        string RuningLeveName = string.Empty; //当前进入运行的游戏房间
        /// <summary>
        /// 房间用户的连接状态,登陆成功
        /// </summary>
        bool _LoginState;
        public List<GameInfo> gameInfoList;
        public List<RoomInfo> roomInfoList;
        public  GameInfo selectGame;   //选择的游戏
        public  RoomInfo selectRoom;
        /// <summary>
        /// QuitPlayGame stores _ExitCall and _NextState, and QuitGameScene consumes them: it runs
        /// the callback once and then passes _NextState to OnGameToHallRoom.
        /// </summary>
        CallBack _ExitCall;
        BLMGameRunState _NextState = BLMGameRunState.InRoom;



        public RoomContent () {
            Init ();
        }

        /// <summary>
        /// Handlers are keyed by main and assist id, and Destroy removes exactly these pairs, so
        /// any id added here needs a matching removal there.
        /// </summary>
        void Init () {
            _PlayerModule = new RoomPlayerModule();
            gameInfoList = new List<GameInfo> ();
            roomInfoList = new List<RoomInfo> ();
           
            ModuleContent.AddProcess ( ProtocolID.MDM_GP_GAME_ROOM, ProtocolID.ASS_GP_ENTER_ROOM, RecvRoomConnectInfo );
            ModuleContent.AddProcess ( ProtocolID.MDM_GP_GAME_ROOM, ProtocolID.ASS_GP_INGAMEROOM_PLAY, this.RecvUserIsPlayering );
            ModuleContent.AddProcess ( 155u, 2u, RecvGameList );
            ModuleContent.AddProcess ( 155u, 3u, RecvRoomList );

            // Registered with a main id only, so OnLoginListen tells the replies apart by AssID
            // itself.
            RoomSocket.Instance.AddProcess ( 100u, OnLoginListen );
            RoomSocket.Instance.AddProcess ( 102u, 1u, UserUpListen );
            RoomSocket.Instance.AddProcess ( 102u, 2u, UserSitListen );
            RoomSocket.Instance.AddProcess ( 102u, 8u, UserSitErorListen );
          
        }


        void Destroy () {
            ModuleContent.RemoveProcess ( ProtocolID.MDM_GP_GAME_ROOM, ProtocolID.ASS_GP_ENTER_ROOM );
            ModuleContent.RemoveProcess ( ProtocolID.MDM_GP_GAME_ROOM, ProtocolID.ASS_GP_INGAMEROOM_PLAY );
            ModuleContent.RemoveProcess ( 155u, 2u );
            ModuleContent.RemoveProcess ( 155u, 3u );


            RoomSocket.Instance.RemoveProcess ( 100u );
            RoomSocket.Instance.RemoveProcess ( 102u, 1u );
            RoomSocket.Instance.RemoveProcess ( 102u, 2u );
            RoomSocket.Instance.RemoveProcess ( 102u, 8u );
        }
        public override void Dispose () {
            Destroy ();
        }
        #region 其他客户端登录事件

        /// <summary>
        /// Reached from OnLoginListen for assist id 22. The inner check tests the same id, so each
        /// such call pushes NotifyOtherLoginHallEvent.
        /// </summary>
        void OnRecvOtherLogin ( IProtocol package ) {
            uint assId = package.AssID;
            if ( assId == 22u ) {
                NotifyOtherLoginHallEvent notifyOtherLoginHallEvent = new NotifyOtherLoginHallEvent ();
                ModuleContent.PushEvent ( notifyOtherLoginHallEvent );
            }
        }
        #endregion


       

        /// <summary>
        /// The reply comes back on the same main/assist pair that Init registers for
        /// RecvRoomConnectInfo.
        /// </summary>
        void RequestRoomConnectInfo (int nRoomId){
			MSG_GP_S_ASK_ENTER_ROOM room = new MSG_GP_S_ASK_ENTER_ROOM();
			room.iRoomID = nRoomId;
			ModuleContent.SendData (ProtocolID.MDM_GP_GAME_ROOM,ProtocolID.ASS_GP_ENTER_ROOM, room);
		}

        void UserSitErorListen (IProtocol package) {
            uint code = package.HandleCode;
            ClientPlat.UserSitError error = (ClientPlat.UserSitError)code;

            // HNPropertiesUtils looks up the descriptive text attached to the enum value cast from
            // the handle code, and that text becomes the event's tip.
            string content = HNPropertiesUtils.GetDescByProperties ( error );

            ModuleContent.PushEvent( new HNRoomUserSitErrorEvent () { 
                Tip = content
            }); 
        }

        /// <summary>
        /// 已经登录另一房间
        /// </summary>
        /// <param name="package"></param>
        void RecvUserIsPlayering (IProtocol package) {
            MSG_GP_SC_UserInGameing msg = new MSG_GP_SC_UserInGameing ();
            byte[] data = package.GetData ();
            msg = (MSG_GP_SC_UserInGameing)HNNetToolKit.Instance.BytesToStruct (data, msg.GetType ());
            if (msg !=null) {
                // A new RoomConnect is built for the event and _EnterRoomInfo is left as it is.
                // The event carries the other room's details, which TryEnterRoom(connect) can
                // take.
                RoomConnect roomInfo = new RoomConnect();
                NotifyUserIsPlayingEvent userIsPlayingEvent = new NotifyUserIsPlayingEvent();
                roomInfo.UpdateByPlayingGame(msg);
                userIsPlayingEvent._connect = roomInfo;
                ModuleContent.PushEvent(userIsPlayingEvent);
            }
        }
       

        void RecvRoomConnectInfo (IProtocol protocol) {
			MSG_GP_SC_ASK_ENTER_ROOM roomInfo = new MSG_GP_SC_ASK_ENTER_ROOM();
			byte[] data = protocol.GetData();
			// A reply that fails AssertSize for the struct is dropped without raising any event.
			if (!HNNetToolKit.Instance.AssertSize(data.Length,roomInfo.GetType())) {
				return;
			}

			roomInfo = (MSG_GP_SC_ASK_ENTER_ROOM)HNNetToolKit.Instance.BytesToStruct(data, roomInfo.GetType());
		

			if (roomInfo != null) {
				gameController.PrintMsg (string.Format("ip:{0} port:{1} roomid:{2} gameid:{3}",HNNetToolKit.Instance.SbyteArrayToString(roomInfo.szIP),roomInfo.iPort,roomInfo.iRoomID,roomInfo.iNameID));
				// Only a reply for the room being entered continues the login, and a reply naming
				// another room id is reported as NotifyUserIsPlayingEvent instead. For example,
				// after RequetEnterRoom(12), a reply with iRoomID 12 goes on to TryEnterRoom,
				// while a reply with 7 raises the event for room 7. With _EnterRoomInfo null the
				// reply is ignored.
				if (_EnterRoomInfo != null) {
					if (roomInfo.iRoomID == _EnterRoomInfo.roomId) {
						//是当前正要进入的房间
						_EnterRoomInfo.UpdateByEnterRoom (roomInfo);
						TryEnterRoom ();
					}
					else {
						//当前正在游戏中，向前台报告该情况
						RoomConnect room = new RoomConnect ();
						room.UpdateByEnterRoom (roomInfo);
						ModuleContent.PushEvent (new NotifyUserIsPlayingEvent () { _connect = room });
					}
				}
			}
		}
        //进入该房间 登录该房间
        public void TryEnterRoom(RoomConnect connect)
        {
            // Adopts the given connection and goes on as if the hall had just returned its
            // address.
            _EnterRoomInfo = connect;
            TryEnterRoom();
        }

		/// <summary>
		/// 尝试连接房间
		/// </summary>
		void TryEnterRoom(){
            // Reference check: if the socket is connected and already points at this very
            // RoomConnect, the room login is sent at once. In any other case the socket is
            // repointed, RoomState is set to kConnecting and a new connection is opened.
            if (RoomSocket.Instance.ConnectDetail == _EnterRoomInfo && RoomSocket.Instance.ConnectState) {
                TryEnterGame();
            }
            else {
                RoomSocket.Instance.ConnectDetail = _EnterRoomInfo;
				GameController.Status.RoomState = BLMRoomState.kConnecting;
                RoomSocket.Instance.OpenRoom();
            }
		}

        #region 获取房间 列表信息
        public void RequestGameInfoList()
        {
			// The reply is handled by RecvGameList, which Init registers on the same ids.
			ModuleContent.SendData(155u, 2u);
        }
        void RecvGameList(IProtocol package)
        {
            uint MainID = package.MainID;
            uint AssID = package.AssID;
            uint handleCode = package.HandleCode;

            byte[] buffer = package.GetData();

            // Each ERR_GP_LIST_PART reply carries one game; any other handle code ends the list
            // and raises the finished event. Entries are merged by gameId, so a repeated request
            // replaces old entries instead of adding duplicates.
            if (handleCode == LoginErrorCode.ERR_GP_LIST_PART)
            {
                MSG_GP_SC_GameNameInfo msg = new MSG_GP_SC_GameNameInfo();
                msg = (MSG_GP_SC_GameNameInfo)HNNetToolKit.Instance.BytesToStruct(buffer, msg.GetType());

                bool hadExist = false;
                // The loop does not stop at a match, so every entry with this id is replaced.
                for (int i = 0; i < gameInfoList.Count; i++)
                {
                    if (gameInfoList[i].gameId == msg.uNameID)
                    {
                        hadExist = true;
                        gameInfoList[i] = new GameInfo(msg);
                    }
                }
                if (!hadExist)
                {
                    gameInfoList.Add(new GameInfo(msg));
                }
            }
            else
            {
                HNHallRequestGameListFinishedEvent finishedEvent = new HNHallRequestGameListFinishedEvent();
                finishedEvent.bHasList = (gameInfoList.Count <= 0);
                ModuleContent.PushEvent(finishedEvent);
            }
        }

        public void RequestRoomInfoList(int gameId)
        {

            MSG_GP_CS_GETGameRoom roomList = new MSG_GP_CS_GETGameRoom();
            roomList.uNameID = (uint)gameId;
			ModuleContent.SendData(155u, 3u, roomList);
        }

        void RecvRoomList(IProtocol package)
        {
            uint MainID = package.MainID;
            uint AssID = package.AssID;
            uint handleCode = package.HandleCode;

            byte[] buffer = package.GetData();

            // Each room part raises the finished event at once with bHasList true, so listeners
            // get one event per room. A code other than ERR_GP_LIST_PART raises the event with
            // false.
            if (handleCode == LoginErrorCode.ERR_GP_LIST_PART)
            {
                MSG_GP_SC_GameRoomInfo msg = new MSG_GP_SC_GameRoomInfo();
                msg = (MSG_GP_SC_GameRoomInfo)HNNetToolKit.Instance.BytesToStruct(buffer, msg.GetType());
                bool hadExist = false;
                for (int i = 0; i < roomInfoList.Count; i++)
                {
                    if (roomInfoList[i].roomId == msg.roomid)
                    {
                        hadExist = true;
                        roomInfoList[i] = new RoomInfo(msg);
                    }
                }
                if (!hadExist)
                {
                    roomInfoList.Add(new RoomInfo(msg));
                }
                HNHallRequestRoomListFinishedEvent finishedEvent = new HNHallRequestRoomListFinishedEvent();
                finishedEvent.bHasList = true;
                ModuleContent.PushEvent(finishedEvent);
            }
            else
            {
                HNHallRequestRoomListFinishedEvent finishedEvent = new HNHallRequestRoomListFinishedEvent();
                finishedEvent.bHasList = false;
                ModuleContent.PushEvent(finishedEvent);
            }
        }
        #endregion



		#region 找对应的房间
		/// <summary>
		/// Linear search of the cached list; returns null when the list has not arrived yet or has
		/// no entry with this id.
		/// </summary>
		public GameInfo GetGameInfo(int gameId)
		{
			GameInfo gameInfo = null;
			foreach (GameInfo game in gameInfoList) {
				if (game.gameId ==gameId) {
					gameInfo = game;
					break;
				}
			}
			return gameInfo;
		}
		
		/// <summary>
		/// Returns a new list every time, empty when nothing matches, so the result is never null.
		/// </summary>
		public List<RoomInfo> GetRoomsInfo(int gameId)
		{
			List<RoomInfo> roomList = new List<RoomInfo>();
			foreach (RoomInfo room in roomInfoList) {
				if (room.gameId ==gameId) {
					roomList.Add(room);
				}
			}
			return roomList;
		}
		#endregion

		/// <summary>
		/// 请求进入一个游戏房间
		/// </summary>
		/// <param name="roomId">房间id</param>
		public void RequetEnterRoom (int roomId)
		{
			// A new RoomConnect is made when none exists, or when the current one is the socket's
			// target but for a different room; otherwise the current object is reused and only its
			// roomId changes. Replacing it keeps the socket's ConnectDetail from being rewritten
			// to a room it is not connected to. Example: with the socket on room 5, a request for
			// 8 makes a new object, so the reference check in TryEnterRoom fails and a new
			// connection opens.
			if (_EnterRoomInfo == null || (_EnterRoomInfo == RoomSocket.Instance.ConnectDetail && _EnterRoomInfo.roomId != roomId)) {
				_EnterRoomInfo = new RoomConnect ();
			}

			_EnterRoomInfo.roomId = roomId;
			RequestRoomConnectInfo (roomId);
		}

	
	
		#region connect room
        /// <summary>
        /// Reopens the socket with whatever ConnectDetail it already holds. With no target room it
        /// does nothing and returns false.
        /// </summary>
        public bool Reconnect(){
            if (_EnterRoomInfo != null) {
                RoomSocket.Instance.OpenRoom ();
                return true;
            }
            return false;
        }
		public void TryEnterGame(){
			if (_EnterRoomInfo != null) {
				SendLoginRoom ();
			}
		}

		//进入房间
		void SendLoginRoom (){
			if (_EnterRoomInfo != null) {
				// Logs in with the hall user's id, MD5 password and session code, copied into
				// fixed sbyte buffers, plus the target room's nameId. The reply reaches
				// OnLoginListen.
				var detail = gameController.UserContent.Detail;
				MSG_GR_S_RoomLogon data = new MSG_GR_S_RoomLogon ();
				data.dwUserID = detail.UserID;
				Utils.CopyStringToSbyte (detail.MD5Pass, ref data.szMD5Pass);
				Utils.CopyStringToSbyte (detail.SessionCode, ref data.szSessionCode);
				data.uNameID = (uint)_EnterRoomInfo.nameId;
				RoomSocket.Instance.SendData (100u, 5u, data);
			}
		}

		//监听登录返回
		void OnLoginListen (IProtocol package){
            uint MainID = package.MainID;
            uint AssID = package.AssID;
            uint handleCode = package.HandleCode;
			byte[] buffer = package.GetData();
			string errorTip = null;
			bool success = false;
			bool finished = false;
			// Assist 2 means login success but not finished, and 4 means success and finished.
			// Assist 3 carries the other room's name plus a handle code that ParseLoginError turns
			// into a tip. Assist 22 goes to OnRecvOtherLogin and any other assist id is ignored;
			// neither of these raises HNRoomLoginEvent.
			switch (AssID) {
			case 2:
				_LoginState = true;
				errorTip = "房间登录成功";
				success = true;
				finished = false;
				break;
			case 3://用户已经在线
				success = false;
				finished= false;
				MSG_GR_R_OtherRoom roomInfo = new MSG_GR_R_OtherRoom ();
				roomInfo = (MSG_GR_R_OtherRoom)HNNetToolKit.Instance.BytesToStruct (buffer, roomInfo.GetType ());

				string roomName = HNNetToolKit.Instance.SbyteArrayToString (roomInfo.szGameRoomName);
				errorTip = ParseLoginError (handleCode, roomName);

                break;
			case 4:
				finished = true;
				success = true;
				errorTip = "登录房间完成";
				break;
			case 22:
				OnRecvOtherLogin (package);
				return;
			default:
				return;
			}
			ModuleContent.PushEvent (new HNRoomLoginEvent () {
				IsSuccess = success,
				IsFinished = finished,
				CodeTip = errorTip
			});
		}
		/// <summary>
		/// Maps a login handle code to user text. Code 8 embeds roomname, and any code not listed
		/// gets a generic account message.
		/// </summary>
		string ParseLoginError(uint errorcode,string roomname){
            string codeTip = string.Empty;
            switch(errorcode){
            case 2:
            case 3:
            //用户名或者密码不正确
				codeTip = "密码错误或者用户名输入错误,请确认输入无误后再次登陆!";
				break;
			case 4:
				codeTip = "提示：您强退或非正常退出，帐号被托管。您可以返回游戏或稍后再进入其他游戏房间!@如仍然无效，请联系本站客服!";
				break;
			case 5:
				codeTip = "您所在的 IP 地址被禁止登录!";
				break;
			case 6:
				codeTip = "此帐号需要在指定的 IP 地址的系统进入!";
				break;
			case 7:
				codeTip = "抱歉,此房间只允许会员用户进入!";
				break;
			case 160:
				codeTip = "抱歉,此房间只允许比赛用户进入,请先报名比赛!";
				break;
			case 8:
				codeTip = string.Format("您已经在{0}游戏房间中,将不能再进入此游戏房间!",roomname);
				break;
			case 9:
				codeTip = "此帐号正在使用中!";
				break;
			case 10:
				codeTip = "该房间已满员,请尝试进入其他游戏房间!";
				break;
                //强退
            case 13:
                codeTip = "您强退或非正常退出，帐号被托管。";
				break;
			case 161:
				codeTip = "您的免费时间已经到!请充值!";
				break;
			case 162:
				codeTip = " 对不起,房间活动时间已过，无法进入该房间,请留意大厅活动公告或登录游戏官方网站查看活动信息，谢谢!";
				break;
			case 19:
				codeTip = "比赛已开始，由于您没报名，不能进入房间。";
				break;
			case 15:
				codeTip = "退出比赛超时";
				break;
			case 16:
				codeTip = "很遗憾,你被淘汰出局,感谢您的参与!";
				break;
			case 18:
				codeTip = "比赛已经结束";
				break;
			default:
				codeTip = "您的帐号异常,请联系游戏管理员!";
				break;
			}
            return codeTip;
		}


        /// <summary>
        /// 换桌
        /// </summary>
        public void ExchengeDesk(){
            RoomSocket.Instance.SendData ( 102u, 28u );
        }
        /// <summary>
        /// 请求系统分配座位
        /// </summary>
        /// <param name="seat"></param>
        public void RequestQuickSit(int seat = 0xFF){
			// seat defaults to 0xFF (255), the same value the stand-up paths write into LogicSeat.
			MSG_GR_R_QuickSit msg = new MSG_GR_R_QuickSit ();
			msg.DeskStation = seat;
			RoomSocket.Instance.SendData ( 102u, 27u, msg);
		}
        /// <summary>
        /// 关闭与房间的连接
        /// </summary>
        public void CloseRoomSocket(){
       
			// Closing also forgets the target room and resets RoomState, so Reconnect returns
			// false until a room is requested again.
			RoomSocket.Instance.CloseRoom ();
			_EnterRoomInfo = null;
			GameController.Status.RoomState = BLMRoomState.kUnConnect;
			gameController.PrintMsg ( "房间已断开");
        }
        /// <summary>
        /// 离开自己的座位
        /// </summary>
        public void LeaveRoom(){
			// Sends main 102, assist 1 with no body. UserUpListen is registered on the same ids
			// and handles the stand-up reply.
			RoomSocket.Instance.SendData ( 102u, 1u );
			gameController.PrintMsg ("离开房间()");
        }
        #endregion

        #region user event

        //玩家退出游戏，不离开房间
        void UserUpListen (IProtocol package) {
            uint MainID = package.MainID;
            uint AssID = package.AssID;
            uint handleCode = package.HandleCode;
            byte[] data = package.GetData();
			int dataSize = data.Length;
            // Only codes 50, 70 and 71 are handled, each with a MSG_GR_R_UserSit body; replies
            // with any other code are ignored.
            if (handleCode == 50u ||
                handleCode == 70u ||
                handleCode == 71u) {

                MSG_GR_R_UserSit msg = new MSG_GR_R_UserSit ();
                if (!HNNetToolKit.Instance.AssertSize(dataSize,msg.GetType())) {
                    return;
                }
                msg = (MSG_GR_R_UserSit)HNNetToolKit.Instance.BytesToStruct (data, msg.GetType ());
                if (msg.dwUserID == gameController.UserContent.Detail.UserID) {
                    string tipMessage = string.Format ( "自己已经退出游戏,座位号 {0} 逻辑座位号 {1} 状态 {2}", msg.bDeskIndex, msg.bDeskStation, msg.bUserState);
                    gameController.PrintMsg ( tipMessage );

                    UserInterface.UserInfo userInfo = gameController.UserContent.Detail;
                    userInfo.DeskNo = 0;
                    userInfo.LogicSeat = 255;
                    userInfo.State = UserState.USER_NO_STATE;
                    // Code 70 sets Kick. Then, unless Kick is set or the code is 71, QuitGameScene
                    // is dispatched to the main thread through Loom, and any code other than 71
                    // also clears the target room. Example: code 50 with no earlier kick quits the
                    // scene and clears _EnterRoomInfo; code 70 sets Kick and clears it without
                    // quitting; code 71 does neither.
                    if (!userInfo.Kick && handleCode == 70u ) {
                        userInfo.Kick = true;
                    }

                    if (!userInfo.Kick && handleCode != 71u) {
                        Loom.DispatchToMainThread(new CallBack(() =>
                            {
                                QuitGameScene();
                            }), false, true);
                    }
                    if (handleCode != 71u) {
                        _EnterRoomInfo = null;
                    }
                }
                else {
                    string tipMessage = string.Format ( "{3}已经退出游戏,座位号 {0} 逻辑座位号 {1} 状态 {2}", msg.bDeskIndex, msg.bDeskStation, msg.bUserState, msg.dwUserID );
                    gameController.PrintMsg ( tipMessage );
                }
                RoomPlayer player = GameController.Instance.RoomContent.PlayerModule.FindUserByID(msg.dwUserID);
                // The departing player is marked as looking on with desk and seat 255, removed
                // through OnPlayerEvent, and the same seat data is passed to the socket.
                if(player!=null){
                    player.DeskNo = 255;
                    player.LogicSeat = 255;
                    player.UserState = UserState.USER_LOOK_STATE;
                    GameController.Instance.RoomContent.PlayerModule.OnPlayerEvent(PlayerCommand.Remove,player);
                    RoomSocket.Instance.UserUpMessageIfAssetConsumer(msg.dwUserID,msg.bDeskIndex,msg.bDeskStation,msg.bUserState);

                }

                // Code 70 is published as NotifyWasKickOutGameEvent, which reports a different
                // EventType from the plain stand-up event.
                if (handleCode == 70u) {
                    NotifyWasKickOutGameEvent notifyUserExitAConsumer = new NotifyWasKickOutGameEvent(msg.dwUserID, msg.bDeskIndex, msg.bDeskStation, msg.bUserState, handleCode);
                    ModuleContent.PushEvent(notifyUserExitAConsumer);
                }
                else {
                    HNRoomUserUpEvent userUpEvent = new HNRoomUserUpEvent(msg.dwUserID, msg.bDeskIndex, msg.bDeskStation, msg.bUserState, handleCode);
                    ModuleContent.PushEvent(userUpEvent);
                }
            }

        }
		//用户坐下
		void UserSitListen (IProtocol package) {
            uint MainID = package.MainID;
            uint AssID = package.AssID;
            uint handleCode = package.HandleCode;

            byte[] data = package.GetData();
            int dataSize = data.Length;
            // Codes 50, 69 and 71 are treated as successful sits. Any other code raises
            // HNRoomUserSitEvent with bSuccess false and the code in errCode.
            if (handleCode == 50u || handleCode == 69u || handleCode == 71u) {
                MSG_GR_R_UserSit msg = new MSG_GR_R_UserSit();
			    if (!HNNetToolKit.Instance.AssertSize(dataSize,msg.GetType())) {
				    return;
			    }
			    msg = (MSG_GR_R_UserSit)HNNetToolKit.Instance.BytesToStruct (data, msg.GetType ());
			    int id = msg.dwUserID;
			    if ( id == gameController.UserContent.Detail.UserID) {
                    string tip = string.Format("自己已经坐下:座位号 {0} 逻辑座位好 {1} 玩家状态 {2}",msg.bDeskIndex,msg.bDeskStation,msg.bUserState);
				    gameController.PrintMsg(tip);

                    UserInterface.UserInfo userInfo = gameController.UserContent.Detail;
                    userInfo.DeskNo = msg.bDeskIndex;
                    userInfo.LogicSeat = msg.bDeskStation;
                    userInfo.State = (UserState)msg.bUserState;
				    // Except for code 71, sitting moves RoomState to kLoadingRoom and clears Kick,
				    // so a later stand-up can again start QuitGameScene.
				    if (handleCode != 71u) {
					    GameController.Status.RoomState = BLMRoomState.kLoadingRoom;
					    userInfo.Kick = false;
				    }
			    }else{
				    string tip = string.Format("玩家{3}经坐下:座位号 {0} 逻辑座位好 {1} 玩家状态 {2}",msg.bDeskIndex,msg.bDeskStation,msg.bUserState,id);
			    }
                RoomPlayer player = PlayerModule.FindUserByID(msg.dwUserID);
                if (player != null) {
                    player.DeskNo = msg.bDeskIndex;
                    player.LogicSeat = msg.bDeskStation;
                    player.UserState = (UserState)msg.bUserState;
                    PlayerModule.OnPlayerEvent(PlayerCommand.Add, player);
                }
                RoomSocket.Instance.UserSitMessageIfAssetConsumer(msg.dwUserID,msg.bDeskIndex,msg.bDeskStation,msg.bUserState);

                HNRoomUserSitEvent userSitEvent = new HNRoomUserSitEvent(msg.dwUserID, msg.bDeskIndex, msg.bDeskStation, msg.bUserState, handleCode);
                ModuleContent.PushEvent(userSitEvent);
            }
            else {
                HNRoomUserSitEvent sitFailedEvent = new HNRoomUserSitEvent(0, 0, 0, 0, 0u);
                sitFailedEvent.bSuccess = false;
                sitFailedEvent.errCode = handleCode;
                ModuleContent.PushEvent(sitFailedEvent);
            }
        }
        #endregion
        #region game

        /// <summary>
		/// 开始游戏
		/// </summary>
		public bool LaunchGame(){
			// Stops background asset downloads, points the game list adapter at the room socket
			// and loads the game named by nameId. Without a target room nothing happens and it
			// returns false.
			if(_EnterRoomInfo != null){
                AssetsManager.AssetAutoDown.Instance.StopAutoDown();
				HNSingleton<ClientPlat.GameListAdapter>.Instance.SetSocketSevice ( ClientPlat.RoomSocket.Instance );
                RuningLeveName = _EnterRoomInfo.nameId.ToString ();
				gameController.OnHallRoomToGame ( RuningLeveName );
				return true;
			}
		
			return false;
		}


        public void QuitPlayGame(CallBack ExitCall,BLMGameRunState nextState = BLMGameRunState.InRoom){
			// Acts only while in a game that LaunchGame started; otherwise the callback is dropped
			// without being stored.
			if ( GameController.Status.RunningState != BLMGameRunState.InGame || string.IsNullOrEmpty(RuningLeveName)) {
				return;
			}
			//开始通知退出游戏
			TextTipView.Instance.ShowTip ( "正在退出游戏..",10f );
			_NextState = nextState;
			_ExitCall = ExitCall;
			// When connected and not kicked, the server is asked to stand the user up, and
			// QuitGameScene runs later from UserUpListen. Otherwise the local seat is reset and
			// the scene is left at once.
			if (!gameController.UserContent.Detail.Kick && RoomSocket.Instance.ConnectState  ) {
				LeaveRoom ();
			}
			else {
				UserInterface.UserInfo userInfo = gameController.UserContent.Detail;
				userInfo.DeskNo = 0;
				userInfo.LogicSeat = 255;
				userInfo.State = UserState.USER_NO_STATE;
				QuitGameScene ();
			}

			
		}

		public void QuitGameScene()
		{


			// Without an exit callback nothing is torn down. The callback is cleared even when it
			// throws, so it runs at most once.
			if (_ExitCall != null) {
				ShowMsg ( "开始执行游戏清理工作");
				try {
					_ExitCall ();
					_ExitCall = null;
				}
				catch(System.Exception ex) {
					Debug.LogException(ex);
					_ExitCall = null;
				}
			} else {
				ShowMsg ( "未设置游戏清理回调");
				return;
			}
			ShowMsg ( "切换场景到大厅");
			//开始切换回大厅
			TextTipView.Instance.Hide ();
			// State, target room, players and socket are reset before the scene switch, and
			// OnGameToHallRoom reads RuningLeveName before it is cleared.
			GameController.Status.RoomState = BLMRoomState.kUnConnect;
			_EnterRoomInfo = null;
            PlayerModule.Clear();
			CloseRoomSocket ();
			gameController.OnGameToHallRoom ( RuningLeveName,_NextState);
			RuningLeveName = string.Empty;
			gameController.UserContent.Detail.Kick = false;

		}

		#endregion

	}
}
