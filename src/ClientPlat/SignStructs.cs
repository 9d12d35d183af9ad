namespace ClientPlat
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// 签到信息 (160/1, HandleCode SIGN_CHECK.ASS_GP_SIGN_CHECK_RESULT): iRs 1 = signed today, the
    /// money got today, days signed in a row and the eight amounts of the wheel. 4 + 4 + 1 + 32 = 41 bytes.
    /// </summary>
    [Serializable, StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class MSG_GP_S_SIGN_CHECK_RESULT
    {
        public int iRs;

        public int iGetMoney;

        public byte byCountDay;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public int[] money = new int[8];
    }

    /// <summary>
    /// 签到结果 (160/2; HandleCode 127 = already signed, no body): iRs, the wheel part hit and the
    /// money got. 4 + 4 + 4 = 12 bytes.
    /// </summary>
    [Serializable, StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class MSG_GP_S_SIGN_DO_RESULT
    {
        public int iRs;

        public int iMoneyIndex;

        public int iGetMoney;
    }

    /// <summary>
    /// 请求任务列表 (156/1): no fields; sent as a 1-byte body.
    /// </summary>
    [Serializable, StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class MSG_GP_S_GET_TASKLIST
    {
    }
}
