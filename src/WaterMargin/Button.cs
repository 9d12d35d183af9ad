/*
 * Wires the slot game's bottom-bar buttons to actions and keeps their interactable flags in step
 * with the shared game state. Awake resolves the buttons by fixed child paths under this
 * transform, and Start then attaches click handlers, so the lookup must happen first. Clicks send
 * bet or collect messages through GameLogicTable, drive TurnControl, or toggle GameConfig.IsAuto
 * along with which of the auto and cancel buttons is visible. Each frame, while changeState is
 * false, Update reads GameConfig.GameState, applies the matching interactable set once and sets
 * changeState to true; other code clears the flag to request a refresh. ButtonUIManager gives
 * static entry points for collect and double-up requests, restoring auto mode and button
 * visibility.
 */
using UnityEngine;
using UnityEngine.UI;


namespace WaterMargin
{
    /// <summary>
    /// 获取按钮UI上组件
    /// </summary>
    public class ButtonUIInfo : WaterMarginUIInfo
    {
        Button StartBtn;
        /// <summary>
        /// Public so other code can reach the auto button; the other buttons are private and are
        /// only assigned in FindChild.
        /// </summary>
        public Button AutoStart;
        Button PlusBet;
        Button MinusBet;
        Button ExitBtn;
        Button QuxiaoBtn;
        Button StopBtn;

        private void Awake()
        {
            // The lookup runs in Awake so every field is filled before Start binds listeners; if a
            // path is missing, Find returns null and the chained call throws.
            FindChild();
        }

        void FindChild()
        {
            // Every button except Exit lives under this bottom-bar node; Exit is looked up from
            // the root on its own.
            Transform Allbutton = transform.Find("UI/SecBg/BottomUI");
            StartBtn = Allbutton.Find("Buttons/BeginBtn").GetComponent<Button>();
            AutoStart = Allbutton.Find("Buttons/AutoBtn").GetComponent<Button>();
            PlusBet = Allbutton.Find("BetAndWinInfo/BetMoney/plus").GetComponent<Button>();
            MinusBet = Allbutton.Find("BetAndWinInfo/BetMoney/minus").GetComponent<Button>();
            StopBtn = Allbutton.Find("Buttons/StopBtn").GetComponent<Button>();
            QuxiaoBtn = Allbutton.Find("Buttons/QuxiaoBtn").GetComponent<Button>();
            ExitBtn = transform.Find("UI/SecBg/Exit").GetComponent<Button>();
        }

        void Start()
        {
            BindButtonClick();
        }

        void BindButtonClick()
        {
            //UI
            StartBtn.onClick.AddListener(StartbtnClick);
            AutoStart.onClick.AddListener(AutoStartClick);
            PlusBet.onClick.AddListener(PlusBetClick);
            MinusBet.onClick.AddListener(MinusBetClick);
            ExitBtn.onClick.AddListener(ReturnHall);
            QuxiaoBtn.onClick.AddListener(QuxiaoClick);
            StopBtn.onClick.AddListener(StopBtnClick);

        }

        void StartbtnClick()
        {
            TurnControl.instance.BeginTurn();
        }

        public void AutoStartClick()
        {
            // Without the VIP auto permission the method returns before anything changes, so
            // IsAuto and the button visibility stay as they were.
            if (!GameController.Instance.UserContent.CheckPremission(UserInterface.VipPermission.kEnableAuto))
                return;

            GameConfig.Instance.IsAuto = true;
            // Auto and cancel swap visibility, so exactly one of the two is shown after the click.
            AutoStart.gameObject.SetActive(false);
            QuxiaoBtn.gameObject.SetActive(true);
            if (GameConfig.Instance.IsAuto)
            {
                // With auto now on, the current state picks the next step: before the double-up
                // choice the win is collected at once, during spinning or result display the
                // running round is left to finish, and any other state starts a new turn.
                if (GameConfig.Instance.GameState == GameConfig.State.BeforeBigOrSmall)
                {
                    ButtonUIManager.GetWinMoneyBtnFun();
                }
                else if (GameConfig.Instance.GameState == GameConfig.State.Turning || GameConfig.Instance.GameState == GameConfig.State.ShowResult)
                {
                    return;
                }
                else
                {
                    TurnControl.instance.BeginTurn();
                }
            }
        }

