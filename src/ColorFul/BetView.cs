/*
 * Drives the bet panel of the slot screen. The minus and plus buttons step the shared bet multiple
 * in GameConfig down or up, wrapping at the limits, and copy the result into the content's user
 * info. Event-bus handlers redraw the single bet, total bet and win score texts. Update polls
 * GameConfig.GameState each frame, and while changeState is false it enables or disables the bet
 * buttons and the main view's start button to match the state. It then sets changeState, so the
 * same state is not applied again.
 */
using UnityEngine;
using UnityEngine.UI;
using EventHandleModel;

namespace ColorFul
{
    public class BetView : ViewBase
    {
        Text TextTotalBet;
        Text TextWinscore;
        Text TextSingleBet;
        Button ButtonBetPlus;
        Button ButtonBetMinus;

        /// <summary>
        /// Fetched once in Init from the controller registry. GetViewPage yields null if the main
        /// game view has not registered by then, and the state methods below read ButtonStart
        /// through it.
        /// </summary>
        ColorfulGameView _view;
        ColorfulGameContent _content;

        #region ViewBase

        protected override void Awake()
        {
            base.Awake();
        }

        protected override void BindGameObject()
        {
            base.BindGameObject();

            // Children are looked up under this object's own transform, so the prefab must keep
            // these exact child names, including the lowercase b in TextTotalbet. A missing child
            // makes Bind fail.
            TextTotalBet = Bind<Text>(transform.FindChild("TextTotalbet"));
            TextSingleBet = Bind<Text>(transform.FindChild("TextSingleBet"));
            TextWinscore = Bind<Text>(transform.FindChild("TextWinScore"));

            ButtonBetMinus = Bind<Button>(transform.FindChild("ButtonMinus"));
            ButtonBetPlus = Bind<Button>(transform.FindChild("ButtonPlus"));
        }

        protected override void EventBind()
        {
            base.EventBind();

            // The base class calls this from OnEnable, after Awake has bound the buttons.
            // EventRemove undoes it on disable, so clicks are handled only while the panel is
            // enabled.
            ButtonBetMinus.onClick.AddListener(new UnityEngine.Events.UnityAction(ButtonMinusClick));
            ButtonBetPlus.onClick.AddListener(new UnityEngine.Events.UnityAction(ButtonPlusClick));
        }

        protected override void EventRemove()
        {
            base.EventRemove();

            ButtonBetMinus.onClick.RemoveListener(new UnityEngine.Events.UnityAction(ButtonMinusClick));
            ButtonBetPlus.onClick.RemoveListener(new UnityEngine.Events.UnityAction(ButtonPlusClick));
        }

        protected override void Init()
        {
            base.Init();

            // Bus listeners are added once here and removed only in OnDestroy. Unlike the button
            // listeners, they stay active while the panel is disabled.
            AddListener();

            _content = ColorfulGameController.Instance.GetContentPage<ColorfulGameContent>(ContentEnum.ColorfulGameContent);
            _view = ColorfulGameController.Instance.GetViewPage<ColorfulGameView>(PageEnum.ColorfulGameView);
        }

        #endregion

        #region outer method

        void AddListener()
        {
            AddEventListener(GameEventID.ViewProperty_SingleBet, ViewPropertySingleBetResultFuc);
            AddEventListener(GameEventID.viewproperty_WinMoney, ViewPropertyUserWinMoneyResultFuc);
        }

        void RemoveLsitener()
        {
            RemoveEventListener(GameEventID.ViewProperty_SingleBet, ViewPropertySingleBetResultFuc);
            RemoveEventListener(GameEventID.viewproperty_WinMoney, ViewPropertyUserWinMoneyResultFuc);
        }

        void ButtonMinusClick()
        {
            ColorfulLocalResuorces.Instance.PlayButtonAudio();
            // Wraps to the top. With min 1, max 10 and step 1, pressing minus at 1 gives 0, which
            // is below 1, so the multiple jumps to 10. Otherwise it drops by one step.
            if (GameConfig.Instance.BetMultiple - GameConfig.Instance.BetBaseNum < GameConfig.Instance.BetMinMultiple)
            {
                GameConfig.Instance.BetMultiple = GameConfig.Instance.BetMaxMultiple;
            }
            else
            {
                GameConfig.Instance.BetMultiple -= GameConfig.Instance.BetBaseNum;
            }
            // Mirrors the new multiple into the shared user info. The bet texts are redrawn only
            // in the SingleBet handler below.
            _content._userInfo._singleBet = GameConfig.Instance.BetMultiple;
        }

