/*
 * Baccarat network payloads with sequential layout and one-byte packing, so each struct's fields
 * sit back to back in declaration order with no padding. Array fields are fixed-length inline
 * blocks whose length is GameConst.BetAreas, so changing that constant changes the size of those
 * messages. The structs carry data only and have no behaviour.
 */
using System.Runtime.InteropServices;

namespace Baccarat
{
    //一局路子
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [System.Serializable]
    public struct LuziData
    {
        public byte byZPoint;                   //庄点数
        public byte byXpoint;                   //闲点数 (255 没有这局)
        public byte byWinResult;                //0 庄赢 1 闲赢 2 和
    }

    //下注
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [System.Serializable]
    public struct C_S_UserNote
    {
        public int iNoteArea;                   //下注区域
        public int iChouMaType;                 //筹码类型
    }

    //申请上下庄
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [System.Serializable]
    public struct C_S_ApplyShangZhuang
    {
        public byte bShangZhuang;               //1 上庄 0 下庄
    }

    //无庄家
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [System.Serializable]
    public struct S_C_NoNtStation
    {
        public int iNowNtStation;               //庄家位置 -1 无庄
        public int iNtPlayCount;                //庄家局数
        /// <summary>
        /// With Pack = 1 the long fields follow the two ints directly, so i64NtMoney starts at byte
        /// offset 8 and i64NtWinMoney at 16, for 24 bytes in total.
        /// </summary>
        public long i64NtMoney;                 //庄家金额
        public long i64NtWinMoney;              //庄家赢的钱
    }

    //显示赢的区域
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [System.Serializable]
    public struct S_C_ShowWinAreas
    {
        /// <summary>
        /// Marshalled inline as exactly BetAreas ints, so the array must have that length when the
        /// struct is converted to bytes.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = GameConst.BetAreas)]
        public int[] iWinQuYu;                  //赢的注区
    }

    //是否超端; 没有字段被读取
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [System.Serializable]
    public struct S_C_IsSuperUser
    {
    }

    //超端设置
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [System.Serializable]
    public struct SuperUserSetData
    {
        public byte bSetSuccese;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = GameConst.BetAreas)]
        public int[] iSetResult;
    }
}