        void PlusBetClick()
        {
            // bUp 1 asks the server to raise the bet; the new amounts arrive later in the
            // add-score result, which EventListenerCenter.BetResult applies.
            CMD_S_AddScore cmd = new CMD_S_AddScore();
            cmd.bUp = 1;
            GameLogicTable.Instance.SendData((uint)SUB_C_MESSAGE.SUB_C_ADD_SCORE, cmd);
        }

        void MinusBetClick()
        {
            CMD_S_AddScore cmd = new CMD_S_AddScore();
            // bUp 0 asks for the lower bet through the same message.
            cmd.bUp = 0;
            GameLogicTable.Instance.SendData((uint)SUB_C_MESSAGE.SUB_C_ADD_SCORE, cmd);
        }


        /// <summary>
        /// Only opens the options popup; this handler does not leave the game itself.
        /// </summary>
        public void ReturnHall()
        {
            //退出游戏,"退出"按钮绑定的函数
            CellInteraction.PopGameSetting.ShowOptions();
        }

        private void ShowReturnBox()
        {
            // Returns to the hall first, then destroys the game table object.
            UIQuitGameControl.Instance.gameReturnHall();
            GameLogicTable.Instance.DestroySelf();
        }
        void StopBtnClick()
        {
            // Start and stop swap visibility before the turn is stopped.
            StopBtn.gameObject.SetActive(false);
            StartBtn.gameObject.SetActive(true);
            TurnControl.instance.StopTurn();
        }
        void QuxiaoClick()
        {
            // Cancel only clears the auto flag and swaps the buttons back; a turn already running
            // is not stopped.
            GameConfig.Instance.IsAuto = false;
            AutoStart.gameObject.SetActive(true);
            QuxiaoBtn.gameObject.SetActive(false);
        }

        /// <summary>
        /// IsBegin true shows Start and hides Stop, false does the reverse, so exactly one of them
        /// is visible.
        /// </summary>
        public void SetButtonState(bool IsBegin)
        {
            StartBtn.gameObject.SetActive(IsBegin);
            StopBtn.gameObject.SetActive(!IsBegin);
        }

        /// <summary>
        /// IsAuto true shows the auto button and hides cancel; GameConfig.IsAuto itself is not
        /// changed here. InitData calls this with (true, true).
        /// </summary>
        public void SetButtonState(bool IsBegin, bool IsAuto)
        {
            AutoStart.gameObject.SetActive(IsAuto);
            StartBtn.gameObject.SetActive(IsBegin);
            QuxiaoBtn.gameObject.SetActive(!IsAuto);
            StopBtn.gameObject.SetActive(!IsBegin);
        }

        void ChangeToBeginWait()
        {
            // BeginWAIT, WAIT and Finish all use this same set: Start and both bet buttons
            // enabled, Stop left as it was.
            StartBtn.interactable = true;
            PlusBet.interactable = true;
            MinusBet.interactable = true;
            // Setting changeState marks the refresh as done so Update does not reapply it every
            // frame.
            GameConfig.Instance.changeState = true;
        }

        void ChangeToWait()
        {
            StartBtn.interactable = true;
            PlusBet.interactable = true;
            MinusBet.interactable = true;
            GameConfig.Instance.changeState = true;
        }

        void ChangeToBet()
        {
            // BeforeTurn also enables Stop along with Start and the bet buttons.
            StartBtn.interactable = true;
            StopBtn.interactable = true;
            PlusBet.interactable = true;
            MinusBet.interactable = true;
            GameConfig.Instance.changeState = true;
        }

        void ChangeToMarquee()
        {
            // While spinning only Stop is usable; starting again or changing the bet is blocked.
            StartBtn.interactable = false;
            StopBtn.interactable = true;
            PlusBet.interactable = false;
            MinusBet.interactable = false;
            GameConfig.Instance.changeState = true;
        }

