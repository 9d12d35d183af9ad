using System;
using System.Runtime.InteropServices;

namespace HallInterface
{
    /// <summary>
    /// 购买VIP卡结果 (161/5): card title, the new VIP value and the diamonds left. 16 + 4 + 8 = 28 bytes.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class MSG_GP_S_MemberCard_Recieve
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public sbyte[] szTitle = new sbyte[16];

        public int vipValue;

        public long iUserRmb;
    }
}
