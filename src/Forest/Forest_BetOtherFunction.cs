/*
 * Handles the three utility buttons: one shows or hides the chip-exchange panel, one bets the
 * selected chip on all twelve areas, and one clears the bets. The bet and clear actions stop when
 * SystemControl reports betting closed. Otherwise they end with a single PlayerData.SubmitBet, not
 * one per area.
 */
using UnityEngine;
using Tools;
namespace Forest
{
    /// <summary>
    /// 绑定拥有除按钮外的 其他功能
    /// </summary>
    public class Forest_BetOtherFunction : Forest_ButtonBindFunction
    {
        public static Forest_BetOtherFunction Instance;
        private GameObject ExchangeUI;
        void Awake()
        {
            Instance = this;
            RootUI = this.gameObject;
            // Relies on Forest_GamePlay.Instance, which Forest_GamePlay sets before adding the
            // controllers that create this component. Activating the panel here triggers its
            // OnEnable reset.
            ExchangeUI = Forest_GamePlay.Instance.transform.Find("FrontUI/ExchangeChips").gameObject;
            ExchangeUI.gameObject.SetActive(true);
            BindObjectClick("ExchangeButton", OnExChangeClick);
            BindObjectClick("AllBetButton", OnAllBetClick);
            BindObjectClick("ClearButton", OnClearClick);
        }

        public void OnExChangeClick(GameObject go)
        {
            //判断兑换筹码ui是否显示
            if(!ExchangeUI.gameObject.activeSelf)
            {
                ExchangeUI.gameObject.SetActive(true);
            }
            else
            {
                ExchangeUI.gameObject.SetActive(false);
            }
           
        }
        public void OnAllBetClick(GameObject go)
        {
            if (!SystemControl.Instance.BetAllowable)
            {                
                return;
            }
            
            // Each area goes through Forest_BetAnimal.AddBet, so a refused area is skipped without
            // ending the loop.
            for (int i = 0; i < 12; i++)
            {
              Forest_BetAnimal.Instance.AddBet(i);
            }
            
            HNSingleton<PlayerData>.Instance.SubmitBet();         
        }
        public void OnClearClick(GameObject go)
        {
            if(!SystemControl.Instance.BetAllowable)
            {
                PopMessageView.Instance.ShowPopMessage("当前不可下注！");
                return;
            }
            // The bets are cleared locally first and then the cleared state is submitted.
            HNSingleton<PlayerData>.Instance.CleanBet();
            HNSingleton<PlayerData>.Instance.SubmitBet();

        }
      

    }
}
