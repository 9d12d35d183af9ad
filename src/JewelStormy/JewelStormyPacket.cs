/*
 * Declares this table's message ids and the byte layouts exchanged with the server. Every struct
 * is sequential with Pack = 1, so fields sit back to back with no padding and must match the
 * received bytes exactly. Fixed arrays are marshalled inline at their SizeConst length, so
 * changing a field type, order or array size changes the wire format. Ids 1 to 3 are requests from
 * the client; the ids from 102 upward are decoded by GameLogicTable.
 */
using System;
using System.Runtime.InteropServices;

namespace JewelStormy
{
    /// <summary>
    /// Message ids of this table (GameBegin_Data and GameFinish_Data are in JMGame/JMGamePacket.cs).
    /// </summary>
    public struct ProtocolID
    {
        /// <summary>
        /// Client request ids; GameLogicTable sends these through SendData.
        /// </summary>
        public const uint C_S_GAME_START = 1;           //下注开始
        public const uint C_S_NEXT_OPERATION = 2;       //请求下一步
        public const uint C_S_SEARCH = 3;               //寻宝

        /// <summary>
        /// Server message ids, matched against the assistant id in GameLogicTable.ProcessGameLogic.
        /// </summary>
        public const uint S_C_GAME_BEGIN = 102;         //游戏开始 GameBegin_Data
        public const uint S_C_CLEAR_DRILL = 103;        //移除钻头
        public const uint S_C_CLEAR_CONNECTED = 104;    //移除连通方块
        public const uint S_C_START_CLEAR = 105;        //开始移除
        public const uint S_C_FILL_GEMS = 106;          //补充宝石
        public const uint S_C_GAME_END = 107;           //本局结束
        public const uint S_C_GAME_FINISH = 108;        //最后一关结束 GameFinish_Data
        public const uint S_C_FIND_RESULT = 112;        //寻宝结果
        public const uint S_C_GAME_OVER = 116;          //寻宝结算
    }

    //场景: 设置与初始化
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct S_C_GameStation
    {
        /// <summary>
        /// With Pack = 1 this struct takes 37 bytes: one byte, five ints and two longs.
        /// </summary>
        public byte bSuperUser;             //超端
        public int iBetMin;                 //单线最小
        public int iBetMax;                 //单线最大
        public int iOnce;                   //单次加减
        public int iLineCount;              //线数
        public int iLineMoney;              //单线点数
        public long i64GameMoney;           //游戏点数
        public long i64UserMoney;           //玩家点数
    }

    //下注开始
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct C_S_GameStart
    {
        public int iLineCount;
        public int iLineMoney;
    }

    //寻宝
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct C_S_Search
    {
        public int iIndex;
    }

    //移除钻头
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct S_C_ClearDrill
    {
        /// <summary>
        /// A flat board index; on a 6x6 board the last cell is 35.
        /// </summary>
        public int iDrillPosition;          //钻头位置 row*6+col
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public byte[] byWallInfoData;       //墙(非0 存在)
    }

    //移除连通方块
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct S_C_ClearConnectedJewel
    {
        /// <summary>
        /// Because the kind is a single byte, iLineMoney starts at byte offset 1, with no padding.
        /// </summary>
        public byte byGemKind;              //宝石类型 JewelType
        public int iLineMoney;              //赢分
        public int iClearCount;             //移除数量
        /// <summary>
        /// All 36 slots are always present; GameLogicTable reads only the first iClearCount of
        /// them.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 36)]
        public byte[] byClearIndex;         //移除位置 row*6+col
    }

    //补充宝石
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct S_C_FillGems
    {
        /// <summary>
        /// 14 * 3 is 42 ints, which ToGrid reads as 7 rows of 6.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 14 * 3)]
        public Int32[] iFillGemArrayData;   //填充宝石列表 7x6
    }

    //本局结束
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct S_C_GameEnd
    {
        /// <summary>
        /// The longs follow this single byte at offset 1, and the five-int array comes after them.
        /// </summary>
        public byte byCheckLevel;           //下一关
        public long i64GameMoney;
        public long i64UserMoney;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        public int[] iTreasureMoney;        //宝箱分数
    }

    //寻宝结果
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct S_C_FindResult
    {
        /// <summary>
        /// Index of the opened box; SearchControl uses it to pick the iTreasureMoney entry it
        /// shows.
        /// </summary>
        public int iResult;                 //宝箱序号
        public long i64GameMoney;
    }

    //寻宝结算
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct S_C_GameOver
    {
        public long i64GameMoney;
        public long i64UserMoney;
    }
}
