/*
 * Holds static settings that other code reads: six product identifiers, app id and key pairs for
 * several services, and paired bundle and scheme strings. The one instance value, secret, is set
 * on the component, and Init copies it into the static AssetsManager.EncryptBundleEditor.secret,
 * so Init must run before that static is read.
 */
using UnityEngine;

/// <summary>
/// 配置
/// </summary>
public class BaseConfig : MonoBehaviour
{

    /// <summary>
    /// 应用在统计版的 appid和密钥
    /// </summary>
    public static string[] productId = { "com.zaltetix.vip.60.6", "com.zaltetix.vip.180.18", "com.zaltetix.vip.300.30", "com.zaltetix.vip.500.50", "com.zaltetix.vip.1280.128", "com.zaltetix.vip.3280.328"};
    public static string qqAppid = "YOUR_QQ_APP_ID";
    public static string qqAppKey = "YOUR_QQ_APP_KEY";

    public static string wxAppid = "YOUR_WX_APP_ID";
    public static string wxAppKey = "YOUR_WX_APP_KEY";

    public static string uMengKey = "YOUR_UMENG_KEY";
    /// <summary>
    /// android包名和ios回调组
    /// </summary>
    public static string bundle = "weixin";
    public static string schemes = "YOUR_WX_APP_ID";
    public static string bundle1 = "sina";
    public static string schemes1 = "sina.YOUR_SINA_APP_KEY";
    public static string bundle2 = "qq";
    public static string schemes2 = "QQYOUR_QQ_APP_ID_HEX";
    public static string bundle3 = "com.NorlaRio.Hall";
    public static string schemes3 = "Hall";
    public static string bundle4 = "aliPay";
    public static string schemes4 = "alisdkdemo";

    public static string bundle5 = "tencent";
    public static string schemes5 = "tencentYOUR_QQ_APP_ID";

    /// <summary>
    /// Unity serializes this public field, so it can be set per scene object, unlike the statics
    /// above.
    /// </summary>
    public string secret;
    public void Init()
    {
        AssetsManager.EncryptBundleEditor.secret = secret;
    }


}
