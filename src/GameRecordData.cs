using Common;
using System.Runtime.InteropServices;
using UnityEngine;

/// <summary>
/// 喇叭推送（登录返回）
/// </summary>
[System.Serializable]
[StructLayoutAttribute(LayoutKind.Sequential,Pack=1)]
public class GameRecordData
{
    /// <summary>
    /// 玩家id
    /// </summary>
    public int id;

    /// <summary>
    /// 玩家昵称
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
    public sbyte[] szNickName;

    /// <summary>
    /// 房间名称
    /// </summary>
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
    public sbyte[] szRoomName;

    /// <summary>
    /// 操作名称（连杀名称）
    /// </summary>
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
    public sbyte[] szOperDesc;

    /// <summary>
    /// 对象昵称
    /// </summary>
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
    public sbyte[] szTargetName;

    /// <summary>
    /// 倍数（连杀为-1）
    /// </summary>
    public int iMultiple;

    public int iMoney;
}

/// <summary>
/// Up to 5 records per broadcast, preceded by their count.
/// </summary>
public class MSG_GP_Broadcast_GameRecord
{
	public int count ;                      //数目
    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 5)]
	public GameRecordData[] mData;             //数据列表
}
