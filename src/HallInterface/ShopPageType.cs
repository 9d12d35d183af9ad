namespace HallInterface
{
    /// <summary>
    /// 商城页面类型
    /// </summary>
    public enum ShopPageType
    {
        kPageGold = 0,//金币界面
        kPageDiamond,//钻石界面
        kPageVip,//vip界面
        kPageLuckyBuy,//抢购界面
        /// <summary>
        /// kDefault is last, value 4, after the real pages.
        /// </summary>
        kDefault,
    }
}
