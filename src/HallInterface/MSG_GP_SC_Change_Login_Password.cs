using System;
using System.Runtime.InteropServices;

namespace HallInterface
{
    /// <summary>
    /// 修改登录密码结果 (HandleCode 0): the new MD5 password. 64 bytes.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class MSG_GP_SC_Change_Login_Password
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public sbyte[] szNewMD5Pass = new sbyte[64];
    }
}
