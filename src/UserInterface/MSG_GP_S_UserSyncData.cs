namespace UserInterface
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// 用户数据同步 (MDM_GP_USER_SERVICE / MDM_GP_DATA_SYNC), also inside reward replies. Pack=1: 8 + 8 + 4 = 20 bytes.
    /// </summary>
    [Serializable, StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class MSG_GP_S_UserSyncData
    {
        public long gold;

        public long diamond;

        public int vipValue;
    }
}
