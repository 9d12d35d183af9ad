/*
 * Runs the bet panel: it shows the player's money, five single bets and their sum, and turns the
 * bet buttons on or off to match the shared game state. Init finds the content page and the maze
 * view through the controller, then subscribes two event handlers that rewrite the text fields
 * when single-bet or user-money events arrive. Update reads the shared GameConfig every frame.
 * Only when its ChangeState flag is false does it apply the button setup for the current GameState
 * and set the flag back to true, so the same setup is not reapplied until other code clears the
 * flag. The handlers and state methods use fields filled by BindGameObject and Init, and the
 * listeners are removed in OnDestroy.
 */
using Spine.Unity;
using Tools;
using UnityEngine;
using UnityEngine.UI;

namespace JMGame
{
    public class BetPanelView: ViewBase
    {
        #region 绑定变量
        private BetPanelContent _Content;

        /// <summary>
        /// Resolved in Init from the controller, and used by every state method to switch the maze
        /// view's own buttons, so those methods must not run before Init.
        /// </summary>
        private JewelsMazeView jewelsMazeView;

        /// <summary>
        /// Spine frame object under the gold display, switched on and played when a money update
        /// arrives while a win amount is set.
        /// </summary>
        GameObject SpineKuang;

        Text TextUserMoney;

        /// <summary>
        /// Five slots, filled in BindGameObject in the order yellow, blue, green, red, purple. The
        /// single-bet handler pairs index i with entry i of the event data.
        /// </summary>
        Text[] TextSingleBet = new Text[5];

        Text TextTotalBet;

        /// <summary>
        /// Each color has a plus and minus pair, and the total bet has one too. This class only
        /// changes their interactable flag.
        /// </summary>
        Button ButtonYellowPlus, ButtonYellowMinus;

        Button ButtonBluePlus, ButtonBlueMinus;

        Button ButtonGreenPlus, ButtonGreenMinus;

        Button ButtonRedPlus, ButtonRedMinus;

        Button ButtonPurplePlus, ButtonPurpleMinus;

        Button ButtonTotalPlus, ButtonTotalMinus;

        #endregion
        protected override void BindGameObject()
        {
            base.BindGameObject();
            {
                // Every path is relative to this view's transform, so renaming or moving a child
                // in the hierarchy breaks these lookups.
                SpineKuang = transform.FindChild("Gold/Spine_Kuang").gameObject;

                TextUserMoney = Bind<Text>( transform.FindChild("Gold/TextGold") );

                TextSingleBet[0] = Bind<Text>( transform.FindChild("SingleBet/Yellow/TextBet") );

                TextSingleBet[1] = Bind<Text>( transform.FindChild("SingleBet/Blue/TextBet") );

                TextSingleBet[2] = Bind<Text>( transform.FindChild("SingleBet/Green/TextBet") );

                TextSingleBet[3] = Bind<Text>( transform.FindChild("SingleBet/Red/TextBet") );

                TextSingleBet[4] = Bind<Text>( transform.FindChild("SingleBet/Purple/TextBet") );

                TextTotalBet = Bind<Text>( transform.FindChild("TotalBet/TextTotalBet") );

                ButtonYellowPlus = Bind<Button>( transform.FindChild("SingleBet/Yellow/ButtonBetPlus") );

                ButtonYellowMinus = Bind<Button>( transform.FindChild("SingleBet/Yellow/ButtonBetMinus") );

                ButtonBluePlus = Bind<Button>( transform.FindChild("SingleBet/Blue/ButtonBetPlus") );

                ButtonBlueMinus = Bind<Button>( transform.FindChild("SingleBet/Blue/ButtonBetMinus") );

                ButtonGreenPlus = Bind<Button>( transform.FindChild("SingleBet/Green/ButtonBetPlus") );

                ButtonGreenMinus = Bind<Button>( transform.FindChild("SingleBet/Green/ButtonBetMinus") );

                ButtonRedPlus = Bind<Button>( transform.FindChild("SingleBet/Red/ButtonBetPlus") );

                ButtonRedMinus = Bind<Button>( transform.FindChild("SingleBet/Red/ButtonBetMinus") );

                ButtonPurplePlus = Bind<Button>( transform.FindChild("SingleBet/Purple/ButtonBetPlus") );

                ButtonPurpleMinus = Bind<Button>( transform.FindChild("SingleBet/Purple/ButtonBetMinus") );

                ButtonTotalPlus = Bind<Button>( transform.FindChild("TotalBet/ButtonBetPlus") );

                ButtonTotalMinus = Bind<Button>( transform.FindChild("TotalBet/ButtonBetMinus") );
            }
        }

