/*
 * Runs the daily sign-in turntable. InitRotate fills the wheel's parts with prize sprites and
 * amounts, and the start button sends the sign request through SignTurnTableContent.
 * HandlerSignEvent takes the server's winning index, credits the amount to the user and sets the
 * stop angle. Update then drives a state machine: state 1 idles the light ring, and state 2 spins
 * the wheel up, slows it as SignCollider counts laps and parks it on the target angle. State 4
 * opens the reward popup once. The coin helpers spawn tweened coin images and destroy the page
 * when the last tween ends.
 */
using UnityEngine;
using Common;
using EventHandleModel;
using Tools;
using CellInteraction;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using DG.Tweening;


namespace HallInterface
{
    public class SignTurnTableView : UIPageBase
    {
        SignTurnTableContent _Content;
        /// <summary>
        /// Amount won, read from the prize array at the server's index; PanRotationEnd shows it in
        /// the reward popup.
        /// </summary>
        public int GetReward
        {
            get;
            private set;
        }
        private Button startBtn;
        private Transform rotate_Pan;
        private Transform rotate_Light;
        private Transform lightTop;
        private Transform lightButtom;

        private float rotateSpeed = 0;
        private float minSpeed = 50;
        private float maxSpeed = 500;
        private float panCurTime = 0;
        private int curPartIndex = 0;
        private int IsBack = 0;
        private float desAngle = 0;
        Image[] RewardImg = new Image[8];
        Text[] RewardText = new Text[8];
        Sprite CoinSprite;
        bool IsStart = false;
        /// <summary>
        /// check the turntable rotate state
        /// 1-:show normal rotation
        /// 2-:get the reward and show fast rotation
        /// 4-:end rotation and show reward
        /// 5-:rotation readly to end
        /// </summary>
        int panRotState = 1;




        void Update()
        {
            switch (panRotState)
            {
                case 1:
                    ShowRotation();
                    break;
                case 2:
                    PanRotation();
                    break;
                // State 3 and the state 5 set by PanRotationEnd do nothing, so the page stays
                // still after the popup opens.
                case 3:
                    break;
                case 4:
                    PanRotationEnd();
                    break;
            }
        }
        /// <summary>
        /// Angle at which the last reel click played; PanRotation plays another click each time the
        /// wheel has moved 45 degrees or more from it.
        /// </summary>
        float lastAngle = 0;
        [HideInInspector]
        public int circleCount = 0;
        float lightSpeed = 0;
        void ShowRotation()
        {
            // The idle state turns only the light ring, at 100 degrees per second clockwise.
            rotate_Light.Rotate(Vector3.forward * -100 * Time.deltaTime);
        }
        /// <summary>
        /// 转盘转动
        /// </summary>
        void PanRotation()
        {
            panCurTime += Time.deltaTime;
            // For the first two seconds the speed ramps up by 255 per second each second, so it is
            // about 382 at 1.5 s and is clamped to maxSpeed 500 from about 1.96 s; the light
            // always runs 150 faster. After that, while fewer than two laps are counted, no branch
            // runs and the speed holds.
            if (panCurTime < 2)
            {
                rotateSpeed = 255 * panCurTime;
                rotateSpeed = rotateSpeed >= maxSpeed ? maxSpeed : rotateSpeed;
                lightSpeed = rotateSpeed + 150;
            }
            else if (circleCount < 3 && circleCount >= 2)
            {
                rotateSpeed -= 500 * Time.deltaTime;
                rotateSpeed = rotateSpeed > minSpeed ? rotateSpeed : minSpeed;
                lightSpeed = rotateSpeed + 150;
            }
            else if (circleCount >= 3)
            {
                rotateSpeed -= 1 * Time.deltaTime;
                rotateSpeed = rotateSpeed > 0.1f ? rotateSpeed : 0.1f;
                if (rotate_Pan.localEulerAngles.z > (desAngle - 5))
                {
                    if (rotate_Pan.localEulerAngles.z <= (desAngle))
                    {
                        rotateSpeed = 0;
                        rotate_Pan.localEulerAngles = new Vector3(0, 0, desAngle);
                    }
                }
                // After the wheel stops, the light slows by 200 per second to no less than 50 and
                // keeps turning. State 4 starts only in a frame where the light's angle is below
                // 10 degrees, and the light is then reset to zero.
                if (rotateSpeed == 0)
                {
                    if (Mathf.Abs(rotate_Light.localEulerAngles.z) < 10)
                    {
                        lightSpeed = 0;
                        rotate_Light.localEulerAngles = Vector3.zero;
                        panRotState = 4;
                    }
                }
                if (panRotState != 4)
                {
                    if (rotateSpeed == 0)
                    {
                        lightSpeed -= 200 * Time.deltaTime;
                        lightSpeed = lightSpeed > minSpeed ? lightSpeed : minSpeed;
                    }
                    else
                    {
                        lightSpeed = rotateSpeed + 150;
                    }
                }
            }

            // localEulerAngles wraps between 0 and 360, so the wrap itself also counts as a
            // 45-degree move and plays a click.
            if (Mathf.Abs(rotate_Pan.localEulerAngles.z - lastAngle) >= 45)
            {
                HNAudioResource.Instance.Play("Reel1");
                lastAngle = rotate_Pan.localEulerAngles.z;
            }
            rotate_Pan.Rotate(new Vector3(0, 0, -1) * rotateSpeed * Time.deltaTime);

            rotate_Light.Rotate(new Vector3(0, 0, -1) * lightSpeed * Time.deltaTime);
            Debug.Log(circleCount);
        }

