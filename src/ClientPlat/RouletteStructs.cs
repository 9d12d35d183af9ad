namespace ClientPlat
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// 请求转盘信息 (146/1) / 转盘历史 (146/3). 4 + 4 = 8 bytes.
    /// </summary>
    [Serializable, StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class MSG_GP_GET_SUPER_ZHUANPAN
    {
        public int userId;

        public int lev;
    }

    /// <summary>
    /// 请求抽奖 (146/2): lev is the draw level (index into LevPrice / Count). 4 bytes.
    /// </summary>
    [Serializable, StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class MSG_GP_GET_ZHUANPAN_DO
    {
        public int lev;
    }

    /// <summary>
    /// 转盘信息 (146/1): the eight parts (amount and item type), the price and number of draws of
    /// the three draw levels, and today's draws. 32 + 32 + 12 + 12 + 4 + 4 = 96 bytes.
    /// </summary>
    [Serializable, StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class MSG_G_S_GET_SUPER_ZHUANPAN
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public int[] number = new int[8];

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public int[] typeId = new int[8];

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public int[] LevPrice = new int[3];

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public int[] Count = new int[3];

        public int topCount;

        public int currentCount;
    }

    /// <summary>
    /// 一条转盘历史 (146/3, after a 4-byte count). 4 + 4 + 8 = 16 bytes.
    /// </summary>
    [Serializable, StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class MSG_ZHUANPAN_History_Data
    {
        public int areaIndex;

        public int getCount;

        public long updateTime;
    }

    /// <summary>
    /// 一次抽奖结果 (146/2, after money, diamond and 4 more bytes). 4 + 4 + 8 = 16 bytes.
    /// </summary>
    [Serializable, StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class MSG_ZHUANPAN_DATA
    {
        public int areaIndex;

        public int getCount;

        public long updateTime;
    }
}
