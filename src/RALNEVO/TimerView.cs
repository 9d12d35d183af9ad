/*
 * Runs the on-screen countdown bar and text, and can show the compare effect. Each Show…Remind
 * call goes through SetValue, which stores the texts and the time span and shows the tips. Update
 * then counts down once per second and drains the bar. It switches to the end text when the span
 * runs out and hides the tips one second later.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace RALNEVO
{
    public class TimerView : ViewBehaviour
    {
        #region 变量

        private GameObject tips;
        private Image line;
        private Text remindText;
        private ShowCompare showcompare;

        private float totalTime;
        private float surplusTime;
        private string startText;
        private string endText;

        /// <summary>
        /// timer measures time toward the next one-second tick, while timer2 is the time elapsed
        /// since the countdown started.
        /// </summary>
        private float timer;

        private float timer2;
        #endregion
        #region 隔离器猥琐区域

        protected override void BindObjects()
        {
            base.BindObjects();
            tips = RichBehaver.SearchChild<Transform>(transform, "SmallTips").gameObject;
            line = RichBehaver.SearchChild<Image>(tips.transform, "line");
            remindText = RichBehaver.SearchChild<Text>(tips.transform, "Text");
            showcompare = RichBehaver.SearchChild<ShowCompare>(transform, "CompareStart");
        }
        #endregion
        private void SetValue(string start, string end, float time)
        {
            // One second is taken off the given span. Example: time 10 gives a totalTime of 9, and
            // the label shows 8, 7, … after each second. The end text appears at about 9 seconds
            // and the tips hide at 10.
            totalTime = time - 1;
            surplusTime = time-1;
            timer2 = 0;
            startText = start;
            endText = end;
            line.fillAmount = 1;
            tips.SetActive(true);
        }
        /// <summary>
        /// 显示免费倒计时
        /// </summary>
        /// <param name="FreeTime"></param>
        public void ShowFreeRemind(float FreeTime)
        {
            SetValue("游戏即将开始：", "游戏开始！", FreeTime);
        }
        /// <summary>
        /// 显示下注倒计时
        /// </summary>
        /// <param name="BetTime"></param>
        public void ShowBetRemind(float BetTime)
        {
            SetValue("下注剩余时间：", "下注时间到，停止下注", BetTime);
        }
        /// <summary>
        /// 显示当前游戏不下注倒计时
        /// </summary>
        /// <param name="totalTime"></param>
        public void ShowNoBetRemind(float totalTime)
        {
            SetValue("游戏进行中，请稍等：", "游戏即将开始", totalTime);
        }

        public void ShowCompare()
        {
            showcompare.gameObject.SetActive(true);
        }
        /// <summary>
        /// 关闭开始倒计时界面
        /// </summary>
        public void HideTips()
        {
            tips.SetActive(false);
        }
        /// <summary>
        /// 显示无庄
        /// </summary>
        public void ShowNoZhuangRemind()
        {
            // This sets a 100-second span and the text, and restarts the countdown from 100.
            tips.SetActive(true);
            // endText keeps whatever the previous SetValue call left, and the bar fill is not
            // reset here.
            totalTime = 100;
            surplusTime = totalTime;
            timer2 = 0;
            startText = "暂无庄家，等待玩家上庄开始游戏";
        }

        private void Update()
        {
            if (!tips.gameObject.activeSelf)
                return;
            timer += Time.deltaTime;
            timer2 += Time.deltaTime;
            // A tick only happens while the span lasts. The Warning sound is queued on ticks that
            // show 3 down to 0.
            if (timer >= 1 && timer2 <= totalTime)
            {
                timer = 0;
                surplusTime--;               
                remindText.text = string.Format("{0}{1}", startText, surplusTime.ToString());
                if (surplusTime <= 3 && surplusTime >= 0)
                {
                    Dispatcher.Instance.TriggerEvent(ViewEvent.PlaySound, "Warning");
                }
            }
            if (totalTime > timer2)
            {
                // This branch only runs while totalTime exceeds timer2, which is never negative,
                // so the divisor here is never zero.
                line.fillAmount = (totalTime - timer2) / totalTime;
            }
            else
            {
                remindText.text = endText;
                line.fillAmount = 0;
            }
            if (timer2 - totalTime >= 1)
            {
                timer2 = 0;
                tips.gameObject.SetActive(false);
            }
        }
    }
}
