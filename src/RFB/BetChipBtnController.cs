/*
 * Keeps the chip buttons' face values matched to the player's money. Each frame in which
 * RFB_GameData's money differs from the cached mycurrentMoney, the new amount is cached and
 * SetBetChipNum runs. SetBetChipNum finds the first chipLimit tier that the money fits under. It
 * shows that tier's block of chipValues on the buttons, and ResetChosenChipNums then copies the
 * value of the button that is on into RFB_GameData.chosenChipValue. InitBtnText runs the same
 * refresh on demand.
 */
using UnityEngine;
using UnityEngine.UI;

namespace RFB
{
    public class BetChipBtnController : MonoBehaviour
    {
        /// <summary>
        /// 筹码button
        /// </summary>
        public BetChipBtn[] betchip;

        /// <summary>
        /// 当前筹码
        /// </summary>
        public long mycurrentMoney=0;

        /// <summary>
        /// 设置筹码
        /// </summary>
        void SetBetChipNum()
        { 
            int range = -1;
            int len = RFB_GameData.Instance.chipLimit.Count;
            int btnLen = betchip.Length;
            // chipValues is read as consecutive blocks of btnLen values, one block per tier; with
            // 9 values and 3 buttons each block holds 3.
            int betchipCount = RFB_GameData.Instance.chipValues.Count / btnLen;
            //from lowest to highest,judge where the value is in 
            for(int i=0;i< len;i++)
            {
                // Tiers are checked in list order, and money equal to a limit still falls inside
                // that tier.
                if (mycurrentMoney <= RFB_GameData.Instance.chipLimit[i])
                {
                    range = i;
                    break;
                }
            }
            if (range == -1)
            {
                range = 2;//if the money is too high is most highest range.
            }
            
            for (int i = 0; i < btnLen; i++)
            {
                // Example: range 1, betchipCount 3 and i 2 read chipValues[5]. The index depends
                // only on i, so a null button still leaves its slot unused.
                int realIndex = range * betchipCount + i;
                if (betchip[i] != null)
                {
                    betchip[i].SetValueAndShow(RFB_GameData.Instance.chipValues[realIndex]);
                }
            }
            // Runs after the values change, so chosenChipValue holds the new face value of the
            // selected button and not the old one.
            ResetChosenChipNums();

        }

        /// <summary>
        /// 初始化筹码的数字，并重新重置选择的筹码类型的数值
        /// </summary>
        void ResetChosenChipNums()
        {
            for (int i = 0; i < betchip.Length; i++)
            {
                // The first button that reports itself on wins; if none is on, chosenChipValue
                // keeps its previous value.
                if (betchip[i].buttonIsOn())
                {
                    RFB_GameData.Instance.chosenChipValue = betchip[i].GetButtonValue();
                    break;
                }
            }
        }

        public void ResetBtnState()
        {
            foreach (var item in betchip)
            {
                item.CloseBtn();
            }
        }

        public void InitBtnText(long currentMoney)
        {
            // Returns before game data exists or before any chip value arrives, since
            // SetBetChipNum indexes chipValues.
            if (!RFB_GameData.IsAlive || RFB_GameData.Instance.chipValues.Count < 1)
            {
                return;
            }

            mycurrentMoney = currentMoney;

            SetBetChipNum();
        }

        void Update()
        {
            // Comparing with the cached amount means the buttons are rebuilt only when the money
            // changes, not every frame.
            if (!RFB_GameData.IsAlive || RFB_GameData.Instance.myCurrentMoney == mycurrentMoney)
            {
                return;
            }
            if (mycurrentMoney != RFB_GameData.Instance.myCurrentMoney)
            {
                mycurrentMoney = RFB_GameData.Instance.myCurrentMoney;
                SetBetChipNum();
                return;
            }
        }
    }
}
