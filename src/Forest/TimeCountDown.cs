/*
 * Counts down whole seconds in a Text label and raises mtimeout once the count passes zero.
 * StartTimeCount shows the start value and enables Update. Update measures real time since the
 * last tick, so Time.timeScale has no effect.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Forest
{
    public class TimeCountDown : MonoBehaviour
    {
        public static TimeCountDown instance;
        public Text CountDown;
        public delegate void TimeOutEvent();
        public event TimeOutEvent mtimeout;//时间到了  

        private float lasettime;
        private int countSecond;
        [HideInInspector]
        public bool IsPause;
        [HideInInspector]
        public bool IsEnable;//激活更新
        void Awake()
        {
            instance = this;
        }

        public void Update()
        {
            if (!IsEnable)
                return;
            // While paused, the reference time is pushed forward every frame, so no second elapses
            // until IsPause is cleared.
            if (IsPause)
            {
                lasettime = Time.realtimeSinceStartup;
            }
            if (TimeOut())
            {
                ChangeText();
            }
        }

        private void ReSet()
        {
            lasettime = Time.realtimeSinceStartup;
        }

        private bool TimeOut()
        {
            var realtime = Time.realtimeSinceStartup;
            float timedown = realtime - lasettime;

            if (timedown >= 1)
            {
                lasettime = realtime;
                return true;
            }
            return false;
        }

        private void ChangeText()
        {
            // With a start of 20 the label steps 19, 18 ... 0, one second apart. On the next tick
            // the count reaches -1, mtimeout fires and updates stop, about 21 seconds after the
            // start.
            countSecond--;
            if (countSecond >= 0)
            {
                showText(countSecond);
            }
            else
            {
                TimeOutEventMessage();
                IsEnable = false;
            }
        }

        private void showText(int seconds)
        {
            CountDown.text = seconds.ToString();
        }

        public void TimeOutEventMessage()
        {
            if (mtimeout != null)
            {
                mtimeout();
            }
        }

        /// <summary>
        /// 开始下注倒计时
        /// </summary>
        public void StartTimeCount(int starttime)
        {
            ReSet();
            countSecond = starttime;
            showText(countSecond);
            IsEnable = true;
        }
    }
}
