/*
 * Animates the jackpot rate numbers and the free-spin counter panel. RateView collects the
 * RatePanelItem children in Init. On each basket-rate event it gives each item a new target
 * computed from GameConfig, and each item then counts its displayed number toward that target
 * frame by frame. Code outside this class drives the free-spin panel through ShowFreeMount,
 * SetFreeMount, SetFreeTotalmoney and HideFreeMount, which read the free-game count and winnings
 * from GameConfig. HideFreeMount leaves the panel shifted, scaled to 3 and zeroed, and
 * ShowFreeMount restores its position and zooms it back to scale 1.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using DG.Tweening;
using EventHandleModel;
namespace ColorFul
{
    public class RatePanelItem : MonoBehaviour
    {
        Text TextRate;
        /// <summary>
        /// The value currently shown. The count coroutines move it toward the target, and it
        /// persists between calls as the starting point for the next count.
        /// </summary>
        long CurrentRate;
        bool isAdd;
        void Awake()
        {
            TextRate = transform.GetComponent<Text>();
            TextRate.text = "0";
        }
        void Start()
        {
        }

        void Update()
        {

        }
        public void UpdateRate(long rate)
        {
            // Stopping first means only one count runs at a time. An interrupted count leaves
            // CurrentRate at its partial value, and the new count starts from there.
            StopAllCoroutines();
            // An equal target goes to MinusRate, whose loop exits at once because CurrentRate
            // already equals it.
            if (rate > CurrentRate)
            {
                StartCoroutine(PlusRate(rate));
            }
            else
            {
                StartCoroutine(MinusRate(rate));
            }
        }

        IEnumerator PlusRate(long rate)
        {
            yield return new WaitForSeconds(0.2f);
            long scoreShow = CurrentRate;
            long perMoney = 0;
            // The step is the distance divided into 50 parts, rounded up when the distance is not a
            // multiple of 50, so about 50 frames reach it; e.g. 0 to 1001 steps 21 and ends
            // clamped at 1001.
            if (Math.Abs(rate - CurrentRate) % 50 == 0)
            {
                perMoney = Math.Abs(rate - CurrentRate) / 50;
            }
            else
            {
                perMoney = (Math.Abs(rate - CurrentRate) / 50) + 1;
            }
            float time = 0;
            // The loop ends on reaching the target or once time passes 1, at 0.02 per frame, so it
            // runs about 50 frames at most. The rounded-up step lets it reach the target within
            // that.
            while (time <= 1 && CurrentRate != rate)
            {
                CurrentRate += perMoney;
                if (CurrentRate > rate)
                {
                    CurrentRate = rate;
                }
                TextRate.text = UtilsTool.GetMoneyAddSymbolString(CurrentRate);
                time += 0.02f;
                yield return new WaitForEndOfFrame();
            }
        }
        IEnumerator MinusRate(long rate)
        {
            yield return new WaitForSeconds(0.2f);
            long scoreShow = CurrentRate;
            long perMoney = 0;
            // Same step rule as PlusRate, counting down: 1000 to 0 gives a step of 20 and lands
            // exactly on 0 after 50 frames.
            if (Math.Abs(rate - CurrentRate) % 50 == 0)
            {
                perMoney = Math.Abs(rate - CurrentRate) / 50;
            }
            else
            {
                perMoney = (Math.Abs(rate - CurrentRate) / 50) + 1;
            }
            float time = 0;
            while (time <= 1 && CurrentRate != rate)
            {
                CurrentRate -= perMoney;
                // Clamping stops the last step from overshooting below the target.
                if (CurrentRate < rate)
                {
                    CurrentRate = rate;
                }
                TextRate.text = UtilsTool.GetMoneyAddSymbolString(CurrentRate);
                time += 0.02f;
                yield return new WaitForEndOfFrame();
            }
        }
    }
    public class RateView : ViewBase
    {
        RatePanelItem[] Rateitems;
        Vector3 FreeRootLocalPos;
        /// <summary>
        /// Three digit images for the free-game count. Image 2 alone shows a single digit, and
        /// images from index 0 up show longer counts left to right.
        /// </summary>
        Image[] ImageFreeMount = new Image[3];
        public GameObject FreeRoot;
        Text TextFreeTotalMoney;
        GameObject TeXiao;

        long FreeTotalMoney;
        protected override void Awake()
        {
            base.Awake();
            AddListener();
        }

        protected override void BindGameObject()
        {
            base.BindGameObject();
            // These paths are fixed in the hierarchy: Rate/FreeSpineScore/Root with children
            // ImageNum1 to ImageNum3 and TextMoney, plus Rate/Texiao.
            FreeRoot = Bind<Transform>(transform.FindChild("Rate/FreeSpineScore/Root")).gameObject;
            for (int i = 0; i < ImageFreeMount.Length; i++)
            {
                ImageFreeMount[i] = Bind<Image>(FreeRoot.transform.FindChild("ImageNum" + (i + 1)));
            }
            TextFreeTotalMoney = Bind<Text>(FreeRoot.transform.FindChild("TextMoney"));
            TeXiao = Bind<Transform>(transform.FindChild("Rate/Texiao")).gameObject;
        }
        protected override void EventBind()
        {
            base.EventBind();
        }
        protected override void EventRemove()
        {
            base.EventRemove();
        }

        protected override void Init()
        {
            base.Init();
            Rateitems = GetComponentsInChildren<RatePanelItem>();
            // Recorded once as the on-screen position. ShowFreeMount returns the panel here after
            // HideFreeMount has slid it away.
            FreeRootLocalPos = FreeRoot.transform.localPosition;
        }
        public void ShowPondTypeAnimation()
        {
            // Moves the highlight effect onto the rate item for the current pond type, so PondType
            // must be a valid index into Rateitems.
            TeXiao.transform.localPosition = Rateitems[GameConfig.Instance.PondType].transform.localPosition;
            TeXiao.SetActive(true);
        }
        public void HidePondTypeAnimation()
        {
            TeXiao.SetActive(false);
        }
        public void ShowFreeMount()
        {
            FreeRoot.transform.localPosition = FreeRootLocalPos;
            FreeRoot.SetActive(true);
            // Zooms the panel to scale 1 over 1 s. After HideFreeMount it starts from scale 3.
            FreeRoot.transform.DOScale(1, 1).SetEase(Ease.OutQuart);
            string count = GameConfig.Instance.iFreeGames.ToString();
            // A single digit such as 7 goes into image 2 with sprite 7. A longer count such as 12
            // puts sprite 1 in image 0 and sprite 2 in image 1. Image 2 first gets sprite 9, but
            // SetFreeMount disables it for multi-digit counts.
            if (count.Length == 1)
            {
                ImageFreeMount[2].sprite = ColorfulLocalResuorces.Instance.FreeSmallMountSprite[GameConfig.Instance.iFreeGames];
                ImageFreeMount[2].enabled = true;
            }
            else
            {
                ImageFreeMount[2].sprite = ColorfulLocalResuorces.Instance.FreeSmallMountSprite[9];
                for (int i = 0; i < count.Length; i++)
                {
                    ImageFreeMount[i].sprite = ColorfulLocalResuorces.Instance.FreeSmallMountSprite[int.Parse(count[i].ToString())];
                    ImageFreeMount[i].enabled = true;
                }
            }
            // SetFreeMount then decides which digit images are enabled and pulses them.
            SetFreeMount();
        }
        public void HideFreeMount()
        {
            // Slides the panel 1000 units left over 0.5 s. The completion callback then hides the
            // digits, deactivates the panel, sets scale 3 and clears the total, so the next free
            // round starts from 0.
            FreeRoot.transform.DOLocalMove(FreeRootLocalPos - new Vector3(1000, 0, 0), 0.5f).SetEase(Ease.OutQuart).OnComplete(() => 
            {
                for (int i = 0; i < ImageFreeMount.Length; i++)
                {
                    ImageFreeMount[i].enabled = false;
                }
                FreeRoot.SetActive(false);
                FreeRoot.transform.localScale = Vector3.one * 3;
                TextFreeTotalMoney.text = "0";
                FreeTotalMoney = 0;
            });
        }
        /// <summary>
        /// Can also be called alone when the free-game count changes. Each visible digit pulses to
        /// 1.3x and back, and OnStepComplete fires after each of the two half-loops, so the new
        /// sprite is set at the peak and again at the end.
        /// </summary>
        public void SetFreeMount()
        {
            string count = GameConfig.Instance.iFreeGames.ToString();
            if (count.Length == 1)
            {
                ImageFreeMount[1].enabled = false;
                ImageFreeMount[0].enabled = false;
                ImageFreeMount[2].enabled = true;
                ImageFreeMount[2].transform.DOScale(1.3f, 0.5f).SetLoops(2,LoopType.Yoyo).OnStepComplete(() => {
                    ImageFreeMount[2].sprite = ColorfulLocalResuorces.Instance.FreeSmallMountSprite[GameConfig.Instance.iFreeGames];
                });
            }
            else
            {
                ImageFreeMount[2].enabled = false;
                for (int i = 0; i < count.Length; i++)
                {
                    ImageFreeMount[i].enabled = true;
                    // Copying i into y gives each callback its own index. The captured count
                    // string keeps the digits from this call.
                    int y = i;
                    ImageFreeMount[i].transform.DOScale(1.3f, 0.5f).SetLoops(2, LoopType.Yoyo).OnStepComplete(() =>
                    {
                        ImageFreeMount[y].sprite = ColorfulLocalResuorces.Instance.FreeSmallMountSprite[int.Parse(count[y].ToString())];
                    });
                }
            }
        }
        public void SetFreeTotalmoney()
        {
            // The target adds this round's win and pond amounts to the running free-round total.
            // For example, 3000 + 500 + 0 counts up to 3500.
            StartCoroutine(PlusTotalMoney(FreeTotalMoney + GameConfig.Instance.iWinMoney + GameConfig.Instance.iPond));
        }
        IEnumerator PlusTotalMoney(long rate)
        {
            yield return new WaitForSeconds(0.2f);
            long perMoney = 0;
            // Same rounded-up step as RatePanelItem, but over 25 parts with a 0.5 time cap, so
            // about 25 frames. Counting from 3000 to 3500 gives a step of 20.
            if (Math.Abs(rate - FreeTotalMoney) % 25 == 0)
            {
                perMoney = Math.Abs(rate - FreeTotalMoney) / 25;
            }
            else
            {
                perMoney = (Math.Abs(rate - FreeTotalMoney) / 25) + 1;
            }
            float time = 0;
            while (time <= 0.5f && FreeTotalMoney != rate)
            {
                FreeTotalMoney += perMoney;
                if (FreeTotalMoney > rate)
                {
                    FreeTotalMoney = rate;
                }
                TextFreeTotalMoney.text = UtilsTool.GetMoneyAddSymbolString(FreeTotalMoney);
                time += 0.02f;
                yield return new WaitForEndOfFrame();
            }
        }
        void AddListener()
        {
            AddEventListener(GameEventID.ContentToView_BasketRate, RateResultFuc);
        }
        void RemoveListener()
        {
            RemoveEventListener(GameEventID.ContentToView_BasketRate, RateResultFuc);
        }
        void RateResultFuc(IEvent evt)
        {
            ContentToViewBasketRateResult result = evt as ContentToViewBasketRateResult;
            // The event object is not read. Each target comes from GameConfig as a pond rate times
            // BetMultiple, so 500 × 3 gives 1500. Rateitems must have at least as many entries as
            // iPondRate.
            for (int i = 0; i < GameConfig.Instance.iPondRate.Length; i++)
            {
                Rateitems[i].UpdateRate(GameConfig.Instance.iPondRate[i] * GameConfig.Instance.BetMultiple);
            }
        }
        protected override void OnEnable()
        {
            base.OnEnable();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
        }
        protected override void OnDestroy()
        {
            base.OnDestroy();
            // The listener added in Awake is removed here, so it stays active while the view is
            // disabled.
            RemoveListener();
        }

        // Use this for initialization
        void Start()
        {
        }


    }
}
