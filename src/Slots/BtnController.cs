/*
 * Binds the slot table's buttons under UIRoot and turns their clicks into a click sound, panel
 * toggles or requests sent through GameLogicTable. Awake finds the children and Start attaches the
 * listeners, so every path must exist before Start runs. Stake-changing clicks are refused while
 * GameConfig reports free spins. The ChangeTo methods, called by GameStateController according to
 * GameState, decide which controls respond and set changeState so the same layout is not applied
 * again every frame. IfAutoOn either presses the auto button again or moves the game to state 7.
 */
using UnityEngine;
using UnityEngine.UI;
namespace Slots
{
    public class BtnController : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake; other scripts reach the buttons and the click sound through it, and the
        /// most recently awakened copy wins.
        /// </summary>
        public static BtnController Instance;

        //AddLineBtn
        private Button AddLineBtn;
        //MinusLineBtn
        private Button MinusLineBtn;
        /// <summary>
        /// Public so SetAutoBtnSpr and others can change it, but hidden from the Inspector because
        /// FindChild assigns it.
        /// </summary>
        [HideInInspector]
        public Button AutoStartBtn;
        [HideInInspector]
        public Button StartBtn;
        private Button ChangebetBtn;
        private Button AllLineBtn;
        private Button MostBetBtn;
        private Button ResetBtn;
        private Button OpitionBtn;
        private Button HelpBtn;
        private Button SetBtn;
        private Button ReturnBtn;
        private GameObject OpitionBG;
        /// <summary>
        /// Starts false, so the first option click opens the menu and the second closes it.
        /// </summary>
        private bool IsShowOpition;

        /// <summary>
        /// Prefix shared by every child path looked up in FindChild and HelpBtnClick.
        /// </summary>
        private string RootPath = "UIRoot/";
        // Use this for initialization
        void Awake()
        {
            Instance = this;
            FindChild();
        }

        void AddListener()
        {
        }

        void FindChild()
        {
            // A missing path throws at that lookup and leaves the later fields null, which then
            // makes AddBtnClickEvent fail in Start.
            OpitionBtn = transform.Find(RootPath + "TopUI/OpitionBtn").GetComponent<Button>();
            AddLineBtn = transform.Find(RootPath + "BottomUI/BetLineBtn/AddBtn").GetComponent<Button>();
            MinusLineBtn = transform.Find(RootPath + "BottomUI/BetLineBtn/MinusBtn").GetComponent<Button>();
            HelpBtn = transform.Find(RootPath + "TopUI/HelpBtn").GetComponent<Button>();
            ChangebetBtn = transform.Find(RootPath + "BottomUI/ChangeBtn").GetComponent<Button>();
            AllLineBtn = transform.Find(RootPath + "BottomUI/AllLineBtn").GetComponent<Button>();
            ResetBtn = transform.Find(RootPath + "BottomUI/ResetBtn").GetComponent<Button>();
            MostBetBtn = transform.Find(RootPath + "BottomUI/MostBetBtn").GetComponent<Button>();
            AutoStartBtn = transform.Find(RootPath + "MidUI/AutoBtn").GetComponent<Button>();
            StartBtn = transform.Find(RootPath + "MidUI/StartBtn").GetComponent<Button>();
            // SetBtn and ReturnBtn are looked up inside OpitionBG, so they belong to the popup
            // option menu rather than to the top bar.
            OpitionBG = transform.Find(RootPath + "TopUI/OpitionBtn/OpitionBG").gameObject;
            SetBtn = OpitionBG.transform.Find("SetBtn").GetComponent<Button>();
            ReturnBtn = OpitionBG.transform.Find("ReturnBtn").GetComponent<Button>();
        }
        // Use this for initialization
        void Start()
        {
            AddBtnClickEvent();
        }

        /// <summary>
        /// 添加按钮点击事件
        /// </summary>
        void AddBtnClickEvent()
        {
            // Each button gets exactly one listener here; calling this method twice would make
            // each click run its handler twice.
            OpitionBtn.onClick.AddListener(OpitionBtnClick);
            AddLineBtn.onClick.AddListener(AddLineBtnClick);
            MinusLineBtn.onClick.AddListener(MinusLineBtnClick);
            HelpBtn.onClick.AddListener(HelpBtnClick);
            ChangebetBtn.onClick.AddListener(ChangeBtnClick);
            AllLineBtn.onClick.AddListener(AllLineBtnClick);
            ResetBtn.onClick.AddListener(ResetBtnClick);
            MostBetBtn.onClick.AddListener(MostBetBtnClick);
            AutoStartBtn.onClick.AddListener(AutoBtnClick);
            StartBtn.onClick.AddListener(StartBtnClick);
            SetBtn.onClick.AddListener(SetBtnClick);
            ReturnBtn.onClick.AddListener(ReturnBtnClick);
        }
        /// <summary>
        /// 选项按钮点击回调函数
        /// </summary>
        void OpitionBtnClick()
        {
            BtnClickSound();
            IsShowOpition = !IsShowOpition;
            if (OpitionBG == null)
            {
                return;
            }
            // The menu's visibility follows the flag rather than its own active state.
            if (IsShowOpition)
            {
                OpitionBG.SetActive(true);
            }
            else
            {
                OpitionBG.SetActive(false);
            }
        }
        void AddLineBtnClick()
        {
            BtnClickSound();
            // Adding and removing a line both send command 87; only bUp differs, 1 for adding and
            // 0 for removing.
            CMD_C_SelectLine SelectLineMsg = new CMD_C_SelectLine();
            /// <summary>
            /// 是否加线（1 加线 0 减线）
            /// </summary>
            SelectLineMsg.bUp = 1;
            GameLogicTable.Instance.SendData(87u, SelectLineMsg);
        }