        void ClosePanel()
        {
            // Given to the reward popup as its close callback: runs the base ActiveBindEvent, then
            // removes the page from the controller.
            base.ActiveBindEvent();
            _Content.gameController.RemovePage<SignTurnTableView>();
        }

        /// <summary>
        /// 转盘结束特效
        /// </summary>
        void PanRotationEnd()
        {
            // State 5 is set first so Update stops calling this method, and the sound and popup
            // appear once.
            panRotState = 5;
            HNAudioResource.Instance.Play("win");
            // The popup item is built from currency id 1001 with the amount won.
            var coin = HallUI.CurrencyItem.CreateItem(1001, GetReward);
            PopReward.ShowReward(ClosePanel, "每日签到", coin);
        }
        List<RectTransform> CoinList = new List<RectTransform>();
        int perCoin = 5;
        int coinMoney = 100;
        int CoinLast = 0;
        int CoinCount = 0;
        void HandleCoin()
        {
            // A batch holds perCoin coins worth coinMoney each, 500 per batch. A reward of 1200
            // gives CoinCount 2, plus 1 for the remainder of 200, so 3 batches; a reward of 0
            // still gets one batch.
            int onlyMoney = perCoin * coinMoney;
            CoinLast = GetReward % onlyMoney;
            CoinCount = GetReward / onlyMoney;
            if (CoinLast != 0)
            {
                CoinCount++;
            }
            if (CoinCount < 1)
            {
                CoinCount = 1;
            }
            ShowCion();
        }

