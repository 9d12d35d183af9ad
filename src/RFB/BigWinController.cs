/*
 * Plays the end-of-round result display. If the player's money change is above zero, the big-win
 * show plays with the settle data and a win sound. Otherwise, the no-win show displays settled
 * money minus current money with a regret sound. Both paths raise the black background and wait
 * three seconds, then close both shows and the background. The S_C_GS_Settle overload copies the
 * needed fields into an S_C_Settle and starts the same coroutine.
 */
using UnityEngine;
using System.Collections;
using Tools;
using EventHandleModel;
using System.Collections.Generic;

namespace RFB
{
    public class BigWinController : MonoBehaviour
    {
        public BigWinShow bigWin;
        public BigWinShow noBigWin;

        public IEnumerator ShowBigWin(S_C_Settle data)
        {
            // Nothing is shown if either display is unassigned.
            if (bigWin != null && noBigWin != null)
            {
                if (RFB_GameData.Instance.myMoneyChange <= 0)
                {
                    // Example: 900 settled against 1000 current shows -100.
                    ShowNoBigWin(data.myCurrentMoney - RFB_GameData.Instance.myCurrentMoney);
                    AudioPlayer.PlaySound(ConstData.Mc_Pitty);
                }
                else
                {
                    bigWin.ShowCG(data);
                    AudioPlayer.PlaySound(ConstData.Eft_BigWin);
                }
                HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(new SHOW_BLACK_BG(CG_BG_STATE.BG_OPEN));
                // The three-second hold uses scaled time.
                yield return new WaitForSeconds(3f);
                HideBigWin(); 
            }
        }

        public void ShowBigWin(S_C_GS_Settle data)
        {
            S_C_Settle s = new S_C_Settle();
            s.userIcon = data.userIcon;
            s.userName = data.userName;
            s.userWinMoney = data.userWinMoney;
            s.myCurrentMoney = data.baseCard.baseBet.baseData.myCurrentMoney;
            StartCoroutine(ShowBigWin(s));
        }

        public void ShowNoBigWin(long data)
        {
            if (noBigWin != null)
            {
                noBigWin.ShowNoBigWinCG(data);
            }
        }

        public void HideBigWin()
        {
            if (bigWin != null)
            {
                bigWin.gameObject.SetActive(false);
                noBigWin.gameObject.SetActive(false);
                HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(new SHOW_BLACK_BG(CG_BG_STATE.BG_CLOSE));
            }
        }
    }
}
