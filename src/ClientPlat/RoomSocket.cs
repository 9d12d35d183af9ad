/*
 * Keeps the one connection to a game room server and serves as the socket the games talk through.
 * OpenRoom fills ConnectDetail from a room, ends any open connection and connects; connection and
 * logon results go out as HNHallConnectEvent carrying this socket's type. Outgoing helpers wrap
 * SendData with fixed main and assistant IDs, while Init registers handlers that decode
 * game-frame, game-notify, room and user-cut packets and call the current consumer. The consumer
 * is shared between the caller's thread and the receive thread, so each handler reads it once into
 * a local and drops the packet when none is set.
 */
using System;
using Common;
using GameAdapter;
using RoomInterface;
using ShareData;
using Tools;

namespace ClientPlat
{
    /// <summary>
    /// 房间连接: the room server connection, the games' ISocketSevice. Room-frame packets are
    /// handed to the game logic set with SetConsumercs (on the receive thread).
    /// Ids used here (the servers stand-in answers them):
    ///   150 game frame: 1 game info (C->S no payload; S->C MSG_GM_S_GameInfo), 2 game station
    ///       (S->C, the game's struct), 3 force quit (both ways), 4 talk (MSG_GR_RS_NormalTalk +
    ///       text, both ways), 5 agree (MSG_GR_S_UserAgree, both ways), 6 bank (S->C)
    ///   180 game notify: every AssID is the game's own message
    ///   102 user action: 1 stand up, 3 sit at desk/seat (MSG_GR_S_UserSit), 4 user cut (S->C int
    ///       user id), 27 quick sit (RoomContent.RequestQuickSit)
    ///   103 room: 1 game begin, 2 game end (S->C one byte desk no), 3 kicked (S->C)
    ///   104 match: 1 join, 2 cancel (C->S no payload)
    /// </summary>
    public class RoomSocket : PlatSocketTemplate, ISocketSevice
    {
        /// <summary>
        /// Game-frame main ID; the assistant IDs after it pick the frame action, and
        /// GameFrameListen switches on them for incoming packets.
        /// </summary>
        public const uint MDM_GM_GAME_FRAME = 150;
        public const uint ASS_GM_GAME_INFO = 1;
        public const uint ASS_GM_GAME_STATION = 2;
        public const uint ASS_GM_FORCE_QUIT = 3;
        public const uint ASS_GM_NORMAL_TALK = 4;
        public const uint ASS_GM_AGREE_GAME = 5;
        public const uint ASS_GM_GAME_BANK = 6;

        /// <summary>
        /// Game-notify main ID: incoming packets go to the consumer whole, and the one- and
        /// two-argument SendGameData overloads send under it.
        /// </summary>
        public const uint MDM_GM_GAME_NOTIFY = 180;

        /// <summary>
        /// User-action main ID; only ASS_GR_USER_CUT is registered for incoming packets here, while
        /// ASS_GR_USER_UP and ASS_GR_USER_SIT_AT are sent by SendUp and SendSit.
        /// </summary>
        public const uint MDM_GR_USER_ACTION = 102;
        public const uint ASS_GR_USER_UP = 1;
        public const uint ASS_GR_USER_SIT_AT = 3;
        public const uint ASS_GR_USER_CUT = 4;

        public const uint MDM_GR_ROOM = 103;
        public const uint ASS_GR_GAME_BEGIN = 1;
        public const uint ASS_GR_GAME_END = 2;
        public const uint ASS_GR_KICK = 3;

        public const uint MDM_GR_MATCH = 104;
        public const uint ASS_GR_MATCH_JOIN = 1;
        public const uint ASS_GR_MATCH_CANCEL = 2;

        /// <summary>
        /// Created lazily by Instance and dropped by Free; the check in Instance is not locked, so
        /// first access has to come from a single thread.
        /// </summary>
        private static RoomSocket instance = null;

        /// <summary>
        /// Volatile so a SetConsumercs or ClearConsumercs on one thread is seen by handlers on the
        /// receive thread; handlers copy it to a local so a clear between their null check and
        /// their call cannot reach them.
        /// </summary>
        private volatile ISocetConsumercs consumer;

        private RoomSocket()
            : base(HNSocketType.Room)
        {
            Priority = 2;
        }

