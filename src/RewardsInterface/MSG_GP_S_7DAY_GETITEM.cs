using System;
using System.Runtime.InteropServices;

namespace RewardsInterface
{
    namespace Login7DaysReward
    {
        /// <summary>
        /// 领取7日奖励结果 (160/4): result (0 = 成功) and the day's item; a MSG_GP_S_UserSyncData follows it.
        /// 4 + 17 = 21 bytes.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public class MSG_GP_S_7DAY_GETITEM
        {
            public int isGetResult;
            public MSG_GP_7DAY_LOGIN_ITEM mItemData;
        }
    }
}
