/*
 * Models room data from network packets. ComRoomInfo and the other classes marked Sequential with
 * Pack = 1 mirror packet layouts byte for byte, with fixed-size sbyte arrays for text. RoomInfo
 * copies one ComRoomInfo into an IRoomInfo with named properties, decoding the IP and room-name
 * buffers into strings. RoomInfoModule is a singleton list of these rooms with lookup by index,
 * RoomID or NameID, plus removal, in-place replacement and a sorted per-game listing.
 */
using System;
using Common;
using Tools;
using System.Runtime.InteropServices;
using System.Collections.Generic;

namespace ShareData
{
    //房间定义
    public class RoomInfo : IRoomInfo
    {
        /// <summary>
        /// Private copies of the ComRoomInfo fields the properties expose. The packet's version,
        /// VIP, schedule, lease and battle fields are not kept.
        /// </summary>
        private uint uComType;
        private uint uKindID;
        private uint uNameID;
        private uint uRoomID;
        private uint uPeopleCount;
        private uint uVirtualUser;
        private uint iUpPeople;
        private int iContestID;

        private uint uDeskPeople;
        private uint uDeskCount;
        private uint uServicePort;
        private uint dwRoomRule;
        private Int32 iBasePoint;
        private uint uLessPoint;
        private uint uMaxPoint;
        private uint dwTax;
        private Byte bHasPassword;
        private uint uPlyGameLessPoint;
        private uint uPlyGameMaxPoint;
        private uint uScreenType;
        /// <summary>
        /// Start as empty strings and are replaced in the constructor by the decoded packet text.
        /// </summary>
        private string _SeviceIP = string.Empty;
        private string _RoomName = string.Empty;

        public RoomInfo(ComRoomInfo info)
        {
            this.uComType = info.uComType;
            this.uKindID = info.uKindID;
            this.uNameID = info.uNameID;
            this.uRoomID = info.uRoomID;
            this.uPeopleCount = info.uPeopleCount;
            // The packet field is signed. In an unchecked context the cast to uint wraps negative
            // values, so -1 becomes 4294967295.
            this.uVirtualUser = (uint)info.uVirtualUser;
            this.iUpPeople = info.iUpPeople;
            this.uDeskPeople = info.uDeskPeople;
            this.uDeskCount = info.uDeskCount;
            this.uServicePort = info.uServicePort;
            // The fixed sbyte buffers are converted by HNNetToolKit.SbyteArrayToString, which
            // holds the decoding rules.
            this._SeviceIP = HNNetToolKit.Instance.SbyteArrayToString(info.szServiceIP);
            this._RoomName = HNNetToolKit.Instance.SbyteArrayToString(info.szGameRoomName);
            this.dwRoomRule = info.dwRoomRule;
            this.iBasePoint = info.iBasePoint;
            this.uLessPoint = info.uLessPoint;
            this.uMaxPoint = info.uMaxPoint;
            this.dwTax = info.dwTax;
            this.iContestID = info.iContestID;
            this.bHasPassword = info.bHasPassword;
            this.uPlyGameLessPoint = info.uPlyGameLessPoint;
            this.uPlyGameMaxPoint = info.uPlyGameMaxPoint;
            this.uScreenType = info.uScreenType;
        }

        /// <summary>
        /// Only these first six properties, ServicePort and ServiceIP have setters; every other
        /// value is fixed once constructed.
        /// </summary>
        public uint GameType { get { return uComType; } set { uComType = value; } }

        public uint GameKindID { get { return uKindID; } set { uKindID = value; } }

        public uint NameID { get { return uNameID; } set { uNameID = value; } }

        public uint RoomID { get { return uRoomID; } set { uRoomID = value; } }

        public uint OnlineCount { get { return uPeopleCount; } set { uPeopleCount = value; } }

        public uint VirtualUserCount { get { return uVirtualUser; } set { uVirtualUser = value; } }

        public uint MatchBeginPeopleCount { get { return iUpPeople; } }

        public int MatchId { get { return iContestID; } }

        public uint DeskUserCount { get { return uDeskPeople; } }

        public uint DeskCount { get { return uDeskCount; } }