        void MinusLineBtnClick()
        {
            BtnClickSound();
            CMD_C_SelectLine SelectLineMsg = new CMD_C_SelectLine();
            /// <summary>
            /// 是否加线（1 加线 0 减线）
            /// </summary>
            SelectLineMsg.bUp = 0;
            GameLogicTable.Instance.SendData(87u, SelectLineMsg);
        }

        void HelpBtnClick()
        {
            BtnClickSound();
            // The help panel is looked up on every click instead of being cached; HelpPanelControl
            // hides it again when it is closed.
            GameObject HelpPanel = transform.Find(RootPath + "Panels/HelpPanel").gameObject;
            if (HelpPanel==null)
            {
                return;
            }
            HelpPanel.SetActive(true);
        }

        void ChangeBtnClick()
        {
            BtnClickSound();
            // A freeCount above zero means free spins remain, so a popup is shown and no stake
            // change is sent.
            if (Tools.HNSingleton<GameConfig>.Instance.freeCount>0)
            {
                PopMessageView.Instance.ShowPopMessage("您拥有免费次数，不能进行切注！", 3);
                return;
            }
            // The stake change goes out as command 81 with byDeskStation set to 1.
            CMD_S_AddScore addScore = new CMD_S_AddScore();
            addScore.byDeskStation = 1;
            GameLogicTable.Instance.SendData(81u, addScore);
        }

        void AllLineBtnClick()
        {
            BtnClickSound();
            CMD_C_FullLine FullLine = new CMD_C_FullLine();
            FullLine.byDeskStation = 1;
            GameLogicTable.Instance.SendData(88u, FullLine);
        }

        void ResetBtnClick()
        {
            BtnClickSound();
            // Same free-spin guard as the stake change, here blocking the reset request, which is
            // sent as command 89.
            if (Tools.HNSingleton<GameConfig>.Instance.freeCount > 0)
            {
                PopMessageView.Instance.ShowPopMessage("您拥有免费次数，不能进行重置！", 3);
                return;
            }
            CMD_C_Reset Reset = new CMD_C_Reset();
            Reset.byDeskStation = 1;
            GameLogicTable.Instance.SendData(89u);
        }

        void MostBetBtnClick()
        {
            BtnClickSound();
            // Same free-spin guard, here blocking the maximum-bet request, which is sent as
            // command 90.
            if (Tools.HNSingleton<GameConfig>.Instance.freeCount > 0)
            {
                PopMessageView.Instance.ShowPopMessage("您拥有免费次数，不能设置最大投注！", 3);
                return;
            }
            CMD_C_MaxBet MaxBet = new CMD_C_MaxBet();
            MaxBet.byDeskStation = 1;
            GameLogicTable.Instance.SendData(90u);
        }
        
        void AutoBtnClick()
        {
            // Without the auto-play permission the click does nothing, not even the click sound.
            if (!GameController.Instance.UserContent.CheckPremission(UserInterface.VipPermission.kEnableAuto))
            {
                return;
            }
            BtnClickSound();
            // IsAuto is toggled first and the sprite refreshed right after, so the button always
            // shows the new value.
            Tools.HNSingleton<GameConfig>.Instance.IsAuto = !Tools.HNSingleton<GameConfig>.Instance.IsAuto;

            SetAutoBtnSpr();
          
            // Only switching auto on acts now: in state 5 it plays the pending win, in states 3 or
            // 4, where the bet controls are locked, it starts nothing, and in any other state it
            // starts a spin at once.
            if (Tools.HNSingleton<GameConfig>.Instance.IsAuto)
            {
                //检查收到滚轮结束的消息还没有显示出赢的动画的情况
                if (Tools.HNSingleton<GameConfig>.Instance.GameState == 5)
                {
                    ShowResult.instance.GetWinMoneyFun();
                }
                else if(Tools.HNSingleton<GameConfig>.Instance.GameState == 3 || Tools.HNSingleton<GameConfig>.Instance.GameState == 4)
                {
                    return;
                }
                else
                {
                    TurnControl.instance.BeginTurn();
                }
            }
            
        }

        /// <summary>
        /// Gray marks auto play as on and Default as off; both sprites are supplied by GameManager.
        /// </summary>
        public void SetAutoBtnSpr()
        {
            if (Tools.HNSingleton<GameConfig>.Instance.IsAuto)
            {
                AutoStartBtn.GetComponent<Image>().sprite = GameManager.Instance.Gray;
            }
            else
            {
                AutoStartBtn.GetComponent<Image>().sprite = GameManager.Instance.Default;
            }
        }

