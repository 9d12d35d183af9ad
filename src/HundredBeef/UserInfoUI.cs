/*
 * Holds the player's achievement and money as local totals and rewrites both text fields after
 * every change.
 */
using UnityEngine.UI;

namespace HundredBeef
{
    /// <summary>
    /// 自己的名字、成绩和金币
    /// </summary>
    public class UserInfoUI : SingletonMono<UserInfoUI>
    {
        private long achieve;
        private long money;

        public void SetUserInfoUI(string name, long achieveMoney, long userMoney)
        {
            // The name is written only here, because Refresh rewrites just Achieve and Money.
            transform.Find("Name").GetComponent<Text>().text = name;
            achieve = achieveMoney;
            money = userMoney;
            Refresh();
        }

        /// <summary>
        /// 本局成绩累加到总成绩
        /// </summary>
        public void SetUserInfoUIOfAchievement(long win)
        {
            achieve += win;
            Refresh();
        }

        /// <summary>
        /// isAdd 为 true 时加钱(结算), 否则扣钱(下注)
        /// </summary>
        public void SetUserInfoUIOfMoney(long value, bool isAdd)
        {
            // Nothing stops the total from going below zero: taking 500 from 300 shows -200.
            money = isAdd ? money + value : money - value;
            Refresh();
        }

        /// <summary>
        /// Children are looked up by name on every call, so a missing Achieve or Money child
        /// throws.
        /// </summary>
        void Refresh()
        {
            transform.Find("Achieve").GetComponent<Text>().text = achieve.ToString();
            transform.Find("Money").GetComponent<Text>().text = money.ToString();
        }
    }
}
