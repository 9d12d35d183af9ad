using System;
using System.Runtime.InteropServices;

namespace HallInterface
{
    /// <summary>
    /// 钻石兑换金币成功 (161/3): gold and diamonds after the exchange, and the gold it
    /// gave. 8 + 8 + 8 = 24 bytes.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class MSG_GP_MoneyExchage_Succeed
    {
        public long iUserMoney;

        public long iUserDiamond;

        public long iExchangedMoney;
    }
}