        void StartBtnClick()
        {
            BtnClickSound();
            // The ChangeTo methods disable StartBtn during spins, which is what stops this handler
            // from starting a second turn mid-spin.
            TurnControl.instance.BeginTurn();
        }

        void SetBtnClick()
        {
            BtnClickSound();
            CellInteraction.PopGameSetting.ShowOptions(null);
        }

        void ReturnBtnClick()
        {
            BtnClickSound();
            // Leaving happens only in the confirm callback, which returns the player to the room
            // state through GameManager.QuitGame.
            MessageBox.Show("确定退出到大厅?", null, () =>
            {
                GameManager.Instance.QuitGame(BLMGameRunState.InRoom);
            });
        }
        /// <summary>
        /// 按钮点击声音
        /// </summary>
        public void BtnClickSound()
        {
            // The clip is loaded by name on every click and played through the shared audio
            // manager.
            AudioClip click = ResourcesLoader.instance.LoadAudioClip("Click");
            Tools.HNBehaviourSingleton<HNAudioManager>.Instance.Play(click);
        }
        /// <summary>
        /// 在自动游戏没有投注的情况下 按钮状态只在结束的时候更新
        /// </summary>
        public void IfAutoOn()
        {
            // AutoBtnClick is invoked by its string name after one second, so renaming that method
            // breaks this call without a compile error.
            if (Tools.HNSingleton<GameConfig>.Instance.historyAuto)
            {
                this.Invoke("AutoBtnClick", 1f);
            }
            else
            {
                // State 7 with changeState cleared makes GameStateController apply ChangeToFinish
                // on its next Update.
                Tools.HNSingleton<GameConfig>.Instance.GameState = 7;
                Tools.HNSingleton<GameConfig>.Instance.changeState = false;
            }
        }

        public void ChangeToBeginWait()
        {
            // StartBtn is switched off through the component's enabled flag rather than
            // interactable, so it ignores clicks without changing to its disabled look. Setting
            // changeState stops GameStateController from reapplying this layout every frame.
            StartBtn.enabled=false;
            ChangebetBtn.interactable = true;
            AddLineBtn.interactable = true; 
            MinusLineBtn.interactable = true;
            AllLineBtn.interactable = true;
            MostBetBtn.interactable = true;
            ResetBtn.interactable = true;
            Tools.HNSingleton<GameConfig>.Instance.changeState = true;
        }

        public void ChangeToWait()
        {
            // Wait, Bet and Finish all enable every control; they differ only in the GameState
            // value that selects them.
            StartBtn.enabled=true;
            ChangebetBtn.interactable = true;
            AddLineBtn.interactable = true;
            MinusLineBtn.interactable = true;
            AllLineBtn.interactable = true;
            MostBetBtn.interactable = true;
            ResetBtn.interactable = true;
            Tools.HNSingleton<GameConfig>.Instance.changeState = true;
        }

        public void ChangeToBet()
        {
            StartBtn.enabled=true;
            ChangebetBtn.interactable = true;
            AddLineBtn.interactable = true;
            MinusLineBtn.interactable = true;
            AllLineBtn.interactable = true;
            MostBetBtn.interactable = true;
            ResetBtn.interactable = true;
            Tools.HNSingleton<GameConfig>.Instance.changeState = true;
        }

        public void ChangeToMarquee()
        {
            // Marquee, Result and Mary lock every control, Start included, until the state moves
            // on.
            StartBtn.enabled=false;
            ChangebetBtn.interactable = false;
            AddLineBtn.interactable = false;
            MinusLineBtn.interactable = false;
            AllLineBtn.interactable = false;
            MostBetBtn.interactable = false;
            ResetBtn.interactable = false;
            Tools.HNSingleton<GameConfig>.Instance.changeState = true;
        }

        public void ChangeToResult()
        {
            StartBtn.enabled=false;
            ChangebetBtn.interactable = false;
            AddLineBtn.interactable = false;
            MinusLineBtn.interactable = false;
            AllLineBtn.interactable = false;
            MostBetBtn.interactable = false;
            ResetBtn.interactable = false;
            Tools.HNSingleton<GameConfig>.Instance.changeState = true;
        }

  
        public void ChangeToMary()
        {
            StartBtn.enabled=false;
            ChangebetBtn.interactable = false;
            AddLineBtn.interactable = false;
            MinusLineBtn.interactable = false;
            AllLineBtn.interactable = false;
            MostBetBtn.interactable = false;
            ResetBtn.interactable = false;
            Tools.HNSingleton<GameConfig>.Instance.changeState = true;
        }

        public void ChangeToFinish()
        {
            StartBtn.enabled=true;
            ChangebetBtn.interactable = true;
            AddLineBtn.interactable = true;
            MinusLineBtn.interactable = true;
            AllLineBtn.interactable = true;
            MostBetBtn.interactable = true;
            ResetBtn.interactable = true;
            Tools.HNSingleton<GameConfig>.Instance.changeState = true;
        }
    }
}
