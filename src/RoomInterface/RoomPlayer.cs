/*
 * Tracks the players of a room from socket messages. RoomPlayerModule registers two handlers on
 * RoomSocket when it is constructed and removes them in Dispose. Incoming packets are converted
 * into MSG_GR_SC_Desk_User records, and each record is merged into a list of RoomPlayer objects
 * keyed by user id. Observers added through AddObserver hear of every add, update and removal, and
 * lookup methods find players by id, by desk, or by desk and seat.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Tools;
using Common;
using ClientPlat;
using DG.Tweening;
using System.Runtime.InteropServices;

namespace RoomInterface
{
    #region 协议配置ID
    public class ProtocolID
    {
        public static uint MDM_GR_Broadcast = 117;
        public static uint ASS_GR_Broadcast_GameRecord = 1;
        public static uint MDM_GP_GAME_ROOM = 152; //游戏房间列表
        public static uint ASS_GP_ENTER_ROOM = 1;
        public static uint ASS_GP_INGAMEROOM_PLAY = 2;
    }
    #endregion
    #region 协议结构体
    
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    class MSG_GP_S_ASK_ENTER_ROOM
    {
        public int iRoomID;
    };
    
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class MSG_GP_SC_ASK_ENTER_ROOM
    {
        public int iRoomID;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public sbyte[] szIP = new sbyte[16];												//IP
        public int iPort;																	//端口
        public int iNameID;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public sbyte[] name = new sbyte[16];
    };

    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class MSG_GR_SC_Desk_User
    {
        public int dwUserID;
        public int dwPoint;
        public long i64Money;
        public long i64Bank;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public sbyte[] szName = new sbyte[64];
        public uint bLogoID;
        public byte bDeskNO;
        public byte bDeskStation;
        public byte bUserState;
        public byte bMember;
        public uint dwUserIP;
        public byte bBoy;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public sbyte[] nickName = new sbyte[64];
        public int dwFascination;
        public int iVipTime;
        public uint dwTax;
    }
    #endregion

    #region 玩家类
    /// <summary>
    /// Holds one player's state copied from a MSG_GR_SC_Desk_User; UpdatePlayer writes most fields,
    /// and several properties also allow direct setting.
    /// </summary>
    public class RoomPlayer
    {
        #region 变量
        private long dwUserID;
        private int dwPoint;										//玩家积分
        private long i64Money;										//玩家金币
        private long i64Bank;                                       //玩家银行币
        private string szName;
        private uint bLogoID;											//头像缩影
        /// <summary>
        /// Stored as an int but filled from a byte, so it ranges from 0 to 255.
        /// </summary>
        private int bDeskNO;										//桌号
        private byte bDeskStation;								//桌面位置
        private byte bUserState;									//玩家游戏状态
        private byte bMember;										//会员级别
        private UInt64 dwUserIP;
        private byte bBoy;                                         // 0-girl 1-boy
        private string nickName;
        private int dwFascination;									//魅力值
        private int iVipTime;										//vip剩余时间  秒为单位
        private uint dwTax;											//玩家税收

        private int iMemberValue;
        Sprite pIcon;
        #endregion

        /// <summary>
        /// Overwrites the fields from the record, decoding szName and nickName through
        /// HNNetToolKit, and resets iMemberValue to 0 on every call, so VipMemberValue and
        /// ShowVipIcon reflect 0 after each update.
        /// </summary>
        public void UpdatePlayer(ref MSG_GR_SC_Desk_User user)
        {
            dwUserID = user.dwUserID;
            dwPoint = user.dwPoint;
            i64Money = user.i64Money;
            szName = HNNetToolKit.Instance.SbyteArrayToString(user.szName);
            bLogoID = user.bLogoID;
            bDeskNO = user.bDeskNO;
            bDeskStation = user.bDeskStation;
            bUserState = user.bUserState;
            bMember = user.bMember;
            dwUserIP = user.dwUserIP;
            bBoy = user.bBoy;
            nickName = HNNetToolKit.Instance.SbyteArrayToString(user.nickName);
            dwFascination = user.dwFascination;
            iVipTime = user.iVipTime;
            dwTax = user.dwTax;

            this.iMemberValue = 0;
        }


        #region 属性

       
        public long UserID
        {
            get { return dwUserID; }
        }


        public long Money
        {
            get { return i64Money; }
            set { i64Money = value; }
        }


        public uint LogoID
        {
            get { return bLogoID; }
            set { bLogoID = value; }
        }

        public int DeskNo
        {
            get { return bDeskNO; }
            set { bDeskNO = value; }
        }

        public byte LogicSeat
        {
            get { return bDeskStation; }
            set { bDeskStation = value; }
        }
        /// <summary>
        /// Converts between the UserState enum and the stored byte; values outside the enum still
        /// round-trip as their number.
        /// </summary>
        public UserState UserState
        {
            get { return (UserState)bUserState; }
            set { bUserState = (byte)value; }
        }

        public bool IsBoy
        {
            get { return bBoy != 0; }
        }

        public string NickName
        {
            get { return nickName; }
        }

        public bool IsVip
        {
            // True while the remaining VIP time in seconds is above zero; 0 or a negative value
            // gives false.
            get { return (iVipTime > 0) ? true : false; }
        }
        public int VipMemberValue
        {
            get { return iMemberValue; }
        }

        public bool ShowVipIcon
        {
            // Asks UserInfo whether the member value grants kSpecialShowName.
            get { return UserInterface.UserInfo.hasPremission(iMemberValue, UserInterface.VipPermission.kSpecialShowName); }
        }

        public Sprite HeadIcon
        {
            get
            {
                if (pIcon == null)
                {
                }
                return pIcon;
            }
        }

        #endregion
    }
    #endregion

    #region 游戏大厅对象列表
    public class RoomPlayerModule : ModuleContent
    {
        /// <summary>
        /// Multicast observer delegate; it stays null until the first AddObserver, hence the null
        /// check in OnPlayerEvent.
        /// </summary>
        private event OnChanged change;
        /// <summary>
        /// Empties the list first, then notifies with Clear and a null player, so observers see an
        /// already empty module.
        /// </summary>
        public void Clear()
        {
            _PlayerList.Clear();
            OnPlayerEvent(PlayerCommand.Clear, null);
        }
        public void AddObserver(OnChanged e)
        {
            change += e;
        }
        public void RemoveObserver(OnChanged e)
        {
            change -= e;
        }
        public void OnPlayerEvent(PlayerCommand command, RoomPlayer Player)
        {
            if (change != null)
            {
                change(command, Player);
            }
        }

        public delegate void OnChanged(PlayerCommand command, RoomPlayer Player);

        /// <summary>
        /// Each construction registers the socket handlers through Init; Dispose removes the same
        /// two id pairs.
        /// </summary>
        public RoomPlayerModule()
        {
            Init();
        }

        List<RoomPlayer> _PlayerList = new List<RoomPlayer>();

        private void Init()
        {
            RoomSocket.Instance.AddProcess(101, 1, RecvUserCallBack);
            RoomSocket.Instance.AddProcess(102, 5, RecvPlayerEnter);
        }

        public override void Dispose()
        {
            RoomSocket.Instance.RemoveProcess(101, 1);
            RoomSocket.Instance.RemoveProcess(102, 5);
        }


        private void RecvPlayerEnter(IProtocol package)
        {
            uint mainID = package.MainID;
            uint assID = package.AssID;
            uint handleCode = package.HandleCode;
            byte[] data = package.GetData();

            int len = data.Length;

            MSG_GR_SC_Desk_User users = new MSG_GR_SC_Desk_User();
            // The byte count is checked against the record type before conversion; a failed check
            // or a null result drops the packet without changing the list.
            if (!HNNetToolKit.Instance.AssertSize(data.Length, users.GetType()))
            {
                return;
            }
            users = (MSG_GR_SC_Desk_User)HNNetToolKit.Instance.BytesToStruct(data, users.GetType());
            if (users != null)
            {
                UpdatePlayer(users);
            }

        }

        /// <summary>
        /// 处理房间内数据
        /// </summary>
        /// <param name="package"></param>
        private void RecvUserCallBack(IProtocol package)
        {
            byte[] head = package.Getpackage();
            // A package of exactly 20 bytes in total is logged as empty and skipped before its
            // payload is read.
            if (head.Length == 20)
            {
                HNLogger.Log("UserActionLogic-->UserListListen==> package is empty!!!!", null, null);
                return;
            }
            byte[] data = package.GetData();
            if (data == null || data.Length == 0)
            {
                return;
            }
            MSG_GR_SC_Desk_User user = new MSG_GR_SC_Desk_User();
            // The payload may hold several records; each one that converts is merged through
            // UpdatePlayer in order, firing one event apiece.
            List<object> list = HNNetToolKit.Instance.BytesToStructArray(data, user.GetType());
            if (list != null)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    object item = list[i];
                    if (item is MSG_GR_SC_Desk_User)
                    {
                        MSG_GR_SC_Desk_User puser = (MSG_GR_SC_Desk_User)item;
                        UpdatePlayer(puser);
                    }
                }
            }
        }

        /// <summary>
        /// 更新玩家 或 增加玩家
        /// </summary>
        /// <param name="user"></param>
        public bool UpdatePlayer(MSG_GR_SC_Desk_User user)
        {
            int idx = FindUserIndexByID(user.dwUserID);
            if (idx >= 0)
            {
                _PlayerList[idx].UpdatePlayer(ref user);
                OnPlayerEvent(PlayerCommand.Update, _PlayerList[idx]);
                return true;
            }
            else
            {
                RoomPlayer newUser = new RoomPlayer();
                newUser.UpdatePlayer(ref user);
                _PlayerList.Add(newUser);
                OnPlayerEvent(PlayerCommand.Add, newUser);
                return false;
            }
        }

        /// <summary>
        /// Linear search comparing the long UserID, which widens the int id from the record;
        /// returns -1 when the id is absent.
        /// </summary>
        public int FindUserIndexByID(long UserId)
        {
            int len = _PlayerList.Count;
            for (int i = 0; i < len; i++)
            {
                if (_PlayerList[i].UserID == UserId)
                {
                    return i;
                }
            }
            return -1;
        }

        public RoomPlayer FindUserByID(long UserId)
        {
            int idx = FindUserIndexByID(UserId);
            if (idx >= 0)
            {
                return _PlayerList[idx];
            }

            return null;
        }

        /// <summary>
        /// Observers get Clear with the removed player while it is still in the list; an unknown id
        /// changes nothing and fires no event.
        /// </summary>
        public void RemovePlayerById(long UserId)
        {
            int idx = FindUserIndexByID(UserId);
            if (idx >= 0)
            {
                OnPlayerEvent(PlayerCommand.Clear, _PlayerList[idx]);
                _PlayerList.RemoveAt(idx);
            }
        }

        /// <summary>
        /// Returns a new list of players at the given desk, leaving out watchers and any player
        /// whose desk number is 255, even when 255 is asked for; the list is empty when none match.
        /// </summary>
        public List<RoomPlayer> FindGamePlayers(int DeskNo)
        {
            List<RoomPlayer> ltList = _PlayerList.FindAll(delegate (RoomPlayer user)
            {
                if (user.UserState == UserState.USER_WATCH_GAME) return false;

                if (DeskNo == user.DeskNo && user.DeskNo != 255)
                    return true;
                return false;
            });

            return ltList;
        }

        /// <summary>
        /// Returns the first player matching both desk and seat, or null; the byte seat is widened
        /// to int for the comparison.
        /// </summary>
        public RoomPlayer FindGamePlayer(int DeskNo, int LogicSeat)
        {
            int len = _PlayerList.Count;
            for (int i = 0; i < len; i++)
            {
                if (_PlayerList[i].DeskNo == DeskNo && _PlayerList[i].LogicSeat == LogicSeat)
                {
                    return _PlayerList[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Byte overload with the same search, chosen when both arguments are already bytes.
        /// </summary>
        public RoomPlayer FindGamePlayer(byte DeskNo, byte LogicSeat)
        {
            int len = _PlayerList.Count;
            for (int i = 0; i < len; i++)
            {
                if (_PlayerList[i].DeskNo == DeskNo && _PlayerList[i].LogicSeat == LogicSeat)
                {
                    return _PlayerList[i];
                }
            }
            return null;
        }
    }
    #endregion
}
