namespace XSHZ
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// A player at the table (ASS_SC_UPDATE_MONEY, 3); HandleCode 0 means a new occupant.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct DeskPlayerInfo
    {
        public int userId;                  //用户ID
        public long i64Money;               //用户金币
        public int logoID;                  //头像
        public int memberValue;             //会员类型
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public sbyte[] szName;              //昵称
    }
}
