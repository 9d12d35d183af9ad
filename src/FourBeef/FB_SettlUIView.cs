/*
 * Shows the settlement panel with each seat's name and signed money change for the round. Awake
 * caches a User<i>/Name and User<i>/Money text pair under SettlePanel for each seat. ShowSettleUI
 * fills them from FB_UserDataProxy arrays, indexed by seat, then reveals the panel.
 */
using UnityEngine;
using UnityEngine.UI;

namespace FourBeef
{
    /// <summary>
    /// 结算面板: 每个座位的名字和本局输赢
    /// </summary>
    public class FB_SettlUIView : MonoBehaviour
    {
        private GameObject SettlePanel;
        private Text[] UserName = new Text[FBTools_Config.PLAYERNUM];
        private Text[] ChangeMoney = new Text[FBTools_Config.PLAYERNUM];

        private void Awake()
        {
            FindChildren();
        }

        private void FindChildren()
        {
            // Children User0 through User(PLAYERNUM−1) must exist with Name and Money texts, or
            // Awake throws on the missing lookup.
            SettlePanel = transform.Find("SettlePanel").gameObject;
            for (int i = 0; i < FBTools_Config.PLAYERNUM; i++)
            {
                UserName[i] = SettlePanel.transform.Find("User" + i + "/Name").GetComponent<Text>();
                ChangeMoney[i] = SettlePanel.transform.Find("User" + i + "/Money").GetComponent<Text>();
            }
        }

        public void ShowSettleUI()
        {
            // Indexed by client seat, like the other per-seat data in the proxy.
            string[] names = FB_UserDataProxy.GetInstance.GetUserName();
            long[] change = FB_UserDataProxy.GetInstance.GetMoneyChange();
            for (int i = 0; i < FBTools_Config.PLAYERNUM; i++)
            {
                UserName[i].text = names[i];
                // A seat with no name gets empty money text. A positive change gets a leading +
                // and a negative one already has its minus sign: 50 shows +50, −30 shows −30, 0
                // shows 0.
                ChangeMoney[i].text = names[i] == null ? string.Empty : (change[i] > 0 ? "+" : "") + change[i].ToString();
            }
            SettlePanel.SetActive(true);
        }

        public void HideSettleUI()
        {
            SettlePanel.SetActive(false);
        }
    }
}