        /// <summary>
        /// 数据初始化函数。
        /// </summary>
        protected override void Init()
        {
            base.Init();

            // Both lookups use an 'as' cast, so a page of another type yields null, and the fault
            // only shows later when a handler or state method uses the field.
            _Content = JMGameController.Instance.GetContentPage(ContentEnum.BetPanelContent) as BetPanelContent;
            jewelsMazeView = JMGameController.Instance.GetViewPage(PageEnum.JewelsMazeView) as JewelsMazeView;
            // Listeners are added here, not in EventBind, and they are removed only in OnDestroy,
            // not on disable.
            AddListener();
        }

        /// <summary>
        /// 绑定事件监听函数
        /// </summary>
        protected override void EventBind()
        {
            base.EventBind();
        }
        /// <summary>
        /// 移除事件监听函数
        /// </summary>
        protected override void EventRemove()
        {
            base.EventRemove();
        }

        #region listener
        private void AddListener()
        {
            AddEventListener(GameEventID.ViewProperty_SingleBet, ViewPropertySingelBetResultFuc);
            AddEventListener(GameEventID.ViewProperty_UserMoney, ViewPropertyUserMoneyResultFuc);
        }

        private void RemoveListener()
        {
            RemoveEventListener(GameEventID.ViewProperty_SingleBet, ViewPropertySingelBetResultFuc);
            RemoveEventListener(GameEventID.ViewProperty_UserMoney, ViewPropertyUserMoneyResultFuc);
        }

        /// <summary>
        /// Sums the five bets into a long and writes each one as a plain number. For example, data
        /// {10, 20, 0, 5, 0} shows "10", "20", "0", "5", "0" and a total of 35.
        /// </summary>
        private void ViewPropertySingelBetResultFuc(EventHandleModel.IEvent evt)
        {
            // An event of another type gives null here. The data array needs at least as many
            // entries as TextSingleBet has slots.
            ViewPropertySingleBetResult result = evt as ViewPropertySingleBetResult;
            long total = 0;
            for (int i = 0; i < TextSingleBet.Length; i++)
            {
                total += result.data[i];
                TextSingleBet[i].text = result.data[i].ToString();
            }

            // Only the total goes through the money formatter with a symbol; the single bets above
            // use plain ToString.
            TextTotalBet.text = UtilsTool.GetMoneyStringByLongWithSymbol(total);
        }

        private void ViewPropertyUserMoneyResultFuc(EventHandleModel.IEvent evt)
        {
            ViewPropertyUserMoneyResult result = evt as ViewPropertyUserMoneyResult;
            // The check reads the win amount in the shared GameConfig, not the event. Every money
            // update plays the coin sound and frame animation while that amount stays above zero.
            if (HNSingleton<GameConfig>.Instance.iWinMoney > 0)
            {
                LocalResourcesManager.Instance.PlayCoinAudio();
                SpineKuang.SetActive(true);
                var skeletonGraphic = SpineKuang.GetComponent<SkeletonGraphic>();
                var animationState = skeletonGraphic.AnimationState;
                // Track 0, the clip named "animation", loop false, so each call restarts the clip
                // and plays it once.
                animationState.SetAnimation(0, "animation", false);
            }

            TextUserMoney.text = UtilsTool.GetMoneyStringByLongWithSymbol(result.data);
        }
        #endregion

        #region 游戏状态改变
        /// <summary>
        /// 等待阶段
        /// </summary>
        private void ChangeToWait()
        {
            // Wait, Playing and Result all disable the twelve panel buttons and pass (false, true)
            // to the maze view. Only Bet and Finish enable them.
            ButtonYellowPlus.interactable = false;
            ButtonYellowMinus.interactable = false;
            ButtonBluePlus.interactable = false;
            ButtonBlueMinus.interactable = false;
            ButtonGreenPlus.interactable = false;
            ButtonGreenMinus.interactable = false;
            ButtonRedPlus.interactable = false;
            ButtonRedMinus.interactable = false;
            ButtonPurplePlus.interactable = false;
            ButtonPurpleMinus.interactable = false;
            ButtonTotalPlus.interactable = false;
            ButtonTotalMinus.interactable = false;
            jewelsMazeView.ButtonStateChange(false, true);
            
            // Setting the flag tells Update the state has been applied, so these assignments run
            // once per state change and not every frame.
            HNSingleton<GameConfig>.Instance.ChangeState = true;
        }

