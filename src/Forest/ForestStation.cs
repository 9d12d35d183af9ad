/*
 * Pack = 1 sequential layouts for Forest scene and super-user messages. Each field follows the
 * previous one with no padding, and fixed arrays are inlined at their SizeConst length, so sent
 * arrays need exactly that length.
 */
using System;
using System.Runtime.InteropServices;

namespace Forest
{
    //下注状态场景
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Serializable]
    public struct T_SC_GameBetStation
    {
        /// <summary>
        /// The bet-phase scene carries only the shared base info.
        /// </summary>
        public T_SC_GameStationBase baseinfo;
    }

    //开奖状态场景
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Serializable]
    public struct T_SC_GamePlayStation
    {
        public T_SC_GameStationBase baseinfo;
        public T_SC_Result result;
        /// <summary>
        /// 13 ints (52 bytes), inlined after result.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 13)]
        public Int32[] iOwnNotes;               //自己各区域下注, 最后一个为总数
    }

    //通知客户端具有超控权限 (62)
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Serializable]
    public struct T_S_C_IsSuper
    {
        /// <summary>
        /// A one-byte message.
        /// </summary>
        public byte bFlag;                      //1 是超端
    }

    //超控结果 (64)
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Serializable]
    public struct S_C_SuperControlRes
    {
        /// <summary>
        /// 2 bytes: the success flag, then the error code.
        /// </summary>
        public byte bSuccess;
        public byte byError;
    }

    //各区域玩家下注 (168)
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Serializable]
    public struct S_C_SuperGetAllUserMoneyResult
    {
        /// <summary>
        /// 12 Int64 values, 96 bytes.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
        public Int64[] i64Money;
    }

    //倍率变化 (66)
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Serializable]
    public struct S_C_The_Multiply
    {
        /// <summary>
        /// 12 Int32 values, 48 bytes.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
        public Int32[] iMultiply;
    }

    //设置奖池库存 (67)
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Serializable]
    public struct C_S_Jackpots
    {
        /// <summary>
        /// 12 bytes: the 8-byte jackpot, then the 4-byte attenuation.
        /// </summary>
        public Int64 i64Jackpots;
        public Int32 iAttenuation;
    }

    //取各区域玩家下注 (68)
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Serializable]
    public struct C_S_SuperGetAllUserMoney
    {
        /// <summary>
        /// 2 bytes: the mode, then the desk station.
        /// </summary>
        public byte byGetMode;                  //0 虚拟 1 真实 2 全部 3 指定玩家
        public byte byDeskStation;
    }

    //取所有信息 (69)
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Serializable]
    public struct C_S_GetAllInfor
    {
        public byte byGetMode;
        public byte bOpenSuperFlag;
    }
}
