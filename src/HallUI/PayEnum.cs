/*
 * PayPanelType starts at 1, while PayType counts from aliPay = 0 to AppStore = 4, and each PayType
 * member carries an HNPropertiesDesc label.
 */
namespace HallUI
{
    /// <summary>
    /// 支付类型
    /// </summary>
    public enum PayPanelType
    {
        PanelPay = 1,//充值
        PanelExchange,//兑换
    }

    /// <summary>
    /// 产品点卡类型
    /// </summary>
    public enum PayType
    {
        [HNPropertiesDesc("支付宝")]
        aliPay,
        [HNPropertiesDesc("微信")]
        weiXinPay,
        [HNPropertiesDesc("点卡")]
        cardPay,
        [HNPropertiesDesc("智付")]
        dinPay,
        [HNPropertiesDesc("苹果商店")]
        AppStore,
    }
}
