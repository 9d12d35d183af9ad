/*
 * Fills a settlement panel with a kill count for each fish kind and with the score totals, and
 * handles leaving the game from it. On leaving, a confirmation box runs the quick exit while the
 * panel shrinks and hides itself. A static field holds the most recently awakened instance.
 */
using UnityEngine;
using Tools;
using DG.Tweening;
using UnityEngine.UI;

namespace Fisherman3D
{
    public class CalcPanel : MonoBehaviour
    {
        public static CalcPanel Intance;

        int[] ratio = new int[]{2,2,3,4,5,6,7,8,9,9,10,12, 15,18,20,25,30,40,100,45,50,200,300,20,280,250,100,204,30,60,0,0,0};

        private void Awake()
        {
            Intance = this;
        }

        public void CalcFish()
        {
            int[] list = FishManager.instance.killedFishList;
            // Each index i of the kill list needs a matching child at FishList/fish (i)/num.
            for (int i = 0; i < list.Length; i++)
            {
                Text text = transform.Find("FishList/fish (" + i + ")/num").GetComponent<Text>();
                text.text = "x" + list[i].ToString();
            }
            Text gettext = transform.Find("GetMoney").GetComponent<Text>();
            if (gettext != null)
            {
                gettext.text = GameConfig.Instance.totalCount.ToString();
            }
            Text totaltext = transform.Find("TotalMoney").GetComponent<Text>();
            if (totaltext != null)
            {
                // The total is read from the score array at the local player's logic seat.
                totaltext.text = GameConfig.Instance.fish_score[GameLogicTable.Instance.myInfo.LogicSeat] + "";
            }
        }

        public void QucikFishGame(BLMGameRunState state)
        {
            MessageBox.Show("确定退出到大厅?", null, () =>
            {
                GameManager.instance.QuickGame(state);
            });

            // The shrink tween starts at once without waiting for the dialog's answer, and it
            // calls Close when it ends.
            gameObject.transform.DOScale(0, 0.5f).OnComplete(Close);
        }
        public void Close()
        {
            if (gameObject.activeSelf)
            {
                gameObject.SetActive(false);
            }
        }
    }
}
