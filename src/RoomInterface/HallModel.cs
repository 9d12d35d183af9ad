/*
 * Packet layouts for the game list, room list and room logon messages, declared as sequential
 * classes with Pack = 1 so that marshaling maps each field to bytes with no padding. Fixed-size
 * sbyte arrays carry ByValArray sizes, and every array is created at its declared length so each
 * instance has a buffer of the right size.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;

namespace RoomInterface
{
    #region 游戏列表结构体

    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class MSG_GP_SC_GameNameInfo
    {
        public uint uKindID;										//游戏类型ID
        public uint uNameID;
        public uint uBillboard;
        public uint uViewIndex;//索引

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public sbyte[] GameName;								//游戏名称

        public MSG_GP_SC_GameNameInfo()
        {
            GameName = new sbyte[16];
        }
    }

    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    class MSG_GP_CS_GETGameRoom
    {
        public uint uNameID;
    }


    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class MSG_GP_SC_GameRoomInfo
    {
        //房间标识号
        public int roomid;
        //房间游戏大厅标识号
        public int GameNameID;
        //房间类型标识号
        public int KindID;
        //房间服务器IP
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public sbyte[] szHost;
        //房间服务器端口号
        public int hostPort;
        //房间服务器性能
        public int ScreenType;
        //房间人数
        public int OnlineCount;
        public int iBasePoint;
        public int uLessPoint;

        public int uMaxPoint;
        public int uPlyGameLessPoint;
        public int uPlyGameMaxPoint;
        public MSG_GP_SC_GameRoomInfo()
        {
            szHost = new sbyte[16];
        }
    }

    #endregion

    #region 游戏大厅socket通信结构体

    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class MSG_GP_SC_UserInGameing
    {
        public int roomID;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public sbyte[] name = new sbyte[16];
        public int GameNameID;
        //房间服务器IP
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public sbyte[] szHostIP = new sbyte[16];
        //房间服务器端口号
        public int iPort;
    };

    /// <summary>
    /// 登陆
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal class MSG_GR_S_RoomLogon
    {
        public uint uNameID;
        public int dwUserID;
        public uint uRoomVer;
        public uint uGameVer;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public sbyte[] szMD5Pass = new sbyte[64];
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public sbyte[] szSessionCode = new sbyte[64];
    }
    #endregion
}
