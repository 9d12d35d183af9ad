using System;
using System.Runtime.InteropServices;

namespace RewardsInterface
{
    namespace Login7DaysReward
    {
        /// <summary>
        /// 7日登陆的一天: reward item, icon, amount and status (0 未到, 1 已领取, 2 可领取).
        /// A struct, so seven of them lie inline in MSG_GP_S_7DAY_LOGIN_LIST. 4 + 4 + 8 + 1 = 17 bytes.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct MSG_GP_7DAY_LOGIN_ITEM
        {
            public int rewardItemId;
            public int IconID;
            public long rewardCount;
            public byte status;
        }
    }
}