        /// <summary>
        /// Computed on each read rather than stored: 20 desks of 4 players give 80. In an unchecked
        /// context the uint product wraps if it passes 4294967295.
        /// </summary>
        public uint MaxPeople { get { return DeskCount * DeskUserCount; } }

        public uint ServicePort { get { return uServicePort; } set { uServicePort = value; } }

        public string ServiceIP { get { return _SeviceIP; } set { _SeviceIP = value; } }

        public string RoomName { get { return _RoomName; } }

        public uint RoomRule { get { return dwRoomRule; } }

        public int BasePoint { get { return iBasePoint; } }

        public uint GoldLessPoint { get { return uLessPoint; } }

        public uint GoldMaxPoint { get { return uMaxPoint; } }

        public uint PlyGameLessPoint { get { return uPlyGameLessPoint; } }

        public uint PlyGameMaxPoint { get { return uPlyGameMaxPoint; } }

        public uint RoomTax { get { return dwTax; } }

        /// <summary>
        /// True only when the flag byte is exactly 1. Any other value, including 2, reads as no
        /// password.
        /// </summary>
        public bool IsPasswordRoom { get { return bHasPassword == 1; } }

        /// <summary>
        /// Exposed as an int and used as the primary sort key in FindAllRoomsByNameID.
        /// </summary>
        public int UScreenType { get { return (int)uScreenType; } }

        /// <summary>
        /// The lowercase name means this does not override object.ToString. RoomInfoModule.Add
        /// calls it through IRoomInfo for logging.
        /// </summary>
        public string toString()
        {
            // Twelve placeholders matched one to one with the arguments below, so adding a field
            // means updating both lists.
            var formate = "GameType:{0},GameKindID:{1},NameID:{2},RoomID:{3},VirtualUserCount:{4},DeskUserCount:{5},DeskCount:{6},MaxPeople:{7},RoomName:{8},BasePoint:{9},GoldLessPint:{10},GoldMaxPoint:{11}";
            var text = string.Format(formate, this.GameType, this.GameKindID, this.NameID, this.RoomID, this.VirtualUserCount, this.DeskUserCount, this.DeskCount, this.MaxPeople, this.RoomName, this.BasePoint, this.GoldLessPoint, this.GoldMaxPoint);
            return text;
        }
    }

    //网络相关模型

