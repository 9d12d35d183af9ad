using System;
using System.Runtime.InteropServices;

namespace ClientPlat
{
    /// <summary>
    /// (1,3) 连接成功: the server's answer to every new connection.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Serializable]
    public class MSG_S_ConnectSuccess
    {
        public long i64CheckCode;
    }

    /// <summary>
    /// 资源密钥 from the center server (GB2312, ends with 0)
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Serializable]
    public class ResKey
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public sbyte[] m_ResKey;
    }

    /// <summary>
    /// 聊天/公告: this head, then iLength bytes of GB2312 text.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Serializable]
    public class MSG_GR_RS_NormalTalk
    {
        public int iSendID;
        public int iTargetID;
        public int iDefaultIndex;
        public int iLength;
    }

    /// <summary>
    /// (150,1) 游戏信息, server to client.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Serializable]
    public class MSG_GM_S_GameInfo
    {
        public byte bGameStation;
        public byte bWaitTime;
        public byte bWatchOther;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public sbyte[] szMessage;
    }

    /// <summary>
    /// (102,3) 坐下 at a chosen desk and seat.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Serializable]
    public class MSG_GR_S_UserSit
    {
        public byte bDeskIndex;
        public byte bDeskStation;
    }

    /// <summary>
    /// (150,5) 同意游戏, both ways.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Serializable]
    public class MSG_GR_S_UserAgree
    {
        public byte bDeskNO;
        public byte bDeskStation;
        public byte bAgreeGame;
    }
}