        void ShowCion()
        {
            // Spawns one batch per call and reschedules itself a second later until CoinCount
            // reaches zero. The final batch holds the remainder, so CoinLast 200 gives 2 coins and
            // 250 gives 3; a batch with no remainder holds perCoin coins.
            int count = perCoin;
            if (CoinCount == 0)
            {
                return;
            }
            if (CoinCount == 1)
            {
                if (CoinLast == 0)
                {
                    count = perCoin;
                }
                else
                {
                    count = CoinLast / coinMoney;
                    int count1 = CoinLast % coinMoney;
                    if (count1 != 0)
                    {
                        count++;
                    }
                }
            }
            // One random drop height is drawn per batch, so every coin in a batch falls the same
            // distance.
            float faceginty = UnityEngine.Random.Range(50.0f, 100.0f);
            for (int i = 0; i < count; i++)
            {
                GameObject go = new GameObject();
                go.transform.parent = base.transform;
                float faceginx;
                // Coins alternate around x = -50 in 60-unit steps: i=0 at -50, i=1 at -110, i=2 at
                // 10, i=3 at -170. From the ninth coin on, x is random.
                if (i <= 7)
                {
                    faceginx = i % 2 == 0 ? -50 + (i+1) / 2 * 60 : -50 - (i+1) / 2 * 60;
                }
                else
                {
                    faceginx = UnityEngine.Random.Range(-280, 180);
                }
                go.transform.localPosition = new Vector3(faceginx, -220, 0);
                go.transform.SetParent(this.transform);
                go.transform.localEulerAngles = Vector3.zero;
                go.transform.localScale = Vector3.one;
                go.name = "Ani_Coin" + i;
                go.AddComponent<UIDepth>().order = 100;
                Image img = go.AddComponent<Image>();
                img.sprite = CoinSprite;
                img.SetNativeSize();

                RectTransform rts = img.rectTransform;
                CoinList.Add(rts);
                Vector3 randPos = rts.localPosition;
                Vector3 faceginpos = new Vector3(0, faceginty, 0);
                Vector3 targetPos1 = randPos - faceginpos;

                // Timeline for each coin: wait 0.5 s, bounce down by the drop height, wait 0.25 s,
                // bounce down to twice that height, wait 0.5 s. At 3.25 s it flies to (0, 10)
                // while tw4 shrinks it to zero over the same second, and a final 1 s pause comes
                // before DestoryCoin.
                Sequence seq = DOTween.Sequence();

                Tweener tw1 = rts.DOLocalMove(targetPos1, 1).SetEase(Ease.OutBounce);

                targetPos1 = randPos - (faceginpos * 2);
                Tweener tw2 = rts.DOLocalMove(targetPos1, 1).SetEase(Ease.OutBounce);
                Tweener tw3 = rts.DOLocalMove(new Vector3(0, 10, 0), 1);
                Tweener tw4 = rts.DOScale(Vector3.zero, 1);
                seq.AppendInterval(0.5f);
                seq.Append(tw1);
                seq.AppendInterval(0.25f);
                seq.Append(tw2);
                seq.AppendInterval(0.5f);
                seq.Append(tw3);
                seq.Insert(tw1.Duration() + tw2.Duration() + 1.25f, tw4);
                seq.AppendInterval(1);
                seq.OnComplete(DestoryCoin);

                countTweenNum += 1;
            }
            CoinCount -= 1;
            HNAudioResource.Instance.Play("coin");
            Invoke("ShowCion", 1f);
        }
        int countTweenNum = 0;
        bool TweenOver = false;
        void DestoryCoin()
        {
            countTweenNum -= 1;
            // When no sequence is left, OnComplete runs, and TweenOver keeps it from running a
            // second time.
            if (countTweenNum <= 0)
            {
                if (TweenOver)
                {
                    return;
                }
                TweenOver = false;
                OnComplete();
                TweenOver = true;

            }
        }

        void OnComplete()
        {
            // Unity's overloaded equality makes a destroyed page compare equal to null, so a late
            // callback stops here.
            if (this == null)
                return;
            for (int i = 0; i < CoinList.Count; i++)
            {
                var item = CoinList[i];
                if (item != null)
                {
                    Destroy(CoinList[i].gameObject);
                }
            }
            HNBehaviourSingleton<HNAudioManager>.Instance.StopMusic("coin");
            Destroy(gameObject);
        }
        void StartRotate()
        {
            // IsStart lets the button send only one sign request per page instance; the spin
            // itself starts only when the result event arrives.
            if (IsStart)
                return;
            _Content.Sign();
            IsStart = true;
            lightButtom.gameObject.SetActive(false);
            lightTop.GetComponent<Image>().color = Color.white;
            rotate_Light.localEulerAngles = Vector3.zero;
            IsBack = 0;
        }
        public void InitRotate(int[] PartMount)
        {
            this.transform.DOScale(Vector3.one, 1);
            // Kept so that HandlerSignEvent can look up the amount at the server's index.
            MoneyMount = PartMount;
            // Sprite choice depends on each amount's rank among the distinct amounts, so equal
            // amounts share a sprite; part i shows PartMount[i].
            int[] spriteIds = GetSpriteId(PartMount);
            for (int i = 0; i < spriteIds.Length; i++)
            {
                string imgName = "rotateImg" + spriteIds[i];
                RewardImg[i].sprite = ResourceCacheManager.Instance.GetSprite(imgName, "hall/others");
                RewardText[i].text = PartMount[i].ToString();
            }

        }
        int[] MoneyMount;
        void InitDesAngle()
        {
            // Each part spans 45 degrees, so index i stops at 360 - 45 i: index 0 stops at 360 and
            // index 3 at 225. Switching to state 2 starts the spin.
            desAngle = 360 - curPartIndex * 45;
            panRotState = 2;
        }