        public static RoomSocket Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new RoomSocket();
                }
                return instance;
            }
        }

        /// <summary>
        /// Destroys the socket and forgets it, so the next Instance access builds a new one;
        /// nothing happens when none exists.
        /// </summary>
        public static void Free()
        {
            if (instance != null)
            {
                HNLogger.Log("清理房间连接", "RoomSocket", "Free");
                instance.DestroySelf();
                instance = null;
            }
        }

        /// <summary>
        /// 要连接的房间
        /// </summary>
        public RoomConnect ConnectDetail { get; set; }

        /// <summary>
        /// Room whose RoomRule bits IsQueueGame and IsNoCheat test; both read false while it is
        /// null.
        /// </summary>
        public IRoomInfo SelectedRoom { get; set; }

        /// <summary>
        /// The last close came from CloseRoom, not from the network.
        /// </summary>
        public bool CloseSelf { get; private set; }

        public bool IsQueueGame
        {
            // Plain bit test: whatever other rule bits are set, the result is true exactly when
            // the queue bit is among them.
            get { return SelectedRoom != null && (SelectedRoom.RoomRule & HNRoomRuleUtis.GRR_QUEUE_GAME) != 0; }
        }

        public bool IsNoCheat
        {
            get { return SelectedRoom != null && (SelectedRoom.RoomRule & HNRoomRuleUtis.GRR_NOCHEAT) != 0; }
        }

        /// <summary>
        /// Runs base setup first, then registers handlers: main IDs 150, 180 and 103 take every
        /// assistant ID, while 102 takes only assistant ID 4, so other user-action replies are not
        /// handled by this class.
        /// </summary>
        protected override void Init()
        {
            base.Init();
            AddProcess(MDM_GM_GAME_FRAME, GameFrameListen);
            AddProcess(MDM_GM_GAME_NOTIFY, GameNotifyListen);
            AddProcess(MDM_GR_ROOM, RoomListen);
            AddProcess(MDM_GR_USER_ACTION, ASS_GR_USER_CUT, UserCutListen);
        }

        #region 连接
        /// <summary>
        /// Connects to ConnectDetail (ending an open connection first, unreported).
        /// </summary>
        public void OpenRoom()
        {
            // Without a target nothing is closed or changed; the call only logs and returns.
            if (ConnectDetail == null)
            {
                HNLogger.ErrorInfo("ConnectDetail==null", "RoomSocket", "OpenRoom");
                return;
            }
            // The old connection is closed before CloseSelf is cleared, so the new connection
            // starts out as not closed by the player.
            Close(false);
            CloseSelf = false;
            SetSeverAddress(ConnectDetail.ip, ConnectDetail.port);
            ConnectSever();
        }

        /// <summary>
        /// Builds ConnectDetail from the room's IDs, address and name, casting the unsigned values
        /// to int, and records the room in SelectedRoom before connecting.
        /// </summary>
        public void OpenRoom(IRoomInfo room)
        {
            SelectedRoom = room;
            RoomConnect connect = new RoomConnect();
            connect.roomId = (int)room.RoomID;
            connect.nameId = (int)room.NameID;
            connect.ip = room.ServiceIP;
            connect.port = (int)room.ServicePort;
            connect.roomName = room.RoomName;
            ConnectDetail = connect;
            OpenRoom();
        }

        /// <summary>
        /// Reuses the last ConnectDetail, so it reconnects to the same room; SelectedRoom stays as
        /// it was.
        /// </summary>
        public void ReConnect()
        {
            OpenRoom();
        }

        public void CloseRoom()
        {
            // Set before Close so anything that runs while closing already sees the close as the
            // player's own.
            CloseSelf = true;
            Close();
        }

        /// <summary>
        /// A failed or lost connection is told at once; a made one only once the server's hello
        /// (1,3) has set the check code (LoginSeverState), so the listeners' logon carries it.
        /// </summary>
        protected override void ConnectedSeverState(bool State)
        {
            base.ConnectedSeverState(State);
            if (!State)
            {
                // A failed or lost connection also reports a failed logon, so listeners get one
                // HNHallConnectEvent with ConnectState false.
                LoginSeverState(false);
            }
        }

        protected override void LoginSeverState(bool State)
        {
            base.LoginSeverState(State);
            // The event carries this socket's Type so listeners can tell the room connection from
            // the others.
            HallEvent.HNHallConnectEvent evt = new HallEvent.HNHallConnectEvent();
            evt.ConnectState = State;
            evt.Type = Type;
            PushEvent(evt);
        }
        #endregion

        #region ISocketSevice
        /// <summary>
        /// Replaces any earlier consumer; packets handled after this go to the new one.
        /// </summary>
        public void SetConsumercs(ISocetConsumercs consumer)
        {
            this.consumer = consumer;
        }

        public void ClearConsumercs()
        {
            consumer = null;
        }

        public ISocetConsumercs GetConsumercs()
        {
            return consumer;
        }

        /// <summary>
        /// Sends only a header under the game-notify main ID, with no body.
        /// </summary>
        public void SendGameData(uint AssID)
        {
            SendData(MDM_GM_GAME_NOTIFY, AssID);
        }

        public void SendGameData(uint AssID, object structobject)
        {
            SendData(MDM_GM_GAME_NOTIFY, AssID, structobject);
        }

        /// <summary>
        /// Lets a game send under any main ID instead of game notify.
        /// </summary>
        public void SendGameData(uint mainID, uint AssID, object structobject)
        {
            SendData(mainID, AssID, structobject);
        }

        public void SendGameInfo()
        {
            SendData(MDM_GM_GAME_FRAME, ASS_GM_GAME_INFO);
        }

        public void SendUserAgree(int bDeskNO, int bDeskStation, bool bAgreeGame)
        {
            // Each int is cut to one byte, so values above 255 wrap: a desk number of 300 goes out
            // as 44. The bool becomes 1 or 0.
            MSG_GR_S_UserAgree msg = new MSG_GR_S_UserAgree();
            msg.bDeskNO = (byte)bDeskNO;
            msg.bDeskStation = (byte)bDeskStation;
            msg.bAgreeGame = (byte)(bAgreeGame ? 1 : 0);
            SendData(MDM_GM_GAME_FRAME, ASS_GM_AGREE_GAME, msg);
        }

        public void SendForceQuit()
        {
            SendData(MDM_GM_GAME_FRAME, ASS_GM_FORCE_QUIT);
        }

        public void SendUp()
        {
            SendData(MDM_GR_USER_ACTION, ASS_GR_USER_UP);
        }

        /// <summary>
        /// Hands the request to the room content, which builds and sends the quick-sit packet.
        /// </summary>
        public void RequestQuickSit(int LogicSeat = 255)
        {
            GameController.Instance.RoomContent.RequestQuickSit(LogicSeat);
        }

        /// <summary>
        /// 排队坐下: the server seats the player (a quick sit with no seat).
        /// </summary>
        public void RequestQueueSit()
        {
            RequestQuickSit(255);
        }

        public void SendSit(int deskNo, int logicSeat)
        {
            // Desk and seat are cut to single bytes, as in SendUserAgree.
            MSG_GR_S_UserSit msg = new MSG_GR_S_UserSit();
            msg.bDeskIndex = (byte)deskNo;
            msg.bDeskStation = (byte)logicSeat;
            SendData(MDM_GR_USER_ACTION, ASS_GR_USER_SIT_AT, msg);
        }

        public void SendChatMessage(string msg, int TargetId = -1, int DefaultIndex = 0, bool inGame = true)
        {
            // A null message is sent as empty text. iLength is the GB2312 byte count, not the
            // character count: two Chinese characters give 4 bytes, so the body is the 16-byte
            // head plus 4 bytes.
            byte[] text = HNNetToolKit.Instance.Gb2312.GetBytes(msg ?? string.Empty);
            MSG_GR_RS_NormalTalk talk = new MSG_GR_RS_NormalTalk();
            talk.iTargetID = TargetId;
            talk.iDefaultIndex = DefaultIndex;
            talk.iLength = text.Length;
            byte[] head = HNNetToolKit.Instance.StructToBytes(talk);
            byte[] data = new byte[head.Length + text.Length];
            Buffer.BlockCopy(head, 0, data, 0, head.Length);
            Buffer.BlockCopy(text, 0, data, head.Length, text.Length);
            SendData(MDM_GM_GAME_FRAME, ASS_GM_NORMAL_TALK, data);
        }

        /// <summary>
        /// Join and cancel send a bare header with no body.
        /// </summary>
        public void RequestJoinMatch()
        {
            SendData(MDM_GR_MATCH, ASS_GR_MATCH_JOIN);
        }

        public void RequestCancleMatch()
        {
            SendData(MDM_GR_MATCH, ASS_GR_MATCH_CANCEL);
        }
        #endregion

        #region 转给游戏
        public void UserSitMessageIfAssetConsumer(int UserID, int DeskNo, int LogicSeat, int UserState)
        {
            // Forwards seat changes the room side reports to the game; with no consumer the call
            // does nothing.
            ISocetConsumercs current = consumer;
            if (current != null)
            {
                current.OnUserSitMessage(UserID, DeskNo, LogicSeat, UserState);
            }
        }

        public void UserUpMessageIfAssetConsumer(int UserID, int DeskNo, int LogicSeat, int UserState)
        {
            ISocetConsumercs current = consumer;
            if (current != null)
            {
                current.OnUserUpMessage(UserID, DeskNo, LogicSeat, UserState);
            }
        }

        /// <summary>
        /// Frame packets arriving while no game is attached are dropped, and unknown assistant IDs
        /// are ignored.
        /// </summary>
        private void GameFrameListen(IProtocol package)
        {
            ISocetConsumercs current = consumer;
            if (current == null)
            {
                return;
            }
            byte[] data = package.GetData();
            switch (package.AssID)
            {
                case ASS_GM_GAME_INFO:
                    {
                        // The body is the 3-byte head plus the 256-byte message array, which is
                        // turned into a string before the game sees it.
                        MSG_GM_S_GameInfo info = (MSG_GM_S_GameInfo)HNNetToolKit.Instance.BytesToStruct(data, typeof(MSG_GM_S_GameInfo));
                        string message = HNNetToolKit.Instance.SbyteArrayToString(info.szMessage);
                        current.OnGameInfoMessage(info.bGameStation, info.bWaitTime, info.bWatchOther, message);
                        break;
                    }
                case ASS_GM_GAME_STATION:
                    // The station body is game-specific, so the raw bytes are passed on for the
                    // game to decode.
                    current.OnGameStationMessage(data);
                    break;
                case ASS_GM_FORCE_QUIT:
                    current.OnGameQuitMessage();
                    break;
                case ASS_GM_NORMAL_TALK:
                    {
                        MSG_GR_RS_NormalTalk talk = (MSG_GR_RS_NormalTalk)HNNetToolKit.Instance.BytesToStruct(data, typeof(MSG_GR_RS_NormalTalk));
                        int headSize = HNNetToolKit.Instance.ObjectSize(typeof(MSG_GR_RS_NormalTalk));
                        // Text length is clamped to what the packet holds: a 20-byte body with
                        // iLength 10 leaves 4 bytes after the 16-byte head, so 4 are read; a body
                        // shorter than the head gives length 0 at an offset at the end, so the
                        // text is empty.
                        int length = Math.Max(0, Math.Min(talk.iLength, data.Length - headSize));
                        string text = HNNetToolKit.Instance.Gb2312.GetString(data, Math.Min(headSize, data.Length), length);
                        // The game gets both the decoded chat and the raw package.
                        current.OnUserChatMessage(talk.iSendID, talk.iTargetID, text);
                        current.OnGameChatMessage(package);
                        break;
                    }
                case ASS_GM_AGREE_GAME:
                    {
                        MSG_GR_S_UserAgree agree = (MSG_GR_S_UserAgree)HNNetToolKit.Instance.BytesToStruct(data, typeof(MSG_GR_S_UserAgree));
                        // Agreement is forwarded only to consumers that are GameLogicBase; others
                        // never see it.
                        GameLogicBase logic = current as GameLogicBase;
                        if (logic != null)
                        {
                            logic.OnUserAgreeMessage(agree.bDeskNO, agree.bDeskStation, agree.bAgreeGame != 0);
                        }
                        break;
                    }
                case ASS_GM_GAME_BANK:
                    current.OnGameBankMessage(package);
                    break;
            }
        }

        private void GameNotifyListen(IProtocol package)
        {
            ISocetConsumercs current = consumer;
            if (current != null)
            {
                // Notify bodies are the game's own messages, so the package goes on whole.
                current.OnGameNotifyMessage(package);
            }
        }

        private void RoomListen(IProtocol package)
        {
            ISocetConsumercs current = consumer;
            if (current == null)
            {
                return;
            }
            byte[] data = package.GetData();
            // Begin and end take the desk number from the first byte; an empty body gives desk 0.
            byte deskNo = data.Length > 0 ? data[0] : (byte)0;
            switch (package.AssID)
            {
                case ASS_GR_GAME_BEGIN:
                    // OnGameStartMessage runs first, then GameLogicBase consumers also get
                    // OnGameBeginMessage.
                    current.OnGameStartMessage(deskNo);
                    GameLogicBase logic = current as GameLogicBase;
                    if (logic != null)
                    {
                        logic.OnGameBeginMessage();
                    }
                    break;
                case ASS_GR_GAME_END:
                    current.OnGameEndMessage(deskNo);
                    break;
                case ASS_GR_KICK:
                    // The kick package is passed on whole.
                    current.OnKickPlayerMessage(package);
                    break;
            }
        }

        private void UserCutListen(IProtocol package)
        {
            // Only GameLogicBase consumers hear of a cut user.
            GameLogicBase logic = consumer as GameLogicBase;
            byte[] data = package.GetData();
            if (logic != null && data.Length >= 4)
            {
                // The first four bytes are read in machine byte order, little-endian on usual
                // targets: 0x39 0x30 0x00 0x00 gives user 12345. A body under four bytes is
                // ignored.
                logic.OnUserCutMessage(BitConverter.ToInt32(data, 0));
            }
        }
        #endregion

        public override void DestroySelf()
        {
            // The consumer is cleared before the base teardown, so no packet reaches a game while
            // the socket shuts down.
            consumer = null;
            base.DestroySelf();
        }
    }
}
