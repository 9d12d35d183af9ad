using UnityEngine;
using UnityEngine.UI;

namespace Slots
{
    /// <summary>
    /// The player's money, added by GameManager: the money the player sat down with, then the
    /// money of each spin's result (UIEventListenerCenter).
    /// </summary>
    public class UserInfoController : MonoBehaviour
    {
        private Text MoneyText;

        void Awake()
        {
            MoneyText = transform.Find("UIRoot/TopUI/UserInfo/MoneyText").GetComponent<Text>();
        }

        void Start()
        {
            ShowMoney(GameLogicTable.Instance.myInfo.Money);
        }

        public void ShowMoney(long money)
        {
            MoneyText.text = money.ToString();
        }
    }
}
