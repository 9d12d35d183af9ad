/*
 * Counts the phase timer down once per second in Update and shows it with a label chosen by
 * GameConfig's iState, playing a warning sound in the last seconds of state 21. SetCountTime
 * restarts the count, and nothing ticks once it reaches zero.
 */
using UnityEngine;
using UnityEngine.UI;
using Tools;

namespace HundredBeef
{
    public class HBCountDownUI : SingletonMono<HBCountDownUI>
    {
        private Text timeTickText;
        /// <summary>
        /// Seconds since the last tick; it is reset only when a tick happens.
        /// </summary>
        private float spaceTime = 0;
        public float countTime = 0;

        void Awake()
        {
            Transform timeTrans = transform.Find("Text");
            timeTickText = timeTrans.GetComponent<Text>();
            timeTickText.text = "等待玩家上庄";
        }
        // Use this for initialization
        void Start()
        {
        }

        public void SetCountTime(int time)
        {
            // The new value is first shown one tick later, already lowered by one.
            countTime = time;
        }
        //此处不用update  直接循环调用也可
        void Update()
        {
            spaceTime += Time.deltaTime;
            // A tick needs more than one second and time left; extra time is dropped rather than
            // carried, and while countTime is 0 spaceTime keeps growing, so the next SetCountTime
            // ticks on the very next frame.
            if (spaceTime > 1 && countTime > 0)
            {
                // The label shows the value after this decrement, e.g. SetCountTime(10) first
                // shows 9.
                countTime--;
                if (Singleton<GameConfig>.GetInstance.iState == 21)
                    timeTickText.text = "下注时间剩余:" + countTime.ToString();
                else if (Singleton<GameConfig>.GetInstance.iState == 20)
                {
                    // With iNowZhuang at -1 the idle state shows the waiting text without a
                    // number.
                    if (Singleton<GameConfig>.GetInstance.iNowZhuang == -1)
                    {
                        timeTickText.text = "等待玩家上庄";
                    }
                    else
                        timeTickText.text = "空闲中:" + countTime.ToString();
                }
                else if (Singleton<GameConfig>.GetInstance.iState == 23)
                    timeTickText.text = "正在结算:" + countTime.ToString();
                else if (Singleton<GameConfig>.GetInstance.iState == 22)
                    timeTickText.text = "开牌中:" + countTime.ToString();
                else if (Singleton<GameConfig>.GetInstance.iState == 1)
                    timeTickText.text = "等待同意:" + countTime.ToString();
                else if (Singleton<GameConfig>.GetInstance.iState == 24)
                    timeTickText.text = "等待下一盘开始:" + countTime.ToString();
                else if (Singleton<GameConfig>.GetInstance.iState == 0)
                    timeTickText.text = "等待玩家上庄";
                // States not listed above keep the previous text while still counting down.
                spaceTime = 0;
                #region 倒计时声音
                // The warning plays on ticks leaving 3, 2, 1 or 0 while iState is 21.
                if (Singleton<GameConfig>.GetInstance.iState == 21 && countTime < 4)
                {
                    AudioClip audio = Singleton<ResoucesLoader>.GetInstance.LoadAudio("music/Warning");
                    HNAudioManager.Instance.Play(audio, false, 0.8f);
                }
                #endregion
            }
        }
    }
}
