/*
 * Shows the grand-slam panel and animates the win amount as digit sprites. ShowWinPanel plays
 * sounds, shows 0 and starts a coroutine that counts the shown score up to the configured win
 * money in about 30 steps. After the count ends and a one-second pause, HideWinPanel tells
 * ShowResult the result is finished, then hides every digit and the panel.
 */
using System.Collections;
using System.Collections.Generic;
using Tools;
using UnityEngine;
using UnityEngine.UI;


namespace WaterMargin
{
    public class WinPanelControl : MonoBehaviour
    {
        public static WinPanelControl instance;
        /// <summary>
        /// 大满贯面板
        /// </summary>
        public GameObject winPanel;

        /// <summary>
        /// 星光
        /// </summary>
        private Transform EffectList;

        public Sprite[] sprites;

        private float curtime;

        public Image[] numbers;

        public Transform NumberRoot;

        void Awake()
        {
            // Looks for a sibling named EffectList, so this object must have a parent transform.
            EffectList = this.transform.parent.Find("EffectList");
            instance = this;
        }

        public void OnEnable()
        {

        }

        void ChangeSprite()
        {
        }

        /// <summary>
        /// 显示大满贯面板
        /// </summary>
        public void ShowWinPanel()
        {
            MarginAudioManager.PlayAudioClip(GameConfig.AudioType.Coin);
            ShowNumberImg(0);
            // Played without PlayAudioClip's stop-all, so the coin sound above goes on.
            HNBehaviourSingleton<HNAudioManager>.Instance.Play(ResourcesManager.Instance.getAudioClip);
            StartCoroutine("UpdateWinScore", HNSingleton<GameConfig>.Instance.iWinMoney);
        }

        #region 显示大满贯分数
        /// <summary>
        /// 显示分数图片
        /// </summary>
        /// <param name="score"></param>
        private void ShowNumberImg(long score)
        {
            string digits = score.ToString();
            for (int i = 0; i < digits.Length; i++)
            {
                if (i < digits.Length)
                {
                    // Sprites are indexed by the digit's value, so they must be ordered 0 to 9.
                    // Numbers needs one image per digit, filled from the left.
                    numbers[i].sprite = sprites[int.Parse(digits[i].ToString())];
                    numbers[i].gameObject.SetActive(true);
                }
                else
                {
                    numbers[i].gameObject.SetActive(false);
                }
            }
        }
        /// <summary>
        /// 显示获得分数过程
        /// </summary>
        /// <param name="winScore"></param>
        /// <returns></returns>
        IEnumerator UpdateWinScore(long winScore)
        {
            winPanel.SetActive(true);
            long scoreShow = 0;
            //每次增长数字分数
            long perMoney = 0;
            // Rounds the step up so about 30 steps reach the total. For example, 100 gives 4 per
            // step and takes 25 steps.
            if ((winScore % 30) == 0)
            {
                perMoney = winScore / 30;
            }
            else
            {
                perMoney = winScore / 30 + 1;
            }
            float time = 0;
            // A win of 0 skips the loop entirely.
            while (time <= 1.2f && scoreShow != winScore)
            {
                scoreShow = scoreShow + perMoney;
                // Clamps the final step so the count never overshoots the total.
                if (scoreShow > winScore)
                {
                    scoreShow = winScore;
                }
                //赋值;
                ShowNumberImg(scoreShow);
                // Counts steps, not real seconds, because each pass waits only until the end of a
                // frame.
                time = time + 0.04f;
                yield return new WaitForEndOfFrame();
            }

            yield return new WaitForSeconds(1f);
            HideWinPanel();
        }

        private void HideNumberImg()
        {
            for (int i = 0; i < numbers.Length; i++)
            {
                numbers[i].gameObject.SetActive(false);
            }
            ShowNumberImg(0);
            winPanel.SetActive(false);
        }
        #endregion
        /// <summary>
        /// 隐藏大满贯面板
        /// </summary>
        public void HideWinPanel()
        {
            // ShowResult is notified before the digits and panel are reset.
            ShowResult.instance.Finished();
            HideNumberImg();
        }
        // Update is called once per frame
        void Update()
        {
            // Keeps curtime cycling from 0 to 1 second.
            curtime += Time.deltaTime;
            if (curtime > 1f)
            {
                curtime = 0;
            }
        }
    }
}
