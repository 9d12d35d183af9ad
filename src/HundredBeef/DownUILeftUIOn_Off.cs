/*
 * Switches the left panel between its two buttons, the children KaiBtn and GuanBtn: each method
 * shows one and hides the other. If either child is missing, Find returns null and the call
 * throws.
 */
namespace HundredBeef
{
    /// <summary>
    /// 左侧面板的开/关按钮: 同时只显示一个
    /// </summary>
    public class DownUILeftUIOn_Off : SingletonMono<DownUILeftUIOn_Off>
    {
        public void ShowKaiBtn()
        {
            transform.Find("KaiBtn").gameObject.SetActive(true);
            transform.Find("GuanBtn").gameObject.SetActive(false);
        }

        public void ShowGuanBtn()
        {
            transform.Find("KaiBtn").gameObject.SetActive(false);
            transform.Find("GuanBtn").gameObject.SetActive(true);
        }
    }
}
