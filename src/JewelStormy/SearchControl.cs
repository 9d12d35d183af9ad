/*
 * Runs the treasure-box pick. Init stores the box amounts and reopens every box. A click sends one
 * search request. StartSearch locks all boxes, reveals the chosen amount and plays the award
 * sound. ShowSettleAccounts passes the final points to the settlement panel.
 */
using UnityEngine;
using UnityEngine.UI;

namespace JewelStormy
{
    /// <summary>
    /// 寻宝 (level 4): the player opens one of the treasure boxes (C_S_SEARCH); the result shows
    /// the box's money and the round is settled by GameOver.
    /// </summary>
    public class SearchControl : MonoBehaviour
    {
        public Button[] Boxes;
        public Text[] BoxTexts;
        public Text GamePointCurrentText;
        public Text GamePointTotalText;
        public SettleAccountsControl SettleAccounts;

        private int[] treasureMoney = new int[5];
        private bool searched;

        void Start()
        {
            for (int i = 0; i < Boxes.Length; i++)
            {
                // Copies the loop variable, so each listener sends its own box index rather than
                // the final value of i.
                int index = i;
                Boxes[i].onClick.AddListener(() => Search(index));
            }
        }

        public void Init(int[] money)
        {
            // Keeps the caller's array itself, not a copy.
            treasureMoney = money;
            searched = false;
            // BoxTexts must be at least as long as Boxes, or this loop throws.
            for (int i = 0; i < Boxes.Length; i++)
            {
                Boxes[i].interactable = true;
                BoxTexts[i].text = string.Empty;
            }
        }

        public void SetMoney(long gameMoney, long userMoney)
        {
            GamePointCurrentText.text = gameMoney.ToString();
            GamePointTotalText.text = userMoney.ToString();
        }

        public void Search(int index)
        {
            // Only the first click after each Init sends a request; only Init clears the flag.
            if (searched)
            {
                return;
            }
            searched = true;
            GameLogicTable.Instance.RequestSearch(index);
        }

        public void StartSearch(int result, long gameMoney)
        {
            for (int i = 0; i < Boxes.Length; i++)
            {
                Boxes[i].interactable = false;
            }
            // A result outside either array reveals no amount, but the boxes stay locked and the
            // points still update.
            if (result >= 0 && result < BoxTexts.Length && result < treasureMoney.Length)
            {
                BoxTexts[result].text = treasureMoney[result].ToString();
            }
            GamePointCurrentText.text = gameMoney.ToString();
            GameResource.Instance.Play("INDINAN_AWARD");
        }

        public void ShowSettleAccounts(long gameMoney, long userMoney)
        {
            SettleAccounts.SettleAccounts(userMoney, gameMoney);
        }
    }
}
