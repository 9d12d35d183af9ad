/*
 * Toggles the banker-list background: each call flips its game object between shown and hidden.
 */
namespace HundredBeef
{
    /// <summary>
    /// 上庄列表背景
    /// </summary>
    public class BankerListBg : SingletonMono<BankerListBg>
    {
        public void ShowBankListUI()
        {
            gameObject.SetActive(!gameObject.activeSelf);
        }
    }
}
