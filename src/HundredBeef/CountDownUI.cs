/*
 * Counts a number down on screen. SetTimeCount shows the starting value, and Update takes one off
 * each second until it reaches zero. Awake must run first, because it finds the text.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HundredBeef
{
    /// <summary>
    /// 倒计时: 每秒减一并显示
    /// </summary>
    public class CountDownUI : SingletonMono<CountDownUI>
    {
        private Text timeText;
        private float spaceTime = 0;
        private int countTime = 0;

        public override void Awake()
        {
            base.Awake();
            timeText = transform.Find("Text").GetComponent<Text>();
        }

        public void SetTimeCount(int time)
        {
            countTime = time;
            timeText.text = countTime.ToString();
        }

        void Update()
        {
            spaceTime += Time.deltaTime;
            // Time keeps building up while the count is zero, so after a later SetTimeCount the
            // first tick can happen on the very next frame.
            if (spaceTime > 1 && countTime > 0)
            {
                spaceTime = 0;
                countTime--;
                timeText.text = countTime.ToString();
            }
        }
    }
}
