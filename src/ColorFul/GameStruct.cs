using System;
using System.Runtime.InteropServices;

namespace ColorFul
{
    /// <summary>
    /// 游戏开始 (assistant ID 51); no field is read.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CMD_S_GameBegin
    {
    }

    /// <summary>
    /// 加倍数结果 (assistant ID 66); no field is read.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CMD_S_ADD_BeiShu
    {
    }

    /// <summary>
    /// 开始滚动请求 (assistant ID 82): the current multiple.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CMD_C_StartRoll
    {
        public int byDeposit;                                       //当前倍数
    }

    /// <summary>
    /// 有玩家进入 (assistant ID 3).
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct MSG_GP_Desk_UserData
    {
        public int userId;                                          //用户ID
        public long i64Money;                                       //用户金币
        public int logoID;                                          //头像
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public sbyte[] szName;                                      //昵称
    }

    /// <summary>
    /// 更新玩家金币 (assistant ID 101).
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CMD_S_Update_UserMoney
    {
        public int userId;                                          //用户ID
        public long i64Money;                                       //用户金币
    }
}