        /// <summary>
        /// 下注阶段
        /// </summary>
        private void ChangeToBet()
        {
            // Bet and Finish reopen all panel buttons and pass (true, true) to the maze view.
            ButtonYellowPlus.interactable = true;
            ButtonYellowMinus.interactable = true;
            ButtonBluePlus.interactable = true;
            ButtonBlueMinus.interactable = true;
            ButtonGreenPlus.interactable = true;
            ButtonGreenMinus.interactable = true;
            ButtonRedPlus.interactable = true;
            ButtonRedMinus.interactable = true;
            ButtonPurplePlus.interactable = true;
            ButtonPurpleMinus.interactable = true;
            ButtonTotalPlus.interactable = true;
            ButtonTotalMinus.interactable = true;
            jewelsMazeView.ButtonStateChange(true, true);

            HNSingleton<GameConfig>.Instance.ChangeState = true;
        }

        /// <summary>
        /// 游戏阶段
        /// </summary>
        private void ChangeToPlaying()
        {
            ButtonYellowPlus.interactable = false;
            ButtonYellowMinus.interactable = false;
            ButtonBluePlus.interactable = false;
            ButtonBlueMinus.interactable = false;
            ButtonGreenPlus.interactable = false;
            ButtonGreenMinus.interactable = false;
            ButtonRedPlus.interactable = false;
            ButtonRedMinus.interactable = false;
            ButtonPurplePlus.interactable = false;
            ButtonPurpleMinus.interactable = false;
            ButtonTotalPlus.interactable = false;
            ButtonTotalMinus.interactable = false;
            jewelsMazeView.ButtonStateChange(false, true);

            HNSingleton<GameConfig>.Instance.ChangeState = true;
        }

        /// <summary>
        /// 结果阶段
        /// </summary>
        private void ChangeToResult()
        {
            ButtonYellowPlus.interactable = false;
            ButtonYellowMinus.interactable = false;
            ButtonBluePlus.interactable = false;
            ButtonBlueMinus.interactable = false;
            ButtonGreenPlus.interactable = false;
            ButtonGreenMinus.interactable = false;
            ButtonRedPlus.interactable = false;
            ButtonRedMinus.interactable = false;
            ButtonPurplePlus.interactable = false;
            ButtonPurpleMinus.interactable = false;
            ButtonTotalPlus.interactable = false;
            ButtonTotalMinus.interactable = false;
            jewelsMazeView.ButtonStateChange(false, true);


            HNSingleton<GameConfig>.Instance.ChangeState = true;
        }

        /// <summary>
        /// 结束阶段
        /// </summary>
        private void ChangeToFinished()
        {
            // Finish restores the same button setup as Bet, so the player can adjust bets once a
            // round ends.
            ButtonYellowPlus.interactable = true;
            ButtonYellowMinus.interactable = true;
            ButtonBluePlus.interactable = true;
            ButtonBlueMinus.interactable = true;
            ButtonGreenPlus.interactable = true;
            ButtonGreenMinus.interactable = true;
            ButtonRedPlus.interactable = true;
            ButtonRedMinus.interactable = true;
            ButtonPurplePlus.interactable = true;
            ButtonPurpleMinus.interactable = true;
            ButtonTotalPlus.interactable = true;
            ButtonTotalMinus.interactable = true;
            jewelsMazeView.ButtonStateChange(true, true);

            HNSingleton<GameConfig>.Instance.ChangeState = true;
        }

        #endregion

        /// <summary>
        /// The GameConfig flag acts as a handshake: other code sets GameState and clears
        /// ChangeState, and this loop applies the matching setup and sets the flag again.
        /// </summary>
        private void Update()
        {
            // A GameState that matches none of the five branches leaves the flag false, so every
            // later frame checks again until a known state appears.
            if (!HNSingleton<GameConfig>.Instance.ChangeState)
            {
                // GameState is stored as an int and compared against the enum cast to int.
                if (HNSingleton<GameConfig>.Instance.GameState == (int)EGameState.Wait)
                {
                    ChangeToWait();
                }
                else if (HNSingleton<GameConfig>.Instance.GameState == (int)EGameState.Bet)
                {
                    ChangeToBet();
                }
                else if (HNSingleton<GameConfig>.Instance.GameState == (int)EGameState.Playing)
                {
                    ChangeToPlaying();
                }
                else if (HNSingleton<GameConfig>.Instance.GameState == (int)EGameState.Result)
                {
                    ChangeToResult();
                }
                else if(HNSingleton<GameConfig>.Instance.GameState == (int)EGameState.Finish)
                {
                    ChangeToFinished();
                }
            }
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Mirrors AddListener with the same event IDs and handler methods, so both must be
            // changed together.
            RemoveListener();
        }

        protected override void OnEnable()
        {
            base.OnEnable();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
        }
    }
}