        void ChangeToResult()
        {
            StartBtn.interactable = false;
            PlusBet.interactable = false;
            MinusBet.interactable = false;
            GameConfig.Instance.changeState = true;
        }

        void ChangeToBigOrSmall()
        {
            StartBtn.interactable = false;
            PlusBet.interactable = false;
            MinusBet.interactable = false;
            GameConfig.Instance.changeState = true;
        }

        void ChangeToFinish()
        {
            StartBtn.interactable = true;
            PlusBet.interactable = true;
            MinusBet.interactable = true;
            GameConfig.Instance.changeState = true;
        }

        void Update()
        {
            // Each listed state maps to one ChangeTo method, which sets the flag back to true; a
            // state not listed, such as IntoGame, leaves it false, so this check repeats every
            // frame until the state changes.
            if (!GameConfig.Instance.changeState)
            {
                if (GameConfig.Instance.GameState == GameConfig.State.BeginWAIT)
                {
                    ChangeToBeginWait();
                }
                else if (GameConfig.Instance.GameState == GameConfig.State.WAIT)
                {
                    ChangeToWait();
                }
                else if (GameConfig.Instance.GameState == GameConfig.State.BeforeTurn)
                {
                    ChangeToBet();
                }
                else if (GameConfig.Instance.GameState == GameConfig.State.Turning)
                {
                    ChangeToMarquee();
                }
                else if (GameConfig.Instance.GameState == GameConfig.State.ShowResult)
                {
                    ChangeToResult();
                }
                else if (GameConfig.Instance.GameState == GameConfig.State.BeforeBigOrSmall)
                {
                    ChangeToBigOrSmall();
                }
                else if (GameConfig.Instance.GameState == GameConfig.State.Finish)
                {
                    ChangeToFinish();
                }
            }
        }
    }
}

/// <summary>
/// Static helpers that other scripts call without holding a ButtonUIInfo reference, except where
/// one is passed in.
/// </summary>
public class ButtonUIManager
{
    /// <summary>
    /// 取得比倍按钮回调方法
    /// </summary>
    public static void GetWinMoneyBtnFun()
    {
        //网络请求
        WaterMargin.CMD_C_GetScore cmd = new WaterMargin.CMD_C_GetScore();
        // The collect request carries only iGetType 0 and is sent under the SUB_C_QUXIAO sub-id.
        cmd.iGetType = (ushort) 0;
        WaterMargin.GameLogicTable.Instance.SendData((uint)WaterMargin.SUB_C_MESSAGE.SUB_C_QUXIAO, cmd);
    }

    public static void BigSmallBtnFun()
    {
        //网络请求
        WaterMargin.CMD_C_GetBiBei cmd = new WaterMargin.CMD_C_GetBiBei();
        // The double-up request is sent with no fields set.
        WaterMargin.GameLogicTable.Instance.SendData((uint)WaterMargin.SUB_C_MESSAGE.SUB_C_BIBEI, cmd);
    }

    /// <summary>
    /// 若检测到历史有自动状态
    /// </summary>
    /// <param name="buttonUiInfo"> 当前Button组件。 </param>
    public static void IfAutoOn(WaterMargin.ButtonUIInfo buttonUiInfo)
    {
        // A saved auto flag replays the auto click, which still checks the VIP permission;
        // otherwise the state is forced to Finish and changeState cleared so the next Update
        // enables the start controls.
        if (Tools.HNSingleton<WaterMargin.GameConfig>.Instance.historyAuto)
        {
            buttonUiInfo.AutoStartClick();
        }
        else
        {
            WaterMargin.GameConfig.Instance.GameState = WaterMargin.GameConfig.State.Finish;
            WaterMargin.GameConfig.Instance.changeState = false;
        }
    }

    public static void SetButtonState(WaterMargin.ButtonUIInfo buttonUiInfo, bool IsBegin)
    {
        buttonUiInfo.SetButtonState(IsBegin);
    }

    public static void SetButtonState(WaterMargin.ButtonUIInfo buttonUiInfo, bool IsBegin, bool IsAuto)
    {
        buttonUiInfo.SetButtonState(IsBegin, IsAuto);
    }
}
