/*
 * Plays a short intro on the RFB screen using the DOTweenAnimation components in its children.
 * Awake collects them and hides the object, and ShowCG reads the tween lengths once and starts the
 * coroutine. PlayCG fades in and plays the "IN" tweens, waits one second, plays the "OUT" tweens
 * with a fade out, then hides itself.
 */
using Content;
using DG.Tweening;
using EventHandleModel;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace RFB
{
    public class StartShow : MonoBehaviour
    {
        private List<DOTweenAnimation> animList = new List<DOTweenAnimation>();
        string inName = "IN";
        string outName = "OUT";
        WaitForSeconds stopTime = new WaitForSeconds(1);
        WaitForSeconds outTime = new WaitForSeconds(0.3f);
        /// <summary>
        /// -1 means the length has not been read yet.
        /// </summary>
        float outCGTime = -1;
        float inCGTime = -1;

        void Awake()
        {
                animList.AddRange(transform.GetComponentsInChildren<DOTweenAnimation>());
            gameObject.SetActive(false);
        }

        /// <summary>
        /// The tween with id "OUT" sets outCGTime, and any other sets inCGTime. The scan stops once
        /// both are set, and it is skipped once outCGTime is known, so without an "OUT" tween it
        /// runs on each ShowCG.
        /// </summary>
        private void SetTime()
        {
            if (outCGTime != -1 || animList.Count < 1)
            {
                return;
            }
            foreach (DOTweenAnimation item in animList)
            {
                if (outCGTime != -1 && inCGTime != -1)
                {
                    return;
                }
                if (null != item && item.id == outName)
                {
                    outCGTime = item.duration;
                }
                else if (null != item)
                {
                    inCGTime = item.duration;
                }
            }
        }

        public void ShowCG()
        {
            gameObject.SetActive(true);
            SetTime();
            StartCoroutine(PlayCG());
        }


        IEnumerator PlayCG()
        {
            DoFade.DoFadeIn(transform, inCGTime);
            // animList[0] is only used to call DOTween's id-based restart, but it needs at least
            // one child animation or this throws.
            animList[0].DORestartAllById(inName);
            yield return stopTime;
            animList[0].DORestartAllById(outName);
            DoFade.DoFadeOut(transform, outCGTime);
            // The 0.3 s wait is fixed and doesn't depend on outCGTime.
            yield return outTime;
            ShowOrHide(false);
        }

        public void ShowOrHide(bool ishow)
        {
            gameObject.SetActive(ishow);
        }
    }
}