        void ButtonPlusClick()
        {
            ColorfulLocalResuorces.Instance.PlayButtonAudio();
            // Wraps to the bottom. At max 10 with step 1, 10 + 1 exceeds 10, so the multiple
            // resets to the minimum of 1.
            if (GameConfig.Instance.BetMultiple + GameConfig.Instance.BetBaseNum > GameConfig.Instance.BetMaxMultiple)
            {
                GameConfig.Instance.BetMultiple = GameConfig.Instance.BetMinMultiple;
            }
            else
            {
                GameConfig.Instance.BetMultiple += GameConfig.Instance.BetBaseNum;
            }
            _content._userInfo._singleBet = GameConfig.Instance.BetMultiple;
        }

        #endregion

        #region event method

        void ViewPropertySingleBetResultFuc(IEvent evt)
        {
            PropertySingleResult e = evt as PropertySingleResult;
            // Reads the multiple from GameConfig, not from the event payload.
            TextSingleBet.text = UtilsTool.GetMoneyStringByLongWithSymbol(GameConfig.Instance.BetMultiple);
            // Total bet is the multiple times the bet line count. For example, a multiple of 5
            // with the default 40 lines gives 200.
            long tmp = GameConfig.Instance.BetMultiple * GameConfig.Instance.BetLineNum;
            TextTotalBet.text = UtilsTool.GetMoneyStringByLongWithSymbol(tmp);
            // Raises ContentToViewBasketRateResult after every single-bet refresh.
            // ColorfulGameContent.GameStationResult raises the same event.
            EventCenter.Instance.TriggerEvent(new ContentToViewBasketRateResult());
        }

        void ViewPropertyUserWinMoneyResultFuc(IEvent evt)
        {
            PropertyUserWinMoneyResult e = evt as PropertyUserWinMoneyResult;
            // The event's long payload is formatted directly. evt must be a
            // PropertyUserWinMoneyResult, or e is null.
            TextWinscore.text = UtilsTool.GetMoneyStringByLongWithSymbol(e.data);
        }

		#endregion

		#region MonoBehaviourSelf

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
			// Pairs with AddListener in Init and drops the bus handlers when the object is
			// destroyed.
			RemoveLsitener();
		}

		#endregion

        #region 状态切换

        void ChangeToWait()
        {
            //投注按钮全部不可用
            ButtonBetMinus.interactable = false;
            ButtonBetPlus.interactable = false;

            //更新状态
            GameConfig.Instance.changeState = true;
        }

        void ChangeToBet()
        {
            //投注按钮全部可用
            ButtonBetMinus.interactable = true;
            ButtonBetPlus.interactable = true;

            //开始按钮变为可用状态
            _view.ButtonStart.interactable = true;

            //更新状态
            GameConfig.Instance.changeState = true;
        }

        void ChangeToPlaying()
        {
            //投注按钮全部不可用
            ButtonBetMinus.interactable = false;
            ButtonBetPlus.interactable = false;
            // Only auto mode also locks the start button. In manual mode the start button keeps
            // whatever state it had.
            if (GameConfig.Instance.IsAuto)
            {
                _view.ButtonStart.interactable = false;
            }

            //更新状态
            GameConfig.Instance.changeState = true;
        }

        void ChangeToResult()
        {
            //投注按钮全部不可用
            ButtonBetMinus.interactable = false;
            ButtonBetPlus.interactable = false;
            if (GameConfig.Instance.IsAuto)
            {
                _view.ButtonStart.interactable = false;
            }

            //更新状态
            GameConfig.Instance.changeState = true;
        }

        void ChangeToFinished()
        {
            //投注按钮全部可用
            ButtonBetMinus.interactable = true;
            ButtonBetPlus.interactable = true;

            //开始按钮变为可用状态
            _view.ButtonStart.interactable = true;

            //更新状态
            GameConfig.Instance.changeState = true;
        }

        void Update()
        {
            // changeState acts as a latch. Each state method sets it true, so a state's UI is
            // applied once, and applied again only after changeState becomes false.
            if (!GameConfig.Instance.changeState)
            {
                // GameState is an int compared against the enum values 1 to 5. Any other value
                // leaves both the UI and the latch untouched.
                if (GameConfig.Instance.GameState == (int)GameConfig.ColorfulFruitState.WAIT)
                {
                    ChangeToWait();
                }
                else if (GameConfig.Instance.GameState == (int)GameConfig.ColorfulFruitState.BET)
                {
                    ChangeToBet();
                }
                else if (GameConfig.Instance.GameState == (int)GameConfig.ColorfulFruitState.PLAYING)
                {
                    ChangeToPlaying();
                }
                else if (GameConfig.Instance.GameState == (int)GameConfig.ColorfulFruitState.RESULT)
                {
                    ChangeToResult();
                }
                else if (GameConfig.Instance.GameState == (int)GameConfig.ColorfulFruitState.FINISHED)
                {
                    ChangeToFinished();
                }
            }
        }

        #endregion
    }
}
