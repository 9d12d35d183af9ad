/*
 * Request body naming the player whose name is wanted; its single int field gives the packed
 * 4-byte layout.
 */
using System;
using System.Runtime.InteropServices;

namespace HallInterface
{
    /// <summary>
    /// 通过玩家ID获取玩家名 (154/1). 4 bytes.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class MSG_GP_CS_GETUserName
    {
        public int dwUserID;
    }
}
