/*
 * Animates a jackpot counter from the last value shown to a new one. ShowNumCG sets the target and
 * starts a coroutine that adds a fixed step refreshFrequency times, waiting totalTime /
 * refreshFrequency between steps, then snaps to the exact target. While AutoShow is on, Update
 * polls RFB_GameData for a new jackpot value and starts the animation.
 */
using Content;
using EventHandleModel;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace RFB
{
    public class JackpotNumShow : MonoBehaviour
    {
        public Text Num;
        public bool AutoShow = true;
        [SerializeField]
        private float refreshFrequency = 60;
        [SerializeField]
        private float totalTime = 2f;
        long nowNum = 0;
        long lastNum = 0;
        WaitForSeconds delate;
        long differenceValue;
        long delateValue;
        Coroutine showCoroutine;

        /// <summary>
        /// Only writes the text; lastNum is left unchanged, so the next animation still starts from
        /// the previously tracked value.
        /// </summary>
        public void InitNum(long num)
        {
            Num.text = GetString.GetJackpotStr(num);
        }

        public void ShowNumCG(long num)
        {
            nowNum = num;
            // Values of 999999999 or more are not animated; they are written to the text at once.
            if (nowNum == lastNum || nowNum >= 999999999)
            {
                //如果金额不相同播放动画 or 大于999999999则不播放跳跃
                if (nowNum >= 999999999)
                {
                    InitNum(lastNum = nowNum);
                }
                return;
            }
            // Stopping the running animation leaves lastNum at its partly counted value, so the
            // new animation counts on from the number already on screen.
            if (showCoroutine != null)
            {
                StopCoroutine(showCoroutine);
            }
            SetCalculateValue();
            showCoroutine = StartCoroutine(ShowNumChangeCG());
        }

        /// <summary>
        /// The wait is created once, so later changes to totalTime or refreshFrequency don't alter
        /// it. With the defaults, the wait is 2 / 60 ≈ 0.033 s; a difference of 600 gives a step of
        /// 10, while 100 gives 1 (1.67 truncated).
        /// </summary>
        private void SetCalculateValue()
        {
            if (null == delate)
            {
                delate = new WaitForSeconds(totalTime / refreshFrequency);
            }
            differenceValue = (nowNum - lastNum);
            delateValue = (long)(differenceValue / refreshFrequency);
        }

        private IEnumerator ShowNumChangeCG()
        {
            for (int i = 0; i < refreshFrequency; i++)
            {
                Num.text = GetString.GetJackpotStr(lastNum += delateValue);
                yield return delate;
            }
            // The step is truncated, so the loop can stop short: for a difference of 100, it
            // reaches only lastNum + 60 before this line sets the exact value.
            Num.text = GetString.GetJackpotStr(nowNum);
            lastNum = nowNum;
            // When not in auto mode, the counter finishes, pauses half a second, then raises
            // SHOW_JACKPOT.
            if (!AutoShow)
            {
                yield return new WaitForSeconds(0.5f);
                EventCenter.Instance.TriggerEvent(new SHOW_JACKPOT());
            }
        }

        /// <summary>
        /// Returns early when game data is gone or already matches what is shown; otherwise
        /// animates only in auto mode and only when the value differs from the current target.
        /// </summary>
        void Update()
        {
            if (!RFB_GameData.IsAlive || RFB_GameData.Instance.currentJackpotValue == lastNum)
            {
                return;
            }
            if (RFB_GameData.Instance.currentJackpotValue != nowNum && AutoShow)
            {
                nowNum = RFB_GameData.Instance.currentJackpotValue;
                ShowNumCG(nowNum);
            }
        }
    }
}
