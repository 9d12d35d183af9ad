/*
 * Shows the single bet, the total bet, the win amount and the free-spin count, and sends bet
 * changes from the plus and minus buttons. The base class drives the setup: BindGameObject finds
 * the child widgets, EventBind wires the buttons, and Init registers game-event listeners and gets
 * the content and main view from FruitsSlotGameController. Property events update the labels. A
 * non-zero win amount is counted up by a coroutine. Each frame, Update reads
 * GameConfig.changeState. While it is false, Update sets which buttons are enabled for the current
 * GameState and then sets changeState to true, so each state change is applied once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;
using EventHandleModel;
using Tools;

namespace FruitsSlot
{
    /// <summary>
    /// 一些轻微响应的View
    /// </summary>
    public class BetView : ViewBase
    {
        /// <summary>
        /// 单注倍数文本
        /// </summary>
        private Text TextSingleBet;
        /// <summary>
        /// 赢取金额
        /// </summary>
        public Text TextWinscore;
        /// <summary>
        /// 加注按钮
        /// </summary>
        private Button ButtonBetPlus;
        /// <summary>
        /// 减注按钮
        /// </summary>
        private Button ButtonBetMinus;
        /// <summary>
        /// 自己
        /// </summary>
        FruitsSlotGameView _view;
        /// <summary>
        /// 控制器
        /// </summary>
        FruitsSlotGameContent _content;
        /// <summary>
        /// 免费信息
        /// </summary>
        private GameObject FreeTimeObject;
        /// <summary>
        /// Label inside FreeTimeObject that shows the remaining free-spin count.
        /// </summary>
        private Text TextFreeTime;
        /// <summary>
        /// 总投入
        /// </summary>
        private Text TextTotalBet;
        /// <summary>
        /// 获取的赢取值，用于计数器动画
        /// </summary>
        long WinScore;


        protected override void Awake()
        {
            base.Awake();
        }

        protected override void BindGameObject()
        {
            base.BindGameObject();

            TextSingleBet = Bind<Text>(transform.FindChild("BetInfo/Single/TextSingleBet"));
            TextTotalBet = Bind<Text>(transform.FindChild("BetInfo/Total/TextTotalBet"));
            ButtonBetMinus = Bind<Button>(transform.FindChild("BetInfo/Single/ButtonMinus"));
            ButtonBetPlus = Bind<Button>(transform.FindChild("BetInfo/Single/ButtonPlus"));
            FreeTimeObject = Bind<Transform>(transform.FindChild("FreeTime")).gameObject;
            // Looked up under FreeTimeObject, so FreeTimeObject must be bound on the line above
            // first.
            TextFreeTime = Bind<Text>(FreeTimeObject.transform.FindChild("TextTime"));
        }

        protected override void EventBind()
        {
            base.EventBind();

            // These listeners are removed in EventRemove, so the two methods must stay paired.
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
            // The game-event listeners added here are removed only in OnDestroy, through
            // RemoveLsitener.
            AddListener();

            _content = FruitsSlotGameController.Instance.GetContentPage<FruitsSlotGameContent>(ContentEnum.FruitsSlotGameContent);
            // Both are read from the controller's registry. GetViewPage returns null if the main
            // view has not registered yet, and the ChangeTo methods use _view.
            _view = FruitsSlotGameController.Instance.GetViewPage<FruitsSlotGameView>(PageEnum.FruitsSlotGameView);
        }

        private void AddListener()
        {
            AddEventListener(GameEventID.ViewProperty_SingleBet, ViewPropertySingleBetResultFuc);      //单注改变
            AddEventListener(GameEventID.viewproperty_WinMoney, ViewPropertyUserWinMoneyResultFuc);  //赢取金额的改变
            AddEventListener(GameEventID.viewproperty_FreeTime, ViewPropertyFreeTimeResultFuc);     //免费时间改变

        }
        private void RemoveLsitener()
        {
            RemoveEventListener(GameEventID.ViewProperty_SingleBet, ViewPropertySingleBetResultFuc);
            RemoveEventListener(GameEventID.viewproperty_WinMoney, ViewPropertyUserWinMoneyResultFuc);
            RemoveEventListener(GameEventID.viewproperty_FreeTime, ViewPropertyFreeTimeResultFuc); 
        }

        /// <summary>
        /// 减多倍率按钮
        /// </summary>
        private void ButtonMinusClick() {
            FruitsSlotLocalResourcese.Instance.PlayButton();
            // 0 asks for a lower multiple and ButtonPlusClick sends 1. The value travels in the
            // request's isEnough field.
            _content.RequestSingleBet(0);
        }
        /// <summary>
        /// 增多倍率按钮
        /// </summary>
        private void ButtonPlusClick() { 
            FruitsSlotLocalResourcese.Instance.PlayButton();
            _content.RequestSingleBet(1);
        }

     

        private void ViewPropertySingleBetResultFuc(IEvent evt)
        {
            PropertySingleResult singleBetData = evt as PropertySingleResult;
            // The label is built from GameConfig.BetMultiple, not from the event payload.
            TextSingleBet.text = UtilsTool.GetMoneyStringByLongWithSymbol( HNSingleton<GameConfig>.Instance.BetMultiple);
            // Total bet is the multiple times the line count, for example 10 × 9 lines = 90.
            long TotalBet = HNSingleton<GameConfig>.Instance.BetMultiple * HNSingleton<GameConfig>.Instance.BetLineNum;
            TextTotalBet.text = UtilsTool.GetMoneyStringByLongWithSymbol(TotalBet);
        }
        /// <summary>
        /// 钱多了动画
        /// </summary>
        private void ViewPropertyUserWinMoneyResultFuc(IEvent evt) {
            PropertyUserWinMoneyResult winMoneyData = (PropertyUserWinMoneyResult)evt;
           // A win of zero stops any running count-up, so the coroutine cannot overwrite the zero
           // written next.
           if(winMoneyData.data == 0)
            {
                StopAllCoroutines();

                TextWinscore.text = UtilsTool.GetMoneyStringByLongWithSymbol(winMoneyData.data);
            }
            else
            {
                // Earlier count-ups are not stopped on this path.
                StartCoroutine(PlusWinScore(winMoneyData.data));
            }
        }

        /// <summary>
        /// 展示免费时间
        /// </summary>
        private void ViewPropertyFreeTimeResultFuc(IEvent evt)
        {
            PropertyFreeTimeResult freeTimeData = (PropertyFreeTimeResult)evt;
            // -1 hides the free-spin panel. FruitsSlotGameContent sets _freeTime to -1 when a paid
            // spin starts.
            if (freeTimeData.data == -1) {
                FreeTimeObject.SetActive(false);
                return; 
            }
                FreeTimeObject.SetActive(true);
            TextFreeTime.text = freeTimeData.data.ToString();
        }

        /// <summary>
        /// 赢取金额动画
        /// </summary>
        IEnumerator PlusWinScore(long rate)
        {
            // Reached only when the coroutine is started directly with 0, because the event
            // handler handles a zero win without starting it.
            if (rate == 0)
            {
                WinScore = 0;
                TextWinscore.text = "0";
                yield break;
            }
            // Waits 0.2 seconds before the count-up begins.
            yield return new WaitForSeconds(0.2f);

            long perMoney = 0;
            //25次内加完
            if (Math.Abs(rate - WinScore) % 25 == 0)
            {
                // The step is the gap divided into 25 parts, rounded up when the gap is not a
                // multiple of 25, so the count reaches the target within about 25 frames. For
                // example, a gap of 100 with a rate of 100 gives steps of 4.
                perMoney = Math.Abs(rate - WinScore) / 25;
            }
            else
            {
                // For example, a gap of 110 gives 110 / 25 = 4, plus 1 = 5, so the count reaches
                // the target in 22 steps.
                perMoney = Math.Abs(rate - WinScore) / 25 + 1;
            }
            float time = 0;
            // Time advances by a fixed 0.02 per frame, so the 0.5 limit allows about 26 frames
            // whatever the real frame rate. Because the step is rounded up, 25 steps cover the gap
            // and the target is normally reached first.
            while (time <= 0.5f && WinScore != rate)
            {
                WinScore += perMoney;

                // The step is always positive. When the new target is below WinScore, the first
                // step overshoots and is clamped here, so a decrease jumps straight to the target
                // in one frame.
                if (WinScore > rate)
                {
                    WinScore = rate;
                }

                TextWinscore.text = UtilsTool.GetMoneyAddSymbolString(WinScore);

                time += 0.02f;
                yield return new WaitForEndOfFrame();
            }
        }

        /// <summary>
        /// Shows the panel and writes the count directly, without going through the free-time
        /// event.
        /// </summary>
        public void UpdateFreeTime(int freeTime) {
            if (!FreeTimeObject.activeSelf) {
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
            // Pairs with AddListener in Init.
            RemoveLsitener();
        }

        /// <summary>
        /// 游戏状态变为空闲状态
        /// </summary>
        private void ChangeToWait()
        {
            ButtonBetMinus.interactable = false;
            ButtonBetPlus.interactable = false;
            // Marks the current state as applied, so Update does not run this again every frame.
            HNSingleton<GameConfig>.Instance.changeState = true;
        }

        /// <summary>
        /// 游戏状态变为押注状态
        /// </summary>
        private void ChangeToBet()
        {
            ButtonBetMinus.interactable = true;
            ButtonBetPlus.interactable = true;
            _view.ButtonStart.interactable = true;
            _view.ButtonMostBet.interactable = true;
            HNSingleton<GameConfig>.Instance.changeState = true;
        }

        /// <summary>
        /// 游戏状态变为比赛状态
        /// </summary>
        private void ChangeToPlaying()
        {
            ButtonBetMinus.interactable = false;
            ButtonBetPlus.interactable = false;
            _view.ButtonMostBet.interactable = false;

            // The start button is disabled during rolling in both branches, whether auto play is
            // on or not.
            if (HNSingleton<GameConfig>.Instance.IsAuto)
            {
                _view.ButtonStart.interactable = false;
            }
            else
            {
                _view.ButtonStart.interactable = false;
            }
            HNSingleton<GameConfig>.Instance.changeState = true;
        }

        /// <summary>
        /// 游戏状态变为开奖状态
        /// </summary>
        private void ChangeToResult()
        {
            ButtonBetMinus.interactable = false;
            ButtonBetPlus.interactable = false;

            _view.ButtonStart.interactable = false;
            _view.ButtonMostBet.interactable = false;
            HNSingleton<GameConfig>.Instance.changeState = true;
        }

        /// <summary>
        /// 游戏状态变为结束状态
        /// </summary>
        private void ChangeToFinished()
        {
            ButtonBetMinus.interactable = true;
            ButtonBetPlus.interactable = true;
            _view.ButtonMostBet.interactable = true;
            _view.ButtonStart.interactable = true;
            HNSingleton<GameConfig>.Instance.changeState = true;
        }

        private void Update()
        {
            // FruitsSlotGameContent.GameBeginFun sets GameState to GameBegin and changeState to
            // false, which makes ChangeToBet run on the next frame. A state not listed here, such
            // as MaryGame, leaves changeState false, so the checks repeat every frame until the
            // state changes.
            if (HNSingleton<GameConfig>.Instance.changeState == false)
            {
                if (HNSingleton<GameConfig>.Instance.GameState == (int)FruitsSlotEnum.GameState.Wait)
                {
                    ChangeToWait();
                }
                else if (HNSingleton<GameConfig>.Instance.GameState == (int)FruitsSlotEnum.GameState.GameBegin)
                {
                    ChangeToBet();
                }
                else if (HNSingleton<GameConfig>.Instance.GameState == (int)FruitsSlotEnum.GameState.RollScroll)
                {
                    ChangeToPlaying();
                }
                else if (HNSingleton<GameConfig>.Instance.GameState == (int)FruitsSlotEnum.GameState.GameResult)
                {
                    ChangeToResult();
                }
                else if (HNSingleton<GameConfig>.Instance.GameState == (int)FruitsSlotEnum.GameState.GameOver)
                {
                    ChangeToFinished();
                }
            }
        }

    }
}
