namespace ShareData
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// 房间登录结果里的用户信息 (inline in MSG_GR_R_LogonResult and NET_ROOM_LOGON_RESULT; no caller reads
    /// its fields). Same leading fields as the room user record: 4 + 4 + 8 + 8 + 64 + 4 + 1 + 1 + 1 = 95 bytes.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct UserInfoStruct
    {
        public int dwUserID;
        public int dwPoint;
        public long i64Money;
        public long i64Bank;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public sbyte[] szName;
        public uint bLogoID;
        public byte bDeskNO;
        public byte bDeskStation;
        public byte bUserState;
    }
}
