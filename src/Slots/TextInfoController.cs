using UnityEngine;
using UnityEngine.UI;

namespace Slots
{
    /// <summary>
    /// The lines and the bet a line, added by GameManager; UIEventListenerCenter shows what the
    /// table holds.
    /// </summary>
    public class TextInfoController : MonoBehaviour
    {
        private Text LineText;
        private Text BetText;

        void Awake()
        {
            LineText = transform.Find("UIRoot/BottomUI/BetLineBtn/LineText").GetComponent<Text>();
            BetText = transform.Find("UIRoot/BottomUI/ChangeBtn/BetText").GetComponent<Text>();
        }

        public void ShowBet(CMD_C_MaxBet bet)
        {
            LineText.text = bet.iLineCount.ToString();
            BetText.text = bet.iBetMoney.ToString();
        }
    }
}
