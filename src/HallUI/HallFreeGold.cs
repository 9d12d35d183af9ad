/*
 * Drives the free-gold button in the hall. On enable, it asks OnlineAwardLogic for the
 * online-award status, counts down the remaining seconds on screen, then enables the claim button.
 * A click sends the claim and starts a five-second timeout. The claim result shows the gold gained
 * and starts the next countdown. State is shared through fields, and both result handlers call
 * StopAllCoroutines so any earlier countdown or timeout is cleared before a new one starts.
 */
using System.Collections;
using System.Collections.Generic;
using Tools;
using EventHandleModel;
using HallEvent;
using ClientPlat;
using UnityEngine;
using UnityEngine.UI;

namespace HallUI
{
    /// <summary>
    /// 免費金幣领取
    /// </summary>
    public class HallFreeGold : MonoBehaviour
    {
        //领取免费金币倒计时相关
        long LeftTime;//倒计时
        long NextTime;//下下次领取所需时间
        long NextMoney;//金币
        long RewardGold;//领取金币
        bool isGeting;//正在领取的状态
        bool IsRequesting;//防止发送2次请求的请求状态
        Text TimeCountText;//倒计时显示
        Button ButtonGetReward;//领取按钮

        void Awake()
        {
            IsRequesting = false;

            TimeCountText = transform.Find("Text").GetComponent<Text>();
            ButtonGetReward = transform.Find("Image").GetComponent<Button>();
            ButtonGetReward.onClick.AddListener(DoGetAward);
        }

        void OnEnable()
        {
            AddListener();
            // The button stays disabled until a countdown finishes.
            ButtonGetReward.interactable = false;
            SendData();
        }

        void OnDisable()
        {
            StopAllCoroutines();
            RemoveListener();
        }

        void SendData()
        {
            IsRequesting = true;
            HNSingleton<OnlineAwardLogic>.Instance.RequestOnlineInfo();
        }

        #region 添加，移除监听
        void AddListener()
        {
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(HNHallEventID.Hall_OnLineAwardCheckResult_Event, HandlerHallOnLineAwardCheckResultEvent);
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(HNHallEventID.Hall_OnLineAwardDoResult_Event, HandlerHallOnLineAwardDoResultEvent);
        }

        void RemoveListener()
        {
            if (HNBehaviourSingleton<EventCenter>.Instance != null)
            {
                HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(HNHallEventID.Hall_OnLineAwardCheckResult_Event, HandlerHallOnLineAwardCheckResultEvent);
                HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(HNHallEventID.Hall_OnLineAwardDoResult_Event, HandlerHallOnLineAwardDoResultEvent);
            }
        }
        #endregion



        void HandlerHallOnLineAwardCheckResultEvent(IEvent evt)
        {
            // Clears any earlier countdown so a repeated check result does not leave two timers
            // each decrementing LeftTime.
            StopAllCoroutines();
            TextTipView.Instance.Hide();
            IsRequesting = false;
            HNHallOnLineAwardCheckResultEvent e = evt as HNHallOnLineAwardCheckResultEvent;
            long left = e.LeftTime;
            long awardMoney = e.AwardMoney;
            // Zero seconds and zero gold means nothing to claim, so no countdown starts and the
            // button stays disabled; zero seconds with gold above zero still goes to Show and
            // enables the button at once.
            if (left == 0 && awardMoney == 0)
            {
                isGeting = false;
                return;
            }
            Show(left, awardMoney);
        }

        void Show(long seconds, long money)
        {
            RewardGold = money;
            LeftTime = seconds;
            StartCoroutine(TimeCount());
        }

        IEnumerator TimeCount()
        {
            // Ticks once per second; a start value of 0 or less skips the loop and enables the
            // button immediately.
            while (LeftTime > 0)
            {
                yield return new WaitForSeconds(1);
                LeftTime--;
                ShowLeftTime(LeftTime);
            }
            ButtonGetReward.interactable = true;
            TimeCountText.text = "可领取";
        }

        /// <summary>
        /// 显示倒计时
        /// </summary>
        void ShowLeftTime(long seconds)
        {
            // Hours are not wrapped at 24: 3725 gives 01:02:05 and 90000 gives 25:00:00.
            long ss = seconds % 60;
            long mm = (seconds / 60) % 60;
            long hh = (seconds / 60 / 60);
            var left = string.Format("{0:00}:{1:00}:{2:00}", hh, mm, ss);
            TimeCountText.text = left;
        }

        void DoGetAward()
        {
            // isGeting blocks repeated clicks until the result handler or the timeout clears it.
            if (isGeting) return;
            TextTipView.Instance.ShowTip("正在领取奖品，请稍候...", 10);
            HNSingleton<OnlineAwardLogic>.Instance.GetAward();
            isGeting = true;
            StartCoroutine(RequestGetAwardTimeCount());
        }

        IEnumerator RequestGetAwardTimeCount()
        {
            float timeout = 5;
            float temp = 0;
            // Adds Time.deltaTime once per frame. After more than 5 seconds without a result, it
            // hides the tip, reports the timeout and clears isGeting so the button can be clicked
            // again. A result arriving first clears isGeting, which ends the loop.
            while (isGeting)
            {
                temp += Time.deltaTime;
                yield return new WaitForEndOfFrame();
                if (temp > timeout)
                {
                    TextTipView.Instance.Hide();
                    PopMessageView.Instance.ShowPopMessage("领取奖励超时，请稍后再试");
                    isGeting = false;
                    yield break;
                }
            }
        }

        void HandlerHallOnLineAwardDoResultEvent(IEvent evt)
        {
            ButtonGetReward.interactable = false;
            isGeting = false;
            // Stops the timeout coroutine so its message cannot appear after a successful claim.
            StopAllCoroutines();
            TextTipView.Instance.Hide();
            HNHallOnLineAwardDoResultEvent e = evt as HNHallOnLineAwardDoResultEvent;
            long money = e.CurrentGetMoney;
            PopMessageView.Instance.ShowPopMessage("获得" + money + "金币", 1);
            LeftTime = e.NextTime; RewardGold = NextMoney;
            // The next countdown length comes from the event's NextTime; when both the claimed
            // gold and NextTime are zero, no new countdown starts and the button stays disabled.
            if (money == 0 && NextTime == 0)
            {
                IsRequesting = false;
                return;
            }
            Show(LeftTime, RewardGold);
        }


        void Start()
        {

        }

        void Update()
        {

        }
    }
}
