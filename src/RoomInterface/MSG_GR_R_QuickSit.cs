using System;
using System.Runtime.InteropServices;

namespace RoomInterface
{
    /// <summary>
    /// 快速坐下 (102/27): the wanted seat, 255 = any. 4 bytes.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class MSG_GR_R_QuickSit
    {
        public int DeskStation;
    }
}
