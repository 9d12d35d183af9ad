/*
 * Singleton that opens the pop-up windows: the chip exchange, the sound settings and the super
 * panel. It forwards hide and enable requests to ChaoDuan only while that panel is open. Awake
 * closes the settings window and opens the exchange window.
 */
using UnityEngine;
using Forest;
namespace Forest
{
    /// <summary>
    /// 可弹出界面的管理者
    /// </summary>
    public class PopWindowManager : MonoBehaviour
    {
        void Awake()
        {
            //记录单例
            Instance = this;
            FindChild();
            //关闭
            SoundsSettings.gameObject.SetActive(false);
            // Activating the exchange window runs its OnEnable, which resets it to zero.
            ExchangeChip.gameObject.SetActive(true);
        }
        void FindChild()
        {
            ExchangeChip = transform.Find("ExchangeChips");
            SoundsSettings = transform.Find("GameSetting");
            // The super panel is a sibling under the parent, not a child of this object.
            ChaoDuanPanel = transform.parent.Find("chaoduan");
        }
        public void ShowExchangeChipWindow()
        {
            ExchangeChip.gameObject.SetActive(true);
            GameResource.Instance.PlayUISelect();
        }
        public void ShowSoundSettingsWindow()
        {
            SoundsSettings.gameObject.SetActive(true);
            GameResource.Instance.PlayUISelect();
        }
        public void ShowChaoDuanWindow()
        {
            ChaoDuanPanel.gameObject.SetActive(true);
            GameResource.Instance.PlayUISelect();
        }
        /// <summary>
        /// 隐藏超端窗体
        /// </summary>
        public void HideChaoduanWindow()
        {
            // Does nothing while the panel is closed.
            if (ChaoDuanPanel.gameObject.activeSelf)
            {
                ChaoDuan.Instance.UnEnable();
            }
        }
        /// <summary>
        /// 是否开启超端确认按钮
        /// </summary>
        public void EnableChaoWindow()
        {
            if (ChaoDuanPanel.gameObject.activeSelf)
            {
                ChaoDuan.Instance.EnableSureButton();
            }
        }

        Transform ExchangeChip;
        Transform SoundsSettings;
        Transform ChaoDuanPanel;
        public static PopWindowManager Instance;
    }//end class
}
