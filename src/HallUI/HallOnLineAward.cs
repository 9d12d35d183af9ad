/*
 * Drives an online-reward popup: on enable it shows a querying tip and waits for a check-result
 * event, then counts down the seconds until the next reward and reveals the claim button. Claiming
 * calls OnlineAwardLogic.GetAward and waits for a do-result event, which restarts the countdown
 * with the next time and amount and flies ten coin images toward the personal-info gold counter.
 * The flags IsRequesting and isGeting are raised before each request and cleared by the matching
 * event handler, while separate five-second coroutines watch them and report a timeout if they
 * stay set. Event listeners live from Awake to OnDestroy, not per enable.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using HallEvent;
using ClientPlat;
using EventHandleModel;
using Tools;
using DG.Tweening;

namespace HallUI
{
    public class HallOnLineAward : MonoBehaviour
    {
        private Transform WaitingPanel;//等待奖励倒计时面板
        private Transform GetPanel;//奖励发放面板
        private Transform CoinParent;//跑金币的动画容器

        private Button GetButton;//领取奖励按钮
        private Button CloseButton;//关闭按钮

        private Text TimeCountText;//等待时长
        private Text GoldNumText;//领取奖励数量
        /// <summary>
        /// Seconds still to wait, set by ShowWaiting and decremented once per second by TimeCount.
        /// </summary>
        private long LeftTime;
        private long NextTime;
        private long NextMoney;

        private Transform TipText;
        private Transform content;
        private Sprite CoinSprite;

        private bool IsRequesting = false;//是否请求在线信息中
        private bool isGeting = false;//是否请求领取奖励

        /// <summary>
        /// Number of coin sequences still running; each completion decrements it and the last one
        /// triggers cleanup.
        /// </summary>
        private int countTweenNum;//金币数动画计数

        private void Awake()
        {
            CoinSprite = HNSingleton<ResourceCacheManager>.Instance.GetSprite("Coin", "hall/others");
            // FindChild runs before AddListener because the event handlers use the cached panels,
            // texts and buttons.
            FindChild();
            AddListener();
        }

        private void FindChild()
        {
            CoinParent = transform.Find("WindowPanel/CoinParent");
            WaitingPanel = transform.Find("WindowPanel/Content/WaitingPanel");
            GetPanel = transform.Find("WindowPanel/Content/GetPanel");
            GetButton = transform.Find("WindowPanel/Content/GetButton").GetComponent<Button>();
            CloseButton = transform.Find("WindowPanel/CloseButton").GetComponent<Button>();
            TipText = transform.Find("WindowPanel/TipText");
            content = transform.Find("WindowPanel/Content");

            TimeCountText = WaitingPanel.Find("TimeCount").GetComponent<Text>();
            GoldNumText = WaitingPanel.Find("GoldNum").GetComponent<Text>();

            GetButton.onClick.AddListener(DoGetAward);
            CloseButton.onClick.AddListener(CloseWindow);
        }

        private void OnEnable()
        {
            countTweenNum = 0;

            //loading前设置状态
            GetPanel.gameObject.SetActive(false);
            TipText.gameObject.SetActive(false);
            WaitingPanel.gameObject.SetActive(false);
            GetPanel.gameObject.SetActive(false);
            GetButton.gameObject.SetActive(false);

            // The tip is requested for 10, but the local timeout below hides it after 5 seconds if
            // no result arrives.
            TextTipView.Instance.ShowTip("正在查询在线奖励信息...", 10);
            IsRequesting = true;
            HallUIControl.Instance.OnPropWindow = true;
            StartCoroutine(RequestOnLineInfoTimeCount());//请求在线信息超时
        }

        IEnumerator RequestOnLineInfoTimeCount()
        {
            float timeout = 5;
            float temp = 0;
            // Loops once per frame until the check handler clears IsRequesting or
            // StopAllCoroutines ends it; temp sums real frame time, so the timeout trips on the
            // first frame after 5 seconds, hiding the querying tip and showing TipText instead.
            while (IsRequesting)
            {
                temp += Time.deltaTime;
                yield return new WaitForEndOfFrame();
                if (temp > timeout)
                {
                    TextTipView.Instance.Hide();
                    TipText.gameObject.SetActive(true);
                    yield break;
                }
            }
        }

        private void OnDisable()
        {
            HallUIControl.Instance.OnPropWindow = false;
            TipText.gameObject.SetActive(false);
            // Stops the countdown and any pending timeout so nothing keeps running while hidden;
            // OnEnable starts a fresh query next time.
            StopAllCoroutines();
        }

        private void OnDestroy()
        {
            RemoveListener();
        }

        //等待倒计时
        private void ShowWaiting(long seconds, long GoldNum)
        {
            string infos = string.Format("在线奖励初始化，seconds:{0},GoldNum:{1}", seconds, GoldNum);
            HNLogger.Log(infos, "HallOnLineAward", "ShowWaiting");
            WaitingPanel.gameObject.SetActive(true);
            GetPanel.gameObject.SetActive(false);
            GetButton.gameObject.SetActive(false);

            LeftTime = seconds;
            GoldNumText.text = GoldNum.ToString();
        }

        //显示剩余时间
        void ShowLeftTime(long seconds)
        {
            // Splits seconds into h:m:s without zero padding, e.g. 3725 gives s = 5, m = 62, h =
            // 1, shown as "1:2:5".
            long s = seconds % 60;
            long m = seconds / 60;
            long h = m / 60;
            string time = string.Format("{0}:{1}:{2}", h, m % 60, s);
            TimeCountText.text = time;
        }

        IEnumerator TimeCount()
        {
            // Waits first and then decrements, so the starting value is never displayed; a start
            // value of 0 or less skips straight to the claim state.
            while (LeftTime > 0)
            {
                yield return new WaitForSeconds(1);
                LeftTime--;
                ShowLeftTime(LeftTime);
            }

            WaitingPanel.gameObject.SetActive(false);
            GetPanel.gameObject.SetActive(true);
            GetButton.gameObject.SetActive(true);
            GetButton.interactable = true;
        }

        //领取奖励
        private void DoGetAward()
        {
            // Ignores repeat clicks while a claim is pending; the flag is cleared by the result
            // handler or by the timeout.
            if (isGeting)
            {
                return;
            }
            TextTipView.Instance.ShowTip("正在领取奖品，请稍候...", 10);
            HNSingleton<OnlineAwardLogic>.Instance.GetAward();
            isGeting = true;
            StartCoroutine(RequestGetAwardTimeCount());
        }

        IEnumerator RequestGetAwardTimeCount()
        {
            float timeout = 5;
            float temp = 0;
            // Same per-frame timeout pattern as the info query, but on expiry it pops a message
            // and clears isGeting so the button works again.
            while (isGeting)
            {
                temp += Time.deltaTime;
                yield return new WaitForEndOfFrame();
                if (temp > timeout)
                {
                    PopMessageView.Instance.ShowPopMessage("领取奖励超时，请稍后再试");
                    TipText.gameObject.SetActive(false);
                    isGeting = false;
                    yield break;
                }
            }
        }

        private void AddListener()
        {
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(HNHallEventID.Hall_OnLineAwardCheckResult_Event, HandlerHallOnLineAwardCheckResultEvent);
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(HNHallEventID.Hall_OnLineAwardDoResult_Event, HandlerHallOnLineAwardDoResultEvent);
        }

        private void RemoveListener()
        {
            // Guards against the EventCenter instance being null when this object is destroyed.
            if (HNBehaviourSingleton<EventCenter>.Instance != null)
            {
                HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(HNHallEventID.Hall_OnLineAwardCheckResult_Event, HandlerHallOnLineAwardCheckResultEvent);
                HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(HNHallEventID.Hall_OnLineAwardDoResult_Event, HandlerHallOnLineAwardDoResultEvent);
            }
        }

        private void HandlerHallOnLineAwardCheckResultEvent(IEvent evt)
        {
            // Ends the timeout watcher and any countdown already running before Show starts a new
            // one.
            StopAllCoroutines();
            TextTipView.Instance.Hide();//隐藏查询在线信息的提示
            IsRequesting = false;
            StopCoroutine(RequestOnLineInfoTimeCount());//取消在线信息超时

            var evtData = evt as HNHallOnLineAwardCheckResultEvent;
            long LeftTime = evtData.LeftTime;
            long NextMoney = evtData.AwardMoney;

            // Zero time together with zero money means there is no further reward, so only TipText
            // is shown.
            if (LeftTime == 0 && NextMoney == 0)//没有获取到时间，显示已领完的状态
            {
                TipText.gameObject.SetActive(true);
                WaitingPanel.gameObject.SetActive(false);
                GetPanel.gameObject.SetActive(false);
                GetButton.gameObject.SetActive(false);
                isGeting = false;
            }
            else
            {
                Show(LeftTime, NextMoney);
            }
        }

        private void HandlerHallOnLineAwardDoResultEvent(IEvent evt)
        {
            isGeting = false;
            StopAllCoroutines();
            TextTipView.Instance.Hide();

            var evtData = evt as HNHallOnLineAwardDoResultEvent;
            NextMoney = evtData.NextMoney;
            NextTime = evtData.NextTime;
            long currentGetMoney = evtData.CurrentGetMoney;

            // Zero claimed money with zero next time is treated as a failed claim; anything else
            // restarts the countdown with the next reward and plays the coin effect.
            if (currentGetMoney == 0 && NextTime == 0)//失败状态
            {
                TipText.gameObject.SetActive(true);
                WaitingPanel.gameObject.SetActive(false);
                GetPanel.gameObject.SetActive(false);
                GetButton.gameObject.SetActive(false);
                IsRequesting = false;
                return;
            }
            Show(NextTime, NextMoney);
            ShowCion();
        }

        private void Show(long seconds, long money)
        {
            ShowWaiting(seconds, money);
            // TimeCount reads LeftTime, so ShowWaiting must set it first.
            StartCoroutine(TimeCount());
        }

        #region 显示金币效果
        private void ShowCion()
        {
            // The coin count is fixed at 10 and the drop height is picked once, so every coin
            // falls the same distance.
            int Num = 10;
            float height = UnityEngine.Random.Range(50f, 100);
            RectTransform PCion = PersonInfoWindow.Instance.GoldNumText.rectTransform;
            for (int i = 0; i < Num; i++)
            {
                GameObject CoinItem = new GameObject();
                CoinItem.transform.SetParent(CoinParent);

                float PositionX;
                if (i <= 7)
                {
                    // Alternates coins right and left of -50 in 60-unit steps using integer
                    // division: i = 0..7 gives -50, -110, 10, -170, 70, -230, 130, -290; coins 8
                    // and 9 get a random integer X from -280 up to 179.
                    PositionX = i % 2 == 0 ? (-50 + (i + 1) / 2 * 60) : (-50 - (i + 1) / 2 * 60);
                }
                else
                {
                    PositionX = UnityEngine.Random.Range(-280, 180);
                }
                // Placed under CoinParent first, then reparented to the gold text keeping world
                // position, so the coin starts at that on-screen spot but tweens in the gold
                // text's local space.
                CoinItem.transform.localPosition = new Vector3(PositionX, -220, 0);
                CoinItem.transform.SetParent(PCion);
                CoinItem.transform.localEulerAngles = Vector3.zero;
                CoinItem.transform.localScale = Vector3.one;

                CoinItem.name = "Ani_Coin" + i;
                CoinItem.AddComponent<UIDepth>().order = 100;
                Image img = CoinItem.AddComponent<Image>();
                img.sprite = CoinSprite;
                img.SetNativeSize();

                RectTransform tr = img.rectTransform;
                Vector3 pos = tr.localPosition;
                Vector3 offset = new Vector3(0, height, 0);
                Vector3 dest = pos - offset;

                // Per-coin timeline: wait 0.5 s, drop by height (0.5 to 1.5 s), wait 0.25 s, drop
                // to twice height below the start (1.75 to 2.75 s), wait 0.5 s, then move to (0,
                // 10) over 3.25 to 4.25 s; a final 1 s interval puts completion at 5.25 s.
                Sequence sequence = DOTween.Sequence();
                Tweener tween1 = tr.DOLocalMove(dest, 1).SetEase(Ease.OutBounce);

                dest = pos - offset * 2;
                Tweener tween2 = tr.DOLocalMove(dest, 1).SetEase(Ease.OutBounce);
                Tweener tween3 = tr.DOLocalMove(new Vector3(0, 10, 0), 1);
                Tweener tween4 = tr.DOScale(Vector3.zero, 1);

                sequence.AppendInterval(0.5f);
                sequence.Append(tween1);
                sequence.AppendInterval(0.25f);
                sequence.Append(tween2);
                sequence.AppendInterval(0.5f);
                sequence.Append(tween3);
                // Inserted at absolute time 1 + 1 + 1.25 = 3.25 s, the start of tween3, so the
                // coin shrinks to zero while it moves.
                sequence.Insert(tween1.Duration(true) + tween2.Duration(true) + 1.25f, tween4);

                sequence.AppendInterval(1);
                sequence.OnComplete(DestoryCoin);
                countTweenNum++;
            }
            HNSingleton<HNAudioResource>.Instance.Play("coin");
        }

        private void DestoryCoin()
        {
            // Only the last sequence to finish opens the bank, destroys the children of CoinParent
            // and stops the coin sound; the counter is then set back to 0.
            countTweenNum--;
            if (countTweenNum <= 0)
            {
                HallUIControl.Instance.OpenBank();
                foreach (Transform trans in CoinParent)
                {
                    Destroy(trans.gameObject);
                }
                HNBehaviourSingleton<HNAudioManager>.Instance.StopMusic("coin");
                countTweenNum = 0;
            }
        }
        #endregion

        #region UI事件
        private void CloseWindow()
        {
            // Closing plays the disable tween on this object's UIOnDisableTween component.
            GetComponent<UIOnDisableTween>().PlayDisableTween();
        }
        #endregion
    }
}