    //网络包头信息(辅助)
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class ComKindInfo
    {
        /// <summary>
        /// Pack = 1 removes alignment padding, so field order and the ByValArray sizes define the
        /// exact byte layout. Reordering or resizing any field shifts every field after it.
        /// </summary>
        public AssistantHead Head;
        public uint uKindID;
        /// <summary>
        /// 61 sbytes are reserved in the layout whatever the name length, and the initializer sizes
        /// the managed array to match.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 61)]
        public sbyte[] szKindName = new sbyte[61];
        public uint uParentKindID;
    }

    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class ComNameInfo
    {
        public AssistantHead Head;
        public uint uKindID;   //游戏种类ID
        public uint uNameID;   //游戏名字ID
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 61)]
        public sbyte[] szGameName = new sbyte[61]; //游戏名字
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 61)]
        public sbyte[] szGameProcess = new sbyte[61];  //游戏进程名字
        public uint m_uOnLineCount;      //在线人数
        public uint uVer;//游戏版本
    }

    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class ComRoomInfo
    {
        public AssistantHead Head;
        public uint uComType;   					// 游戏类型
        public uint uKindID;						// 游戏类型
        public uint uNameID;						// 游戏名字
        public uint uRoomID;						// 游戏房间
        public uint uPeopleCount;					// 当前房间人数
        public uint iUpPeople;						// 人数大于或这个值时开始游戏
        public uint uDeskPeople;                    //桌子游戏人数

        public uint uDeskCount;                     //桌子数量

        public uint uServicePort;                   //服务端口
        /// <summary>
        /// A fixed 25-byte IP buffer followed by a 61-byte room-name buffer. The RoomInfo
        /// constructor turns both into strings.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 25)]
        public sbyte[] szServiceIP = new sbyte[25];              //服务IP
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 61)]
        public sbyte[] szGameRoomName = new sbyte[61];       //游戏房间名大厅对应的
        public int uVirtualUser;                 //机器人比例1.uVirtualUser/100为机器人填充一个桌子填充数量为uPlayCount-uPlayCount
        public int uVirtualGameTime;              //填充机器人所需要的时间
        public uint uVer;                           //游戏版本
        public uint dwRoomRule;                     //房间规则
        public byte bVIPRoom;                      // 贵宾房标志		    
        public Int32 iBasePoint;
        public uint uLessPoint;	                    // 低分限制 Gold 
        public uint uMaxPoint;                      // 高分限制 Gold
        public uint uPlyGameLessPoint;              //匹配游戏最低分
        public uint uPlyGameMaxPoint;               //匹配游戏最高分
        public uint uScreenType;                    //房间列表类型(1:普通房 2:技术房 3:PK房)
        public Int32 iContestID;                    //房间绑定的比赛ID
        /// <summary>
        /// RoomInfo does not copy these schedule and lease values, but their bytes still set the
        /// offsets of bHasPassword and dwTax below.
        /// </summary>
        public Int64 i64TimeStart;
        public Int64 i64TimeEnd;
        public Int32 iLeaseID;
        public Int64 i64LeaseTimeStart;
        public Int64 i64LeaseTimeEnd;
        public uint uBattleRoomID;  //对战平台的房间ID
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 31)]
        public sbyte[] szBattleGameTable = new sbyte[31];   //对战桌ID
        public Byte bHasPassword;   //是否需要房间密码
        public UInt32 dwTax;        //服务器抽水
    }

    /// <summary>
    /// The same packed layout rules apply here. The 180-entry Int32 ArrAwards block takes 720 bytes
    /// between iEntryFee and uLessPoint, and userinfo's own layout comes last.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class NET_ROOM_LOGON_RESULT
    {
        public Int32 iContestID;        // 比赛ID
        public Int32 iLowCount;     //晋级最低人数
        public Int32 iRankNum;      // 进入的名次
        public Int32 iEntryFee;     // 报名费用
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 180)]
        public Int32[] ArrAwards = null;  // 进入到界面的奖励
        //下面的这些参数也可以取 房间名字信息 常量
        public UInt32 uLessPoint;	            // 低分限制 Gold 
        public UInt32 uMaxPoint;            // 高分限制 Gold
        public Int32 dwGamePower;      //游戏权限
        public Int32 dwRoomRule;      //房间规则
        public Int64 i64Chip;      //携带游戏币
        public Int64 i64LowChip;   //低保分
        public UserInfoStruct userinfo;
    }

    //房间信息模块
    //1.保存当前房间中所有房间
    //2.提供查找房间方法
    public class RoomInfoModule : HNSingleton<RoomInfoModule>, IDestroy
    {
        /// <summary>
        /// Public list kept in insertion order. Add does not reject duplicate RoomIDs, and the
        /// lookups below return the first match.
        /// </summary>
        public List<IRoomInfo> rooms = new List<IRoomInfo>();

        public int RoomCount { get { return rooms.Count; } }

        /// <summary>
        /// Returns null instead of throwing for an index outside 0 to RoomCount - 1.
        /// </summary>
        public IRoomInfo GetRoomByIndex(int index)
        {
            if (index < 0 || index >= RoomCount)
            {
                return null;
            }
            return rooms[index];
        }

        /// <summary>
        /// Null rooms are ignored, and each added room is logged through its toString.
        /// </summary>
        public void Add(IRoomInfo room)
        {
            if (room == null)
            {
                return;
            }
            HNLogger.Log(room.toString(), "RoomInfoModule", "Add");
            rooms.Add(room);
        }

        /// <summary>
        /// Removes by RoomID rather than by reference, so an entry with the same ID goes even if it
        /// is a different object.
        /// </summary>
        public void Remove(IRoomInfo room)
        {
            if (room == null)
            {
                return;
            }
            uint RoomID = room.RoomID;
            Remove(RoomID);
        }

        public void Remove(uint roomID)
        {
            // FindIndex gives -1 when the ID is absent, so an unknown ID is a no-op. With
            // duplicate IDs only the first is removed.
            int index = FindRoomIndexByteRoomID(roomID);
            if (index != -1)
            {
                rooms.RemoveAt(index);
            }
        }

        //根据房间ID查找房间索引
        public int FindRoomIndexByteRoomID(uint roomId)
        {
            // Linear search over the whole list that returns the first index whose RoomID matches,
            // or -1.
            int index = rooms.FindIndex(delegate(IRoomInfo room)
            {
                if (room.RoomID == roomId) { return true; }
                return false;
            });

            return index;
        }

        //根据游戏ID查找房间索引
        public int FindRoomIndexByNameID(uint nameID)
        {
            // Several rooms can share a NameID, so this gives the index of the first one in list
            // order.
            int index = rooms.FindIndex(delegate(IRoomInfo room)
            {
                if (room.NameID == nameID) { return true; }
                return false;
            });
            return index;
        }

        //根据房间ID查找房间信息
        public IRoomInfo FindRoomByRoomID(uint RoomID)
        {
            int index = FindRoomIndexByteRoomID(RoomID);
            if (index != -1)
            {
                return rooms[index];
            }
            return null;
        }

        //根据游戏id查找第一个房间(匹配场返回第一个)
        public IRoomInfo FindRoomByNameID(uint NameID)
        {
            int index = FindRoomIndexByNameID(NameID);
            if (index != -1)
            {
                return rooms[index];
            }
            return null;
        }

        /// <summary>
        /// 根据游戏id查找该游戏的所有房间
        /// </summary>
        /// <param name="NameID"></param>
        public List<IRoomInfo> FindAllRoomsByNameID(uint NameID)
        {
            List<IRoomInfo> roomList = new List<IRoomInfo>();
            // FindAll builds a new list, so the sort below leaves rooms in its own order.
            roomList = rooms.FindAll(delegate(IRoomInfo room)
            {
                if (room.NameID == NameID) { return true; }
                return false;
            });

            //排序
            roomList.Sort(delegate(IRoomInfo x, IRoomInfo y)
            {//房间类型>房间ID
                // Both rooms are cast to RoomInfo, so any other IRoomInfo implementation yields
                // null here and throws. Order is UScreenType ascending, then RoomID ascending:
                // (type 2, id 5), (type 1, id 9) and (type 1, id 3) sort to (1,3), (1,9), (2,5).
                if ((x as RoomInfo).UScreenType > (y as RoomInfo).UScreenType)
                {
                    return 1;
                }
                else if ((x as RoomInfo).UScreenType < (y as RoomInfo).UScreenType)
                {
                    return -1;
                }

                if (x.RoomID > y.RoomID)
                {
                    return 1;
                }
                else if (x.RoomID < y.RoomID)
                {
                    return -1;
                }

                return 0;
            });
            return roomList;
        }

        /// <summary>
        /// Matches on RoomID and replaces only the first such entry.
        /// No match leaves the list unchanged. A null room throws in the predicate.
        /// </summary>
        public void UpdateRoom(IRoomInfo room)
        {
            int index = rooms.FindIndex(delegate(IRoomInfo temp)
            {
                if (temp.RoomID == room.RoomID)
                {
                    return true;
                }
                return false;
            });

            if (index != -1)
            {
                rooms[index] = room;
            }
        }

        /// <summary>
        /// The callback receives each room with its current position in the list.
        /// </summary>
        public delegate void ProcessRoom(IRoomInfo room, int index);

        /// <summary>
        /// A null callback is ignored. rooms.Count is re-read on each pass, so a callback that adds
        /// or removes rooms changes how far the loop runs.
        /// </summary>
        public void ProcessAllRooms(ProcessRoom process)
        {
            if (process == null)
            {
                return;
            }
            for (int i = 0; i < rooms.Count; i++)
            {
                IRoomInfo room = rooms[i];
                process(room, i);
            }
        }

        public void Clear()
        {
            // Empties the list without logging, and the singleton instance itself stays.
            rooms.Clear();
        }

        public void DestroySelf()
        {
        }
    }
}
