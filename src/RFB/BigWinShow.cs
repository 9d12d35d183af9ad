/*
 * Plays the big-win popup. Awake collects every DOTween animation under this object, takes the one
 * on the root as the exit tween and treats the rest as intro tweens, then hides the object. Both
 * public methods fill in the player fields, activate the object and run one coroutine. The
 * coroutine fades in, holds for two seconds, then plays the exit tween and fades out.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

namespace RFB
{
    public class BigWinShow : PlayerShow
    {
        private List<DOTweenAnimation> anim = new List<DOTweenAnimation>();
        private DOTweenAnimation outAnim;
        private WaitForSeconds showTime = new WaitForSeconds(2);

        void Awake()
        {
            anim.AddRange(transform.GetComponentsInChildren<DOTweenAnimation>());
            outAnim = transform.GetComponent<DOTweenAnimation>();
            anim.Remove(outAnim);
            gameObject.SetActive(false);
        }

        public void ShowCG(S_C_Settle data)
        {
            // Icon, name and amount come from PlayerData and RFB_GameData.Instance.myMoneyChange;
            // none of the fields of data are read.
            ResetIcon(PlayerData.userIcon);
            ResetName(PlayerData.userName);
            ResetMoney(RFB_GameData.Instance.myMoneyChange, true, true);
            gameObject.SetActive(true);
            StartCoroutine(ShowCG());
        }

        public void ShowNoBigWinCG(long data)
        {
            // Only the amount is refreshed, so the icon and name stay as the last
            // ShowCG(S_C_Settle) set them.
            ResetMoney(data, true, true);
            gameObject.SetActive(true);
            StartCoroutine(ShowCG());
        }

        private IEnumerator ShowCG()
        {
            if (outAnim != null)
            {
                // Rewinding the exit tween first means a repeated show starts from the exit
                // tween's start pose.
                outAnim.DORewind();
            }
            DoFade.DoFadeIn(transform, anim[0].duration);
            foreach (DOTweenAnimation item in anim)
            {
                item.DORestart();
            }
            yield return showTime;
            outAnim.DORestart();
            DoFade.DoFadeOut(transform, outAnim.duration);

        }
    }
}
