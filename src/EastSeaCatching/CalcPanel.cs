/*
 * Fills the settlement panel from the session's running tallies. CalcFish turns the panel on and
 * writes each fish kind's kill count from FishManager.killedFishList into the child "FishList/fish
 * (i)/num". It then shows GameConfig.totalCount as the money gained and the player's fish score
 * for their logical seat as the total.
 */
using UnityEngine;
using UnityEngine.UI;

namespace EastSeaCatching
{
    /// <summary>
    /// 结算面板: shows the player's catch before leaving to the hall.
    /// </summary>
    public class CalcPanel : MonoBehaviour
    {
        public static CalcPanel instance;

        private void Awake()
        {
            instance = this;
        }

        public void CalcFish()
        {
            gameObject.SetActive(true);
            int[] list = FishManager.instance.killedFishList;
            for (int i = 0; i < list.Length; i++)
            {
                // Missing children are skipped, so if only fish (0) through fish (19) exist, the
                // counts for kinds 20 to 31 are never shown.
                Transform num = transform.Find("FishList/fish (" + i + ")/num");
                if (num != null)
                {
                    num.GetComponent<Text>().text = "x" + list[i].ToString();
                }
            }
            Transform gettext = transform.Find("GetMoney");
            if (gettext != null)
            {
                gettext.GetComponent<Text>().text = GameConfig.Instance.totalCount.ToString();
            }
            Transform totaltext = transform.Find("TotalMoney");
            if (totaltext != null)
            {
                totaltext.GetComponent<Text>().text = GameConfig.Instance.fish_score[GameLogicTable.Instance.myInfo.LogicSeat] + "";
            }
        }
    }
}
