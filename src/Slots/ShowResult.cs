using UnityEngine;

namespace Slots
{
    /// <summary>
    /// Shows the win of a spin: a win opens the bonus panel, which takes the money when it closes;
    /// then auto play spins again or the round finishes.
    /// </summary>
    public class ShowResult : MonoBehaviour
    {
        public static ShowResult instance;

        void Awake()
        {
            instance = this;
        }

        public void GetWinMoneyFun()
        {
            Tools.HNSingleton<GameConfig>.Instance.GameState = 4;
            Tools.HNSingleton<GameConfig>.Instance.changeState = false;
            if (Tools.HNSingleton<GameConfig>.Instance.iWinMoney > 0 && CaijinPanel.Instance != null)
            {
                CaijinPanel.Instance.ShowCaijinPanel();
            }
            else
            {
                GetMoney();
            }
        }

        public void GetMoney()
        {
            Tools.HNSingleton<GameConfig>.Instance.iWinMoney = 0;
            if (Tools.HNSingleton<GameConfig>.Instance.IsAuto)
            {
                TurnControl.instance.BeginTurn();
            }
            else
            {
                BtnController.Instance.IfAutoOn();
            }
        }
    }
}
