/*
 * Drives a game-master panel through a chain of socket requests and replies. Start asks the
 * platform socket for the game list; each partial reply upserts one game, and the end marker
 * rebuilds the game buttons on the main thread. Picking a game shows cached rooms or requests
 * them. LoginRoom opens or reuses the room socket, a room connect event triggers the room logon,
 * and a completed logon requests the table count and then the player batches. An end code on the
 * player stream raises InitDeskListUIEvent for the table UI. selectGame and selectRoom must be set
 * before the room steps run.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

using RoomInterface;

using EventHandleModel;
using ClientPlat;
using Common;
using Tools;
using System.Runtime.InteropServices;

namespace GameMaster
{
    public class GMManager : MonoBehaviour
    {
        /// <summary>
        /// Cache of games from partial list replies, kept unique by gameId; cleared only by
        /// ButtonGameRefresh.
        /// </summary>
        public List<GameInfo> gameInfoList;
        /// <summary>
        /// Cache of rooms for all games seen so far, kept unique by roomId; the entries for one
        /// game are selected by gameId.
        /// </summary>
        public List<RoomInfo> roomInfoList;

        /// <summary>
        /// Set by GameItem and by room selection; read when naming the room in log lines and in
        /// InitDeskListUIEvent, so the login and player-list steps need both values set.
        /// </summary>
        public GameInfo selectGame;
        public RoomInfo selectRoom;

        public Transform gameTemplate;
        public Transform roomTemplate;

        public int tableCount;
        public int perTablePlayerCount;

        /// <summary>
        /// Recreated by RequestRoomTables, so each room login starts with an empty player list that
        /// later batches add to.
        /// </summary>
        public List<PlayInfo> playerInfo;

        void OnEnable()
        {
            // These UI entries are used as clone templates; the list-refresh loops keep the first
            // child of the parent, so each template must stay child 0 of its content object.
            gameTemplate = transform.FindChild("GameList/Viewport/Content/Text");
            roomTemplate = transform.FindChild("RoomList/Viewport/Content/Text");

            if(gameInfoList == null)
            {
                gameInfoList = new List<GameInfo>();
            }

            if(roomInfoList == null)
            {
                roomInfoList = new List<RoomInfo>();
            }

            // The handlers added here must match the RemoveProcess calls in OnDisable by main and
            // sub id.
            PlatFormSocket.Instance.AddProcess(155u, 2u, RecvGameList);
            PlatFormSocket.Instance.AddProcess(155u, 3u, RecvRoomList);

            // Added as a permanent listener, and removed with the matching permanent call in
            // OnDisable.
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListenerPermanently(HallEvent.HNHallEventID.Hall_Connect_Event, OnConnectEvent);
            RoomSocket.Instance.AddProcess(100u, OnLoginListen);
            RoomSocket.Instance.AddProcess(190u, 1u, OnTableInfoListen);
            RoomSocket.Instance.AddProcess(190u, 2u, OnPlayerInfoListen);
        }

        void OnDisable()
        {
            PlatFormSocket.Instance.RemoveProcess(155u, 2u);
            PlatFormSocket.Instance.RemoveProcess(155u, 3u);
            RoomSocket.Instance.RemoveProcess(100u);
            RoomSocket.Instance.RemoveProcess(190u, 1u);
            RoomSocket.Instance.RemoveProcess(190u, 2u);

            // The socket handlers have already been removed at this point; only the event-center
            // removal is skipped when its singleton is null.
            if(HNBehaviourSingleton<EventCenter>.Instance == null)
            {
                return;
            }
            HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListenerPermanently(HallEvent.HNHallEventID.Hall_Connect_Event, OnConnectEvent);
        }

        void Start ()
        {
            RequestGameInfoList();
        }

        /// <summary>
        /// 请求游戏列表信息
        /// </summary>
        public void RequestGameInfoList()
        {
            PlatFormSocket.Instance.SendData(155u, 2u);
        }

        /// <summary>
        /// 接收服务器回传的游戏信息
        /// </summary>
        /// <param name="package"></param>
        void RecvGameList(IProtocol package)
        {
            uint mainID = package.MainID;
            uint assID = package.AssID;
            uint handleCode = package.HandleCode;
            byte[] msgData = package.GetData();
            // Every reply with the partial-list code carries one game; any other handle code marks
            // the end of the list.
            if(handleCode == LoginErrorCode.ERR_GP_LIST_PART)
            {
                MSG_GP_SC_GameNameInfo recvValue = new MSG_GP_SC_GameNameInfo();
                recvValue = (MSG_GP_SC_GameNameInfo)HNNetToolKit.Instance.BytesToStruct(msgData, recvValue.GetType()); 
                bool isHad = false;

                // The loop does not stop at a match, so every entry with the same gameId is
                // replaced; new games go to the end.
                for (int i = 0; i < gameInfoList.Count; i++)
                {
                    if (gameInfoList[i].gameId == recvValue.uNameID)
                    {
                        isHad = true;
                        gameInfoList[i] = new GameInfo(recvValue);
                    }
                }
                if (!isHad)
                {
                    gameInfoList.Add(new GameInfo(recvValue));
                }
            }
            else
            {
                // The rebuild runs through Loom because it touches Unity objects.
                Loom.DispatchToMainThread(RefreshGameList);
            }
           
        }

        /// <summary>
        /// 请求房间列表
        /// </summary>
        /// <param name="gameId"></param>
        public void RequestRoomInfoList(int gameId)
        {
            MSG_GP_CS_GETGameRoom info = new MSG_GP_CS_GETGameRoom();
            info.uNameID = (uint)gameId;

            PlatFormSocket.Instance.SendData(155u, 3u, info);
        }

        /// <summary>
        /// 接收服务器回传的房间信息
        /// </summary>
        /// <param name="package"></param>
        void RecvRoomList(IProtocol package)
        {
            uint mainID = package.MainID;
            uint assID = package.AssID;
            uint handleCode = package.HandleCode;
            byte[] msgData = package.GetData();

            // Same protocol as the game list: one room per partial reply, any other code ends the
            // list.
            if (handleCode == LoginErrorCode.ERR_GP_LIST_PART)
            {
                MSG_GP_SC_GameRoomInfo recvValue = new MSG_GP_SC_GameRoomInfo();
                recvValue = (MSG_GP_SC_GameRoomInfo)HNNetToolKit.Instance.BytesToStruct(msgData, recvValue.GetType());
                bool isHad = false;

                for (int i = 0; i < roomInfoList.Count; i++)
                {
                    if (roomInfoList[i].roomId == recvValue.roomid)
                    {
                        isHad = true;
                        roomInfoList[i] = new RoomInfo(recvValue);
                    }
                }
                if (!isHad)
                {
                    roomInfoList.Add(new RoomInfo(recvValue));
                }
            }else
            {
                GMLog.Log("获取列表完毕,进行刷新数据");
                // Shows only the rooms of the game that is selected when the end marker arrives.
                Loom.DispatchToMainThread(RoomListReceived);
            }
        }

        /// <summary>
        /// 大厅连接房间的时间监听
        /// </summary>
        /// <param name="evt"></param>
        void OnConnectEvent(IEvent evt)
        {
            // Hall-socket events are ignored; only room-socket events drive the logon.
            HallEvent.HNHallConnectEvent connectEvent = evt as HallEvent.HNHallConnectEvent;
            if (connectEvent.Type == HNSocketType.Hall)
            {
                return;
            }
            else if (connectEvent.Type == HNSocketType.Room)
            {
                if (connectEvent.ConnectState)
                {
                    GMLog.Log("房间连接成功");
                    // The logon is sent on every successful room connection, so a reconnect
                    // repeats it.
                    LoginRoomSocket();
                }
                else
                {
                    GMLog.Log("房间连接断开");
                }
                
            }
        }

        /// <summary>
        /// 登录房间
        /// </summary>
        void LoginRoomSocket()
        {
            Login login = InstanceManager.Login;
            MSG_GR_S_RoomLogon roomLogin = new MSG_GR_S_RoomLogon();
            roomLogin.dwUserID = login.dwuserId;
            // The stored password is copied into the fixed sbyte buffer of the logon message; the
            // session code is assigned directly.
            Content.Utils.CopyStringToSbyte(login.password, ref roomLogin.szMD5Pass);
            roomLogin.szSessionCode = login.sessionCode;
            RoomSocket.Instance.SendData(100u, 24u, roomLogin);
        }

        /// <summary>
        /// 监听返回结果
        /// </summary>
        /// <param name="package"></param>
        void OnLoginListen(IProtocol package)
        {
            uint mainID = package.MainID;
            uint assID = package.AssID;
            uint handleCode = package.HandleCode;
            byte[] msgData = package.GetData();

            // Sub ids 2 and 3 are only logged; sub id 4 marks the end of logon and starts the
            // table request.
            switch (assID)
            {
                case 2:
                    GMLog.Log(string.Format("登录{0} {1}成功", selectGame.gameName,GetNameByType(selectRoom.RoomLevelType)));
                    break;
                case 3:
                    GMLog.Log(string.Format("登录{0} {1}失败",selectGame.gameName, GetNameByType(selectRoom.RoomLevelType)));
                    break;
                case 4:
                    GMLog.Log(string.Format("登录{0} {1}完成", selectGame.gameName, GetNameByType(selectRoom.RoomLevelType)));
                    RequestRoomTables();
                    break;
            }
        }

        /// <summary>
        /// 请求房间桌子数量
        /// </summary>
        public void RequestRoomTables()
        {
            // Resets the counts and player list before asking, so the later handlers fill fresh
            // state.
            tableCount = 0;
            playerInfo = new List<PlayInfo>();
            RoomSocket.Instance.SendData(190u, 1u, 0);
        }

        /// <summary>
        /// 监听桌子返回信息
        /// </summary>
        /// <param name="package"></param>
        void OnTableInfoListen(IProtocol package)
        {
            uint mainID = package.MainID;
            uint assID = package.AssID;
            uint handleCode = package.HandleCode;
            byte[] msgData = package.GetData();

            MSG_GM_GP_GetDesks desks = new MSG_GM_GP_GetDesks();
            desks = (MSG_GM_GP_GetDesks)HNNetToolKit.Instance.BytesToStruct(msgData, desks.GetType());
            tableCount = desks.iDeskNum;
            perTablePlayerCount = desks.iDeskPlayer;

            GMLog.Log("收到桌子数量:" + tableCount);
            // Player data is requested only after the table reply arrives, which gives the order
            // tables, then players.
            RequestRoomUsers();
        }

        /// <summary>
        /// 请求玩家信息
        /// </summary>
        public void RequestRoomUsers()
        {
            GMLog.Log("开始请求房间玩家");
            RoomSocket.Instance.SendData(190u, 2u, 0);    
        }

        /// <summary>
        /// 接收玩家信息
        /// </summary>
        /// <param name="package"></param>
        void OnPlayerInfoListen(IProtocol package)
        {
            uint mainID = package.MainID;
            uint assID = package.AssID;
            uint handleCode = package.HandleCode;
            byte[] msgData = package.GetData();
            // Handle code 10 ends the player stream; batches that arrived before it are already in
            // playerInfo.
            if (handleCode == 10u)
            {
                string roomName = selectGame.gameName + " " + GetNameByType(selectRoom.RoomLevelType);
                InitDeskListUIEvent eve = new InitDeskListUIEvent();
                eve.roomName = roomName;
                HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(eve);
                //结束监听
                return;
            }

            MSG_GM_GP_PlayerList list = new MSG_GM_GP_PlayerList();
            list = (MSG_GM_GP_PlayerList)HNNetToolKit.Instance.BytesToStruct(msgData, list.GetType());

            // Each batch holds up to 20 slots in parallel arrays; a zero user id ends the scan for
            // this batch.
            for(int i = 0; i < 20;i++)
            {
                if(list.iUserID[i] != 0)
                {
                    PlayInfo info = new PlayInfo();
                    info.userId = list.iUserID[i];
                    // 1200 name bytes divided over 20 slots gives 60 bytes per name, so slot 3
                    // reads bytes 180 through 239.
                    sbyte[] nameSlot = new sbyte[list.iUserName.Length / 20];
                    System.Array.Copy(list.iUserName, i * nameSlot.Length, nameSlot, 0, nameSlot.Length);
                    info.userName = HNNetToolKit.Instance.SbyteArrayToString(nameSlot);
                    info.beginMoney = list.i64InitGameMoney[i];
                    info.currentMoney = list.i64CurrentGameMoney[i];
                    info.onLineTime = list.iOnlineTime[i];
                    info.tableIndex = list.byDeskIndex[i];
                    info.posIndex = list.byPosIndex[i];
                    // Any nonzero isRoot byte marks a robot.
                    info.isRobot = list.isRoot[i] == 0?false:true;
                    playerInfo.Add(info);
                    GMLog.Log("获得玩家 " + info.userName + " 信息");
                }else
                {
                    // i equals the number of filled slots before the first empty one; a batch with
                    // all 20 slots filled logs nothing here.
                    GMLog.Log("成功获取" + i + "条数据");
                    break;
                }
            }
        }

        #region UI操作相关
        //UI 操作相关
        
        /// <summary>
        /// 刷新游戏列表
        /// </summary>
        void RefreshGameList()
        {
            // The loop runs down to index 1, so child 0, the template, is kept and every clone is
            // removed.
            int count = gameTemplate.parent.childCount;
            for (int i = count - 1; i > 0; i--)
            {
                // Destroy takes effect at the end of the frame, so the clone is hidden first to
                // vanish at once.
                gameTemplate.parent.GetChild(i).gameObject.SetActive(false);
                Destroy(gameTemplate.parent.GetChild(i).gameObject);
            }
            foreach (GameInfo info in gameInfoList)
            {
                GameObject go = GameObject.Instantiate(gameTemplate.gameObject) as GameObject;
                go.transform.SetParent(gameTemplate.transform.parent);
                // Reset after reparenting so each clone keeps unit scale under the list.
                go.transform.localScale = Vector3.one;
                go.SetActive(true);
                SetGameInfo(go, info);
            }
        }

        /// <summary>
        /// 设置游戏信息
        /// </summary>
        /// <param name="go"></param>
        /// <param name="info"></param>
        void SetGameInfo(GameObject go,GameInfo info)
        {
            // The object name takes the game id, and the attached GameItem keeps the full info for
            // selection.
            go.name = info.gameId.ToString();
            go.GetComponent<Text>().text = info.gameName;
            Toggle toggle = go.GetComponent<Toggle>();
            // Each rebuilt entry starts unselected, so GameItem sees a fresh selection on the next
            // click.
            toggle.isOn = false;
            GameItem item = go.GetComponent<GameItem>();
            item.info = info;
        }

        /// <summary>
        /// 选中游戏，提取房间信息
        /// </summary>
        public void RoomInfoRefresh()
        {
            // Requires selectGame. When no cached room matches, the server is asked and
            // RecvRoomList shows the received rooms once its list ends.
            List<RoomInfo> infoList = roomInfoList.FindAll((info) =>
                {
                    if (info.gameId == selectGame.gameId)
                    {
                        return true;
                    }
                    return false;
                });

            if (infoList == null || infoList.Count == 0)
            {
                GMLog.Log("房间列表为空");
                GMLog.Log("向服务器请求数据");
                RequestRoomInfoList(selectGame.gameId);
            }
            else
            {
                RefreshRoomListUI(infoList);
            }
        }

        /// <summary>
        /// Shows the rooms of the selected game after a server reply, without asking again.
        /// </summary>
        void RoomListReceived()
        {
            // Filters the cache again, without the server request that RoomInfoRefresh makes when
            // nothing matches.
            RefreshRoomListUI(roomInfoList.FindAll((info) => info.gameId == selectGame.gameId));
        }

        /// <summary>
        /// 刷新房间列表
        /// </summary>
        void RefreshRoomListUI(List<RoomInfo> roomInfos)
        {
            // Same clear-and-clone pattern as RefreshGameList; an empty list leaves only the
            // hidden template.
            int count = roomTemplate.parent.childCount;
            for (int i = count - 1; i > 0; i--)
            {
                roomTemplate.parent.GetChild(i).gameObject.SetActive(false);
                Destroy(roomTemplate.parent.GetChild(i).gameObject);
            }
            foreach (RoomInfo info in roomInfos)
            {
                GameObject go = GameObject.Instantiate(roomTemplate.gameObject) as GameObject;
                go.transform.SetParent(roomTemplate.transform.parent);
                go.transform.localScale = Vector3.one;
                go.SetActive(true);
                SetRoomInfo(go, info);
            }
        }

        /// <summary>
        /// 设置房间信息
        /// </summary>
        /// <param name="go"></param>
        /// <param name="info"></param>
        void SetRoomInfo(GameObject go, RoomInfo info)
        {
            go.GetComponent<RoomItem>().info = info;
            go.name = info.roomId.ToString();
            go.GetComponent<Text>().text = GetNameByType(info.RoomLevelType);
        }

        /// <summary>
        /// 连接房间
        /// </summary>
        public void LoginRoom()
        {
            // Both selections are required because the logon log lines and the room-name event
            // read them.
            if(selectGame == null)
            {
                GMLog.Log("未选中房间,不能进行连接");
                return;
            }
            if(selectRoom == null)
            {
                GMLog.Log("未选中房间,不能进行连接");
                return;
            }
            // Prevents a second OpenRoom while a connection attempt is still running.
            if(RoomSocket.Instance.isConnecting)
            {
                GMLog.Log("正在连接中，请稍等");
                return;
            }
            // A socket already connected to the selected room's ip and port is reused by sending
            // the logon at once; otherwise the connect details are replaced and the socket is
            // opened again.
            if (RoomSocket.Instance != null && RoomSocket.Instance.ConnectDetail != null && RoomSocket.Instance.ConnectDetail.port == selectRoom.Port && RoomSocket.Instance.ConnectDetail.ip == selectRoom.IPAdress && RoomSocket.Instance.isConnected) { LoginRoomSocket(); return; } RoomConnect roomConnect = new RoomConnect();
            roomConnect.roomId = selectRoom.roomId;
            roomConnect.ip = selectRoom.IPAdress;
            roomConnect.port = selectRoom.Port;
            roomConnect.roomName = selectGame.gameName;

            RoomSocket.Instance.ConnectDetail = roomConnect;
            RoomSocket.Instance.OpenRoom();
            // Success is reported by OnConnectEvent; this coroutine only logs when no connection
            // exists after 3 seconds.
            StartCoroutine(ConectRoomResult());
        }

        IEnumerator ConectRoomResult()
        {
            yield return new WaitForSeconds(3);
            if(!RoomSocket.Instance.isConnected)
            {
                GMLog.Log("连接房间失败,请重试");
            }
        }

        /// <summary>
        /// 刷新游戏列表
        /// </summary>
        public void ButtonGameRefresh()
        {
            GMLog.Log("刷新大厅游戏列表");
            // Clears the selections and both caches first, so the replies rebuild everything from
            // scratch.
            selectGame = null;
            selectRoom = null;
            gameInfoList.Clear();
            roomInfoList.Clear();
            // Passing the just-cleared list leaves the room UI with only its template; the game UI
            // is rebuilt when the new list ends.
            RefreshRoomListUI(roomInfoList);
            RequestGameInfoList();
        }

        /// <summary>
        /// 刷新房间列表
        /// </summary>
        public void ButtonRoomRefresh()
        {
            GMLog.Log("刷新选中游戏房间列表");
            // The room cache is kept, so cached rooms for selectGame are shown without a request;
            // selectGame must be set.
            selectRoom = null;
            RoomInfoRefresh();
        }

        /// <summary>
        /// 通过ID获取房间名称
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        string GetNameByType(int id)
        {
            string name = string.Empty;
            switch (id)
            {
                case 1: name = "初级场"; break;
                case 2: name = "中级场"; break;
                case 3: name = "高级场"; break;
                case 4: name = "大师场"; break;
                // Any level outside 1 to 4, such as 0 or 5, gets the same label as level 1.
                default: name = "初级场"; break;
            }
            return name;
        }

        #endregion
    }

    /// <summary>
    /// Pack = 1 with sequential layout gives four ints in wire order, 16 bytes; iDeskNum and
    /// iDeskPlayer feed tableCount and perTablePlayerCount.
    /// </summary>
    [System.Serializable]
    [StructLayoutAttribute(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public class MSG_GM_GP_GetDesks
    {
        public int iGameNameID;
        public int iDeskType;
        public int iDeskNum;
        public int iDeskPlayer;
    }


    // 返回指定桌子的玩家信息
    [System.Serializable]
    [StructLayoutAttribute(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public class MSG_GM_GP_PlayerList
    {
        /// <summary>
        /// Each SizeConst fixes the marshalled array length, so the struct is 80 + 1200 + 160 + 160
        /// + 80 + 20 + 20 + 20 = 1740 bytes; index i in every array describes the same player.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
        public System.Int32[] iUserID;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1200)]
        public System.SByte[] iUserName;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
        public System.Int64[] i64InitGameMoney;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
        public System.Int64[] i64CurrentGameMoney;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
        public System.Int32[] iOnlineTime;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
        public System.Byte[] byDeskIndex;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
        public System.Byte[] byPosIndex;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
        public System.Byte[] isRoot;
    }

    //游戏基本数据
    [System.Serializable]
    [StructLayoutAttribute(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public class MSG_GM_PlayerInfo
    {
        /// <summary>
        /// Packed with no padding: fields follow each other byte for byte, with fixed 64-byte
        /// buffers for szName and nickName, 167 bytes in all.
        /// </summary>
        public System.Int32 dwUserID;

        public System.Int64 i64Money;

        public System.Int64 i64CurrentGameMoney;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public byte[] szName;

        public System.Byte bDeskNO;

        public System.Byte bDeskStation;

        public System.UInt64 dwUserIP;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public byte[] nickName;

        public System.Int32 iOnlineTime;

        public System.Byte isControl;

        public System.Int32 ControlValue;

    }

    /// <summary>
    /// One player row built from a slot of MSG_GM_GP_PlayerList.
    /// </summary>
    public class PlayInfo
    {
        public int userId;

        public string userName;

        public long beginMoney;

        public long currentMoney;

        public int onLineTime;

        public int tableIndex;

        public int posIndex;

        public bool isRobot;

        /// <summary>
        /// Begin minus current money, so a fall from 1000 to 700 reads "300" and a gain reads
        /// negative.
        /// </summary>
        public string addMoney
        {
            get
            {
                return (beginMoney - currentMoney).ToString();
            }
        }

        public string onLineTimeString
        {
            get
            {
                // onLineTime is handled as seconds: 59 gives 0 minutes, and 3725 gives 1 hour and
                // 125 seconds, shown as 1小时02分钟.
                if(onLineTime < 60 * 60)
                {
                    return onLineTime / 60 + "分钟";
                }else
                {
                    return onLineTime / (60 * 60) + "小时" + (onLineTime % (60 * 60) / 60).ToString("00") + "分钟";
                }
            }
        }
    }

    /// <summary>
    /// Extra detail fields carried to UserInfoManager by InitDetailPlayerUIEvent.
    /// </summary>
    public class PlayDetailInfo : PlayInfo
    {
        public string account;
        public string IPAddress;
        public bool isControl;
        public int ControlValue;
    }

    /// <summary>
    /// Raised when the player stream ends; its InitRoom event type routes it to
    /// InstanceManager.InitTableUI.
    /// </summary>
    public class InitDeskListUIEvent : IDestroy, IEvent
    {
        public string roomName;

        public void DestroySelf()
        {

        }

        /// <summary>
        /// The event center routes by this value, so listeners must register for GMEvent.InitRoom.
        /// </summary>
        public System.Enum EventType
        {
            get
            {
                return GMEvent.InitRoom;
            }
        }

        public string ToSring()
        {
            return GMEvent.InitRoom.ToString();
        }
    }

    /// <summary>
    /// Carries a PlayDetailInfo to listeners registered for GMEvent.InitDetailInfo, which
    /// InstanceManager handles.
    /// </summary>
    public class InitDetailPlayerUIEvent : IDestroy, IEvent
    {
        public PlayDetailInfo info;

        public void DestroySelf()
        {

        }

        public System.Enum EventType
        {
            get
            {
                return GMEvent.InitDetailInfo;
            }
        }

        public string ToSring()
        {
            return GMEvent.InitDetailInfo.ToString();
        }

    }




}
