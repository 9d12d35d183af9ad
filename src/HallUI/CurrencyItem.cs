namespace HallUI
{
    /// <summary>
    /// 货币物品: item ids 1001 金币, 1002 钻石, 1003 VIP; ids from kHeadItemBase on are head icons
    /// (icon id = head logo id + 20000, as UserInfo looks them up).
    /// </summary>
    public class CurrencyItem
    {
        public const int kGold = 1001;
        public const int kDiamond = 1002;
        public const int kVip = 1003;
        public const int kHeadItemBase = 20000;

        public static HallItem CreateItem(int id, long count)
        {
            return CreateItem(id, DefaultIcon(id), count);
        }

        public static HallItem CreateItem(int id, int iconId, long count)
        {
            HallItem item = new HallItem();
            item.ItemId = id;
            item.IconId = iconId;
            item.ItemName = Name(id);
            item.Count = (int)count;
            return item;
        }

        /// <summary>
        /// 是否头像奖励 (the player's head list must be fetched again once it is received)
        /// </summary>
        public static bool IsRewardIcon(int id)
        {
            return id >= kHeadItemBase;
        }

        public static string Name(int id)
        {
            switch (id)
            {
                case kGold:
                    return "金币";
                case kDiamond:
                    return "钻石";
                case kVip:
                    return "VIP";
            }
            if (IsRewardIcon(id))
            {
                return "头像";
            }
            return string.Empty;
        }

        static int DefaultIcon(int id)
        {
            switch (id)
            {
                case kGold:
                    return IconIDConfig.kGold_S1_1;
                case kDiamond:
                    return IconIDConfig.kDiamond_S1_1;
                case kVip:
                    return IconIDConfig.kVip7Days;
            }
            return id;
        }
    }
}
