/*
 * VIP state push whose whole body is the single int below.
 */
namespace UserInterface
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// 会员状态推送 (MDM_GP_VIP_PROTOCOL). 4 bytes.
    /// </summary>
    [Serializable, StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class MSG_GP_S_UserMemberData
    {
        public int iMemberValue;
    }
}