        /// <summary>
        /// Ranks each amount among the distinct amounts in ascending order: [100, 500, 100, 200]
        /// sorts to [100, 200, 500] and gives ids [0, 2, 0, 1].
        /// </summary>
        int[] GetSpriteId(int[] moneyList)
        {
            int[] spriteIdList = new int[moneyList.Length];
            List<int> resultMoneyList = new List<int>();
            for (int i = 0; i < moneyList.Length; i++)
            {
                if (resultMoneyList.Contains(moneyList[i]))
                    continue;
                resultMoneyList.Add(moneyList[i]);
            }
            resultMoneyList.Sort((int a, int b) =>
            {
                if (a > b)
                    return 1;
                else if (a == b)
                    return 0;
                else
                    return -1;
            });
            for (int i = 0; i < spriteIdList.Length; i++)
            {
                spriteIdList[i] = resultMoneyList.FindIndex(o => o == moneyList[i]);
            }
            return spriteIdList;
        }
        protected override void Init()
        {
            base.Init();
            base.type = UIType.Fixed;
            base.uiCollider = UICollider.Normal;
            mode = UIMode.HideOther;
            _Content = GameController.Instance.GetContent<SignTurnTableContent>();
        }
        protected override void GameObjectBind()
        {
            base.GameObjectBind();
            rotate_Light = base.transform.Find("Rotate_Light");
            lightTop = rotate_Light.Find("LightTop");
            lightButtom = rotate_Light.Find("LightButtom");

            rotate_Pan = base.transform.Find("Rotate_Pan");
            startBtn = base.transform.Find("Button").GetComponent<Button>();

            for (int i = 0; i < RewardImg.Length; i++)
            {
                // These child paths must exist: Part0 to Part7 under Rotate_Pan/Part, each with an
                // Image child and a Text child.
                RewardImg[i] = base.transform.Find("Rotate_Pan/Part/Part" + i + "/Image").GetComponent<Image>();
                RewardText[i] = base.transform.Find("Rotate_Pan/Part/Part" + i + "/Text").GetComponent<Text>();
            }
            CoinSprite = ResourceCacheManager.Instance.GetSprite("Coin", "hall/others");
        }
        public override void Refresh()
        {

            base.gameObject.SetActive(true);
        }
        public override void Hide()
        {
            if (UIRoot.Instance == null)
            { return; }
            Button canvasBg = null;
            // The page detaches ActiveBindEvent from the background that matches its type and
            // hides that background; Init sets the type to Fixed, so fixedBg is the one used.
            switch (type)
            {
                case UIType.Normal:
                    break;
                case UIType.Fixed:
                    canvasBg = UIRoot.Instance.fixedBg;
                    UIRoot.Instance.fixedBgEvent -= ActiveBindEvent;
                    break;
                case UIType.PopUp:
                    canvasBg = UIRoot.Instance.popupBg;
                    UIRoot.Instance.popupBgEvent -= ActiveBindEvent;
                    break;
                case UIType.None:
                    break;
                default:
                    break;
            }
            gameObject.SetActive(false);
            if (canvasBg != null) canvasBg.gameObject.SetActive(false);
        }


        #region event handler
        protected override void EventBind()
        {
            base.EventBind();
            startBtn.onClick.AddListener(StartRotate);
            // The result listener is removed in Destructure through RemoveListener, which skips
            // the call when EventCenter is gone.
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(HallEvent.HNHallEventID.Hall_SignResult_Event, HandlerSignEvent);
        }
        void RemoveListener()
        {
            if (HNBehaviourSingleton<EventCenter>.Instance != null)
            {
                HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(HallEvent.HNHallEventID.Hall_SignResult_Event, HandlerSignEvent);
            }
        }
        protected override void Destructure()
        {
            base.Destructure();
            RemoveListener();
        }
        void HandlerSignEvent(IEvent evt)
        {
            // The server's index must lie within the array given to InitRotate; the user's money
            // is credited locally here, before the spin ends.
            var result = evt as HNHallSignResultEvent;
            curPartIndex = result.iMoneyIndex;
            GetReward = MoneyMount[curPartIndex];
            _Content.userInfo.Money += GetReward;
            InitDesAngle();
        }
        private void OnCJClose()
        {
            Destroy(this.gameObject);
            HNAudioResource.Instance.PlayUISelect();
            Resources.UnloadUnusedAssets();
        }
        #endregion
    }
}
