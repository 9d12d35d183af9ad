/*
 * A Unity UI panel that shows the total bet, the win amount and the free-game counter, and lets
 * the player step the bet multiple up or down. The plus and minus buttons change the shared
 * GameConfig.Instance.BetMultiple, wrapping between its minimum and maximum, and copy it into the
 * content's user info. Init subscribes three view-property events, and OnDestroy removes them. The
 * handlers for those events refresh the texts, animate the win count and build or tear down the
 * free-game symbol. Each frame, Update reads GameConfig.Instance.GameState while changeState is
 * false and sets which buttons are interactable for that state.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using FiveBlessing;

namespace FiveBlessing
{
    public class BetView : ViewBase
    {
        /// <summary>
        /// Holds the total bet text, which is written only by the single-bet event handler and not
        /// by the plus or minus buttons.
        /// </summary>
        private Text TextTotalBet;

        /// <summary>
        /// Holds the win amount text, which either PlusWinScore or the win-money handler writes.
        /// </summary>
        private Text TextWinscore;

        private Button ButtonBetPlus;
        private Button ButtonBetMinus;

        private Image ImageFu;

        private FiveBlessingGameView _view;
        private FiveBlessingGameContent _content;

        /// <summary>
        /// The free-game counter panel; the free-time handler uses its activeSelf as the flag for
        /// whether free games are currently shown.
        /// </summary>
        private UnityEngine.GameObject FreeTimeObject;
        private UnityEngine.UI.Text TextFreeTime;
        /// <summary>
        /// Holds the ExtraRate component that ShowRate and HideRate drive.
        /// </summary>
        private UnityEngine.GameObject Rate;
        /// <summary>
        /// The win amount currently displayed, which PlusWinScore counts from; it keeps its value
        /// between counts, so the next animation starts from the last value it showed.
        /// </summary>
        private long WinScore;

        public BetView() { }

        protected override void Awake()
        {
            base.Awake();
        }

        protected override void BindGameObject()
        {
            base.BindGameObject();

            TextTotalBet = this.Bind<Text>(transform.FindChild("BetInfo/TextTotalBet"));
            // Looked up through transform.parent, so this panel must have a sibling that contains
            // Winscore/TextMoney.
            TextWinscore = this.Bind<Text>(transform.parent.FindChild("Winscore/TextMoney"));

            ButtonBetMinus = this.Bind<Button>(transform.FindChild("BetInfo/ButtonMinus"));
            ButtonBetPlus = this.Bind<Button>(transform.FindChild("BetInfo/ButtonPlus"));

            FreeTimeObject = this.Bind<Transform>(transform.FindChild("FreeTime")).gameObject;
            TextFreeTime = this.Bind<UnityEngine.UI.Text>(FreeTimeObject.transform.FindChild("TextTime"));

            ImageFu = this.Bind<UnityEngine.UI.Image>(transform.FindChild("SelectedFu/ImageFu"));
            Rate = this.Bind<UnityEngine.Transform>(transform.FindChild("SelectedFu/Rate")).gameObject;
        }

        /// <summary>
        /// The listeners added here must match those removed in EventRemove, or a click would call
        /// the handler more than once.
        /// </summary>
        protected override void EventBind()
        {
            base.EventBind();
            ButtonBetMinus.onClick.AddListener(ButtonMinusClick);
            ButtonBetPlus.onClick.AddListener(ButtonPlusClick);
        }

        protected override void EventRemove()
        {
            base.EventRemove();
            ButtonBetMinus.onClick.RemoveListener(ButtonMinusClick);
            ButtonBetPlus.onClick.RemoveListener(ButtonPlusClick);
        }

        protected override void Init()
        {
            base.Init();

            // Subscribes before _content and _view are fetched; those two fields are null until
            // Init has run, and the button handlers and ChangeTo methods use them.
            AddListener();


            _content = FiveBlessingGameController.Instance.GetContentPage<FiveBlessingGameContent>(ContentEnum.FiveBlessingGameContent);
            _view = FiveBlessingGameController.Instance.GetViewPage<FiveBlessingGameView>(PageEnum.FiveBlessingGameView);
        }

        void AddListener()
        {
            AddEventListener(GameEventID.ViewProperty_SingleBet, ViewPropertySingleBetResultFuc);
            AddEventListener(GameEventID.viewproperty_WinMoney, ViewPropertyUserWinMoneyResultFuc);
            AddEventListener(GameEventID.viewproperty_FreeTime, ViewPropertyFreeTimeResultFuc);
        }

        void RemoveLsitener()
        {
            RemoveEventListener(GameEventID.ViewProperty_SingleBet, ViewPropertySingleBetResultFuc);
            RemoveEventListener(GameEventID.viewproperty_WinMoney, ViewPropertyUserWinMoneyResultFuc);
            RemoveEventListener(GameEventID.viewproperty_FreeTime, ViewPropertyFreeTimeResultFuc);
        }

        void ButtonMinusClick()
        {
            FiveBlessingLocalResourcese.Instance.PlayButton();

            // Minus wraps to the maximum instead of stopping at the minimum. For example, with
            // BetMultiple 10, BetBaseNum 10 and BetMinMultiple 10, 10 - 10 = 0 is below 10, so the
            // multiple becomes BetMaxMultiple.
            if (FiveBlessing.GameConfig.Instance.BetMultiple - FiveBlessing.GameConfig.Instance.BetBaseNum < FiveBlessing.GameConfig.Instance.BetMinMultiple)
            {
                FiveBlessing.GameConfig.Instance.BetMultiple = FiveBlessing.GameConfig.Instance.BetMaxMultiple;
            }
            else
            {
                FiveBlessing.GameConfig.Instance.BetMultiple = FiveBlessing.GameConfig.Instance.BetMultiple - FiveBlessing.GameConfig.Instance.BetBaseNum;
            }
            // Only stores the new multiple. TextTotalBet is left alone here and changes only when
            // a ViewProperty_SingleBet event arrives.
            _content._userInfo._singleBet = GameConfig.Instance.BetMultiple;
        }

        void ButtonPlusClick()
        {
            FiveBlessingLocalResourcese.Instance.PlayButton();

            // Plus wraps to the minimum instead of clamping to the maximum. With BetMaxMultiple
            // 100 and BetBaseNum 10, a multiple of 95 gives 105 > 100, so it jumps to
            // BetMinMultiple and never reaches 100.
            if (FiveBlessing.GameConfig.Instance.BetMultiple + FiveBlessing.GameConfig.Instance.BetBaseNum > FiveBlessing.GameConfig.Instance.BetMaxMultiple)
            {
                FiveBlessing.GameConfig.Instance.BetMultiple = FiveBlessing.GameConfig.Instance.BetMinMultiple;
            }
            else
            {
                FiveBlessing.GameConfig.Instance.BetMultiple = FiveBlessing.GameConfig.Instance.BetMultiple + FiveBlessing.GameConfig.Instance.BetBaseNum;
            }
            _content._userInfo._singleBet = GameConfig.Instance.BetMultiple;
        }

        /// <summary>
        /// Passes GameConfig's TypeImgOdds to ExtraRate and shows the spine clone under ImageFu, if
        /// the free-time handler has created one.
        /// </summary>
        public void ShowRate()
        {
            Rate.GetComponent<ExtraRate>().SetRate(GameConfig.Instance.TypeImgOdds);

            if (ImageFu.transform.childCount > 0)
            {
                ImageFu.transform.GetChild(0).gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Reverses ShowRate: it hides the ExtraRate display and deactivates the spine clone
        /// without destroying it.
        /// </summary>
        public void HideRate()
        {
            Rate.GetComponent<ExtraRate>().HideRate();

            if (ImageFu.transform.childCount > 0)
            {
                ImageFu.transform.GetChild(0).gameObject.SetActive(false);
            }
        }


        /// <summary>
        /// Ignores the event payload and recomputes the total as BetMultiple times BetLineNum; for
        /// example, 10 times 25 lines shows 250.
        /// </summary>
        void ViewPropertySingleBetResultFuc(EventHandleModel.IEvent evt)
        {
            PropertySingleResult _data = evt as PropertySingleResult;
            long text_TotalBet = GameConfig.Instance.BetMultiple * GameConfig.Instance.BetLineNum;
            TextTotalBet.text = UtilsTool.GetMoneyStringByLongWithSymbol(text_TotalBet);
        }

        void ViewPropertyUserWinMoneyResultFuc(EventHandleModel.IEvent evt)
        {

            PropertyUserWinMoneyResult _data = evt as PropertyUserWinMoneyResult;
            // A positive iWinType starts an animated count toward the new amount. Otherwise any
            // running count is stopped and the amount is shown at once, while WinScore keeps its
            // old value.
            if (GameConfig.Instance.iWinType > 0)
            {
                // A PlusWinScore started by name is stopped by name first, so two counts never
                // step WinScore at the same time.
                StopCoroutine("PlusWinScore");
                StartCoroutine("PlusWinScore", _data.data);
            }
            else
            {
                StopCoroutine("PlusWinScore");
                TextWinscore.text = UtilsTool.GetMoneyAddSymbolString(_data.data);
            }
        }

        void ViewPropertyFreeTimeResultFuc(EventHandleModel.IEvent evt)
        {
            PropertyFreeTimeResult _data = evt as PropertyFreeTimeResult;
            //免费次数不显示
            if (_data.data == -1)
            {
                // The BGM1 track plays only when the free-game display goes from shown to hidden,
                // not on every -1 event.
                if (FreeTimeObject.activeSelf)
                {
                    FiveBlessing.FiveBlessingLocalResourcese.Instance.PlayBGM1();
                }
                FreeTimeObject.SetActive(false);
                ImageFu.enabled = false;

                // HideRate runs before the destroy below, while child 0 still exists and can be
                // deactivated.
                HideRate();

                if (ImageFu.transform.childCount > 0)
                {
                    // Removes the spine clone so that the next free-game entry can create a fresh
                    // one under ImageFu.
                    Destroy(ImageFu.transform.GetChild(0).gameObject);
                }
            }
            else//免费次数显示
            {
                // The sprite and spine setup runs only on the first event that shows the panel;
                // later events update only the counter text.
                if (!FreeTimeObject.activeSelf)
                {
                    FreeTimeObject.SetActive(true);
                    ImageFu.enabled = true;
                    // The sprite is indexed directly by iWildType, while the spine template is
                    // indexed by iWildType - 8, so iWildType must be at least 8. For example, 9
                    // selects SpineTemp[1].
                    ImageFu.sprite = FiveBlessing.FiveBlessingLocalResourcese.Instance.FiveBlessingSprites[FiveBlessing.GameConfig.Instance.iWildType];

                    GamePlayView _playView = FiveBlessing.FiveBlessingGameController.Instance.GetViewPage<GamePlayView>(PageEnum.GamePlayView);
                    GameObject clone = GameObject.Instantiate(_playView.SpineTemp[FiveBlessing.GameConfig.Instance.iWildType - 8]);
                    clone.transform.SetParent(ImageFu.transform);
                    clone.transform.localScale = Vector3.one;
                    clone.transform.localPosition = Vector3.zero;
                    // Reads the clone back as child 0 of ImageFu and makes it play its animation
                    // named "animation" in a loop.
                    Spine.Unity.SkeletonGraphic changeSpine = ImageFu.transform.GetChild(0).GetComponent<Spine.Unity.SkeletonGraphic>();
                    changeSpine.startingAnimation = "animation";
                    changeSpine.startingLoop = true;
                }
                // Shows the remaining count over the total, for example "3/10".
                TextFreeTime.text = _data.data.ToString() + "/" + FiveBlessing.GameConfig.Instance.iTotalFreeGames;
            }
        }

        /// <summary>
        /// Counts the displayed win toward rate in even steps. A rate of 0 resets the display at
        /// once, and every other count begins after a 0.2 second delay.
        /// </summary>
        IEnumerator PlusWinScore(long rate)
        {
            if (rate == 0)
            {
                WinScore = 0;
                TextWinscore.text = "0";
                yield break;
            }

            yield return new WaitForSeconds(0.2f);

            long perMoney = 0;
            // When the gap is not a multiple of 25, one is added to the step so the count still
            // reaches it within 25 steps. The test is on the gap, not on the target.
            if (Math.Abs(rate - WinScore) % 25 == 0)
            {
                perMoney = Math.Abs(rate - WinScore) / 25;
            }
            else
            {
                // Example: going from 0 to 1000 gives a gap of 1000, which divides by 25, so each
                // step is 40. Going to 1010 gives 1010 / 25 = 40, plus 1, so each step is 41, and
                // the clamp below stops the count exactly at 1010.
                perMoney = Math.Abs(rate - WinScore) / 25 + 1;
            }

            float time = 0;
            // The step is always added, so when rate is below WinScore the first step overshoots,
            // the clamp sets WinScore to rate, and the count ends after one pass. Counting upward
            // needs at most 25 steps, and time allows about 26 passes.
            while (time <= 0.5f && WinScore != rate)
            {
                WinScore += perMoney;
                if (WinScore > rate)
                    WinScore = rate;


                TextWinscore.text = UtilsTool.GetMoneyAddSymbolString(WinScore);
                // time counts passes of the loop, not real seconds: each pass waits for the end of
                // a frame, so how long the count takes depends on the frame rate.
                time += 0.02f;

                yield return new WaitForEndOfFrame();
            }
        }

        /// <summary>
        /// Shows the count alone, without the "/total" suffix or the symbol setup that the
        /// free-time event handler does.
        /// </summary>
        public void UpdateFreeTime(int freeTime)
        {
            if (!FreeTimeObject.activeSelf)
            {
                FreeTimeObject.SetActive(true);
            }
            TextFreeTime.text = freeTime.ToString();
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
            // Removes the three event listeners that Init subscribed through AddListener.
            RemoveLsitener();
        }

        //'游戏状态:
        //SC_IS_FREE = 1;        '闲置状态
        //SC_WAIT_PLAY = 2;      '等待游戏
        //SC_PLAY_ROLL = 3;      '游戏滚动中
        //SC_PLAY_BREAK = 4;     '游戏已经停止，开始中奖动画效果
        //SC_PLAY_RESULT = 5;    '中奖动画 '

        void ChangeToWait()
        {
            // SC_IS_FREE disables only the bet buttons and leaves Start and Stop as they were.
            ButtonBetMinus.interactable = false;
            ButtonBetPlus.interactable = false;
            GameConfig.Instance.changeState = true;
        }

        void ChangeToBet()
        {
            ButtonBetMinus.interactable = true;
            ButtonBetPlus.interactable = true;
            // Uses _view, so this works only after Init has fetched the game view.
            _view.ButtonStart.interactable = true;
            GameConfig.Instance.changeState = true;
        }

        void ChangeToPlaying()
        {
            ButtonBetMinus.interactable = false;
            ButtonBetPlus.interactable = false;
            // In auto mode, both Start and Stop are disabled while the reels roll; in manual mode
            // only Stop is enabled.
            if (GameConfig.Instance.IsAuto)
            {
                _view.ButtonStart.interactable = false;
                _view.ButtonStop.interactable = false;
            }
            else
            {
                _view.ButtonStop.interactable = true;
                _view.ButtonStart.interactable = false;
            }
            GameConfig.Instance.changeState = true;
        }

        void ChangeToResult()
        {
            ButtonBetMinus.interactable = false;
            ButtonBetPlus.interactable = false;
            _view.ButtonStart.interactable = false;
            // In manual mode, Stop keeps whatever state ChangeToPlaying gave it.
            if (GameConfig.Instance.IsAuto)
            {
                _view.ButtonStop.interactable = false;
            }
            GameConfig.Instance.changeState = true;
        }

        void ChangeToFinished()
        {
            ButtonBetMinus.interactable = true;
            ButtonBetPlus.interactable = true;
            _view.ButtonStart.interactable = true;
            // Re-enables the bet buttons and Start, but leaves Stop unchanged.
            GameConfig.Instance.changeState = true;
        }

        void Update()
        {
            // Each ChangeTo method sets changeState to true, so this switch runs only once per
            // state until some other code clears the flag. A state outside the five listed makes
            // no change and leaves the flag false.
            if (GameConfig.Instance.changeState == false)
            {
                if (GameConfig.Instance.GameState == (int)clientGameStatus.SC_IS_FREE)
                    ChangeToWait();
                else if (GameConfig.Instance.GameState == (int)clientGameStatus.SC_WAIT_PLAY)
                    ChangeToBet();
                else if (GameConfig.Instance.GameState == (int)clientGameStatus.SC_PLAY_ROLL)
                    ChangeToPlaying();
                else if (GameConfig.Instance.GameState == (int)clientGameStatus.SC_PLAY_BREAK)
                    ChangeToResult();
                else if (GameConfig.Instance.GameState == (int)clientGameStatus.SC_PLAY_RESULT)
                    ChangeToFinished();
            }
        }
    }
}
