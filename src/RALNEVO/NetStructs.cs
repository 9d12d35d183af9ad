/*
 * Declares packed RALNEVO message structs that nest. SC_MSG_GS_BET wraps SC_MSG_GS_BASE and adds
 * area totals, SC_MSG_GS_CARD wraps SC_MSG_GS_BET and adds card bytes, and SC_MSG_GS_RESULT wraps
 * SC_MSG_GS_CARD and adds settlement fields, so each wider layout begins with the bytes of the one
 * it wraps. BH_MSG_AUTOBET, BH_MSG_SHANG_ZHUANG and SC_MSG_GAME_RESULT stand alone.
 */
using System;
using System.Runtime.InteropServices;

namespace RALNEVO
{
    /// <summary>
    /// Packed size is 1 + 1 + 3 × 32 = 98 bytes.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct BH_MSG_AUTOBET
    {
        public byte seatNo;//座位号
        /// <summary>
        /// Declared as sbyte, so it can carry negative values.
        /// </summary>
        public sbyte isSuccess;//操作是否成功
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public Int64[] areaBetMoney;//区域下注
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public Int64[] areaTotalMoney;//区域总数
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public Int64[] playerAutoBetMoney;//玩家自动下注
    };


    /// <summary>
    /// 638 bytes of base data plus three 32-byte arrays, 734 bytes.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SC_MSG_GS_BET
    {
        /// <summary>
        /// UnmanagedType.Struct embeds the base struct inline, so iQuYuZhu starts at offset 638.
        /// </summary>
        [MarshalAs(UnmanagedType.Struct)]
        public SC_MSG_GS_BASE baseData;     //游戏状态

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public Int64[]  iQuYuZhu;      //区域下的注
        

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public Int64[]  iQuYuZhuTrue;  //区域下的注 (真实的注)

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public Int64[]  iMyZhu;            //玩家下注
    }

    /// <summary>
    ///  基础数据包
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct BH_MSG_SHANG_ZHUANG
    {
        /// <summary>
        /// Packed size is 186 bytes: two single bytes, the 180-byte list, then four more single
        /// bytes.
        /// </summary>
        public byte bLogicNo;					//庄家座位号
        public byte bIsShangZhuang;				//上庄or快上庄
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 180)]
        public byte[] bZhuangList;
        public byte bSuccess;					//0:成功
        public byte bIsAi;						//0:非管理员 1:管理员
        public sbyte errorCode;							//赔率错误代码
        public byte bZhuangLogicNo;
    };


    /// <summary>
    /// 734-byte bet block, 25 card bytes and one flag, 760 bytes.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SC_MSG_GS_CARD
    {
        [MarshalAs(UnmanagedType.Struct)]
        public SC_MSG_GS_BET baseBet;
        /// <summary>
        /// The card bytes start at offset 734, right after the nested bet block.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 25)]
        public byte[]        byCard;    //扑克内容

        public byte         playerHasBet; // 玩家是否自己下过注
    }


    /// <summary>
    /// Packed size traced: 20 + 5 + 32 + 3 + 24 + 48 + 8 + 8 = 148 bytes.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SC_MSG_GAME_RESULT
    {
        /// <summary>
        /// Shape and win-area arrays have five entries, one more than the four-entry
        /// i64MyAreaChange.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        public Int32[]   ipaiShape;         // 牌形 静态初始化为5个大小的数组

         [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        public byte[]  bWinArea;         // /开奖区域

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public Int64[]  i64MyAreaChange;   //玩家输赢

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public byte[]  bTopThree;         // 前三名玩家位置
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public Int64[]  i64TopThreeMoney;  // 前三玩家赢得钱数

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 48)]
        public sbyte[] bHistoryData; // 历史记录12条

        //----下面与结算计算不相关
        public Int64  i64UserFen;            //积分
        public Int64  iUserCurrentMoney;     // 当前玩家的余额
    }
    /// <summary>
    /// 结算阶段
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SC_MSG_GS_RESULT
    {
        /// <summary>
        /// Holds SC_MSG_GAME_RESULT's settlement fields except bHistoryData, after the 760-byte
        /// card block, for 860 bytes in all.
        /// </summary>
        [MarshalAs(UnmanagedType.Struct)]
        public SC_MSG_GS_CARD baseCard;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        public Int32[]       ipaiShape;         // 牌形 静态初始化为5个大小的数组
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        public byte[]       iWinArea;         // /开奖区域

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public Int64[]       i64MyAreaChange;   //玩家输赢
       
        [MarshalAs(UnmanagedType.ByValArray,SizeConst = 3)]
        public byte[]       bTopThree;         // 前三名玩家位置
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public Int64[]       i64TopThreeMoney;  // 前三玩家赢得钱数

        public Int64         iUserFen;            //积分

        public Int64         iUserCurrentMoney;     // 当前玩家的余额
    }
}
