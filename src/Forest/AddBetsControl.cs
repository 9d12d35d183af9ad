/*
 * Drives one betting-area button. It locates its bet, odds and highlight child widgets, registers
 * with GameUIControl, shows the area's odds and current stake, and hooks pointer events. Pressing
 * places one bet at once, and holding keeps placing bets from Update at a fixed interval. Each bet
 * passes ClickAllowable, which also caps the amount at the per-area limit, then is paid from the
 * player's chips and recorded for AreaIndex. Hovering toggles a colored highlight while betting is
 * allowed.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Tools;

namespace Forest
{
    public class AddBetsControl : MonoBehaviour
    {
        /// <summary>
        /// 扇区索引
        /// </summary>
        public int AreaIndex;
        /// <summary>
        /// 投注额
        /// </summary>
        [HideInInspector]
        public Text BetLable;
        /// <summary>
        /// 赔率
        /// </summary>
        [HideInInspector]
        public Text OddsLable;
        /// <summary>
        /// 选择
        /// </summary>
        [HideInInspector]
        public Image onSelect;
        /// <summary>
        /// Seconds between repeated bets while the pointer is held; OnDown adds an extra second
        /// before the first repeat.
        /// </summary>
        public float interval = 0.1f;
        /// <summary>
        /// 颜色
        /// </summary>
        public ColorType colortype;

        private static Color red = new Color(240 / 255f, 33 / 255f, 29 / 255f);//红色
        private static Color yellow = new Color(255 / 255f, 181 / 255f, 0 / 255f);
        private static Color green = new Color(68 / 255f, 235 / 255f, 29 / 255f);//绿色

        public int _betnum;

        /// <summary>
        /// Amount of the next bet, set by ClickAllowable from the current betting multiple and
        /// possibly reduced to fit the area limit.
        /// </summary>
        private int num;
        private int chipnow;
        private bool isPointDown;
        private float lastInvokeTime;//上次下注时间

        /// <summary>
        /// Whether the highlight is currently shown; keeps Selected and NoSelected from repeating
        /// their work.
        /// </summary>
        private bool selecting;

        IEnumerator Start()
        {
            // The label fields stay null until FindLable finishes, so everything below waits for
            // that coroutine.
            yield return StartCoroutine(FindLable());

            Color yellow = new Color(255 / 255f, 181 / 255f, 0 / 255f);
            BetLable.color = yellow;
            OddsLable.color = yellow;

            GameUIControl.instance.AddBets.Add(this);
            ShowBetNum();
            //初始化
            onSelect.gameObject.SetActive(false);
            selecting = false;
            Init();

            // Exit is bound to both OnDisSelect and OnUp, so dragging off the area hides the
            // highlight and also stops hold-to-repeat betting.
            EventTriggerListener listenner = EventTriggerListener.Get(gameObject);
            listenner.onClick += OnClick;
            listenner.onEnter += OnSelect;
            listenner.onExit += OnDisSelect;
            listenner.onDown += OnDown;
            listenner.onUp += OnUp;
            listenner.onExit += OnUp;
        }
        /// <summary>
        /// Looks up bg/YaZhu, bg/PeiLv and onSelect and takes their Text and Image components,
        /// waiting to the end of a frame between lookups; when a component is missing it logs and
        /// stops, leaving later fields unset.
        /// </summary>
        IEnumerator FindLable()
        {
            GameObject yazhu = transform.Find("bg/YaZhu").gameObject;

            if (yazhu == null)
            {
                Debug.LogError("no find gameobject :YaZhu");
                yield break;
            }

            yield return new WaitForEndOfFrame();

            BetLable = yazhu.GetComponent<Text>();

            if (BetLable == null)
            {
                Debug.LogError("no find lable:" + yazhu.name);
                yield break;
            }

            GameObject peilv = transform.Find("bg/PeiLv").gameObject;
            yield return new WaitForEndOfFrame();
            if (peilv == null)
            {
                Debug.LogError("no find gameobject :PeilV");
                yield break;
            }
            OddsLable = peilv.GetComponent<Text>();
            if (OddsLable == null)
            {
                Debug.LogError("no find lable:" + peilv.name);
                yield break;
            }

            yield return new WaitForEndOfFrame();

            GameObject select = transform.Find("onSelect").gameObject;
            yield return new WaitForEndOfFrame();
            if (select == null)
            {
                Debug.LogError("no find gameobject :onSelect");
                yield break;
            }
            onSelect = select.GetComponent<Image>();
            if (onSelect == null)
            {
                Debug.LogError("no find image:" + select.name);
                yield break;
            }
        }
        /// <summary>
        /// 点击添加投注
        /// </summary>
        public void AddBet()
        {
            // ClickAllowable must run first because it refreshes num, which CostChip and AddBet
            // then use; a refused bet only plays the fail sound.
            if (!ClickAllowable())
            {
                GameResource.Instance.PlayUIFail();
                return;
            }
            // The stake is recorded and shown only if the chips can be paid; otherwise nothing
            // changes and no sound plays.
            if (HNSingleton<PlayerData>.Instance.CostChip(num))
            {
                HNSingleton<PlayerData>.Instance.AddBet(AreaIndex, num);
                ShowBetNum();
                GameResource.Instance.PlayUISelect();

            }

        }
        void Update()
        {
            //检测按键且超过点击时间
            if (isPointDown && Time.time - lastInvokeTime > interval)
            {
                // With interval 0.1 and a press at time 5, OnDown sets the mark to 6, so the next
                // bet fires once time passes 6.1 and then about every 0.1 seconds, or every frame
                // if frames are slower.
                AddBet();
                lastInvokeTime = Time.time;
            }
        }

        /// <summary>
        /// 显示投注额
        /// </summary>
        public void ShowBetNum()
        {
            _betnum = HNSingleton<PlayerData>.Instance.GetBetNum(AreaIndex);
            BetLable.text = _betnum.ToString();
            // Also refreshes the overall bet display, so every stake change updates the totals.
            LableInfoManager.Instance.ShowAllBets();
        }


        /// <summary>
        /// 更新赔率
        /// </summary>
        public void UpdateOdds()
        {
            int multiplying = HNSingleton<ReceiveData>.Instance.CurrentMultiplying[AreaIndex];
            OddsLable.text = multiplying.ToString();
        }
        public void ClearShow()
        {
            ShowBetNum();
        }
        void OnClick(GameObject go)
        {
        }

        void OnDown(GameObject go)
        {
            AddBet();
            isPointDown = true;
            // Setting the mark one second ahead delays the first automatic repeat, so a short tap
            // places just one bet.
            lastInvokeTime = Time.time + 1f;
        }
        void OnUp(GameObject go)
        {
            isPointDown = false;
        }

        private void OnSelect(GameObject go)
        {
            OnHover(true);
        }
        private void OnDisSelect(GameObject go)
        {
            OnHover(false);
        }

        /// <summary>
        /// 进入
        /// </summary>
        void OnHover(bool isOver)
        {
            if (!ClickAllowable()) return;

            if (isOver) Selected();
            else NoSelected();
        }
        /// <summary>
        /// 按下
        /// </summary>
        void OnPress(bool isDown)
        {
            if (!ClickAllowable()) return;
            if (isDown) Selected();
            else NoSelected();
        }
        void OnSelect(bool selected)
        {
            if (!SystemControl.Instance.BetAllowable) return;

            if (selected) Selected();
            else NoSelected();
        }

        /// <summary>
        /// Shows the highlight tinted by colortype; an unknown value logs an error and falls back
        /// to red.
        /// </summary>
        void Selected()
        {
            if (selecting) return;
            onSelect.gameObject.SetActive(true);
            switch (colortype)
            {
                case ColorType.red:
                    onSelect.color = red;
                    break;
                case ColorType.green:
                    onSelect.color = green;
                    break;
                case ColorType.yellow:
                    onSelect.color = yellow;
                    break;
                default:
                    Debug.LogError("no find  colortype:" + colortype);
                    onSelect.color = red;
                    break;
            }
            selecting = true;

        }
        void NoSelected()
        {
            if (!selecting) return;
            onSelect.gameObject.SetActive(false);
            selecting = false;
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public void Init()
        {
            int multiplying = HNSingleton<ReceiveData>.Instance.CurrentMultiplying[AreaIndex];
            OddsLable.text = multiplying.ToString();
            // ClearShow only rereads the stake, so after a reset the label shows whatever
            // PlayerData now holds for this area.
            ClearShow();
        }
        /// <summary>
        /// Returns false when the area's stake already reaches TheUerLineInBet or betting is
        /// closed. It also sets num to the betting multiple, trimmed so the stake cannot pass the
        /// limit. For example, limit 1000, stake 950 and multiple 100 give num 50 and true; a stake
        /// of 1000 gives false.
        /// </summary>
        public bool ClickAllowable()
        {
            bool allowable = true;
            chipnow = HNSingleton<PlayerData>.Instance.GetBetNum(AreaIndex);
            num = GameUIControl.instance.MultiplesBetting;

            if (chipnow >= HNSingleton<ReceiveData>.Instance.TheUerLineInBet) allowable = false;
            if (chipnow + num > HNSingleton<ReceiveData>.Instance.TheUerLineInBet)
            {
                num = HNSingleton<ReceiveData>.Instance.TheUerLineInBet - chipnow;
            }
            if (!SystemControl.Instance.BetAllowable) allowable = false;
            return allowable;
        }
    }
}
