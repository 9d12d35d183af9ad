using UnityEngine;
using Tools;

namespace Forest
{
    /// <summary>
    /// 游戏状态初始化
    /// 
    /// 用于重新对游戏显示进行初始化
    /// </summary>
    public class State_Init : State<SystemControl>
    {

        static State_Init Instance;

        /// <summary>
        /// The state to resume once initialization finishes; it must be set before Execute runs,
        /// since ToNextState dereferences it at the end.
        /// </summary>
        public State<SystemControl> NextState;

        /// <summary>
        /// Holds at most ten entries; SetTHistory indexes this array directly, so a length above
        /// ten would throw.
        /// </summary>
        public ResultHistory[] history = new ResultHistory[10];

        public int historyLength = 0;

        public float RemainderTime;


        /// <summary>
        /// Used only when resuming into State_ShowAnimation, where it positions the animal and
        /// camera instead of the pointer read from the result.
        /// </summary>
        public int pointPosition;

        private GameType gt;



        public static State_Init GetInstance()
        {
            if (Instance == null)
            {
                Instance = new State_Init();
            }
            return Instance;
        }
        public override void Enter(SystemControl entity_Type)
        {
            HNSingleton<Toolkit>.Instance.PrintEnterState(this);
            Forest_GameUIController.Instance.InitShow();
        }
        public override void Execute(SystemControl entity_Type)
        {
            HNLogger.Log("Datacinfig.Instance.InitFinished :" + HNSingleton<Datacinfig>.Instance.InitFinished, "State_Init");

            // Resets every scene and UI element to its idle layout before the resume branch
            // rebuilds whatever the next state expects.
            entity_Type.IsShowingUI = false;
            SenceFireControl.Instance.Hide();
            AnimalItemControl.Instance.StopRotate();
            AnimalItemControl.Instance.LayoutAgain();
            ColorItemControl.Instance.LayoutColorAgain();
            TurnTableControl.Instance.StopRotate();
            TurnTableControl.Instance.SetPointPosition(0);
            HNSingleton<ReceiveData>.Instance.ReadLastMulplying();
            Forest_GameUIController.Instance.InitAddBets();
            Forest_ShowHistoryRecord.Instance.Show(history, historyLength);
            Forest_GameUIController.Instance.HideResult();
            TurnTableControl.Instance.ReSetState();
            MainCaremaControl.Instance.init();
            BigFourControl.Instance.HideBigFour();
            Forest_BetButton.Instance.InitChipNum();
            ToNextState(entity_Type);

        }

        /// <summary>
        /// 跳转至下一个状态
        /// </summary>
        private void ToNextState(SystemControl entity_Type)
        {
            // Betting-phase states need no draw data: the UI moves up and the round result is not
            // read.
            if (NextState is State_WaitingBet)
            {
                //归零即将进行
                ///四种等待状态(等待开始，抽数字，显示，结算)
                Forest_GameUIController.Instance.cleanShow();
                Forest_UIMoveController.Instance.MoveUp();

            }
            else if (NextState is State_Bet)
            {
                //归零即将进行
                Forest_GameUIController.Instance.cleanShow();
                Forest_UIMoveController.Instance.MoveUp();
                HNSingleton<ReceiveData>.Instance.ReadLastMulplying();
            }
            else
            {
                ///其他状态(开始游戏，摇奖中，摇奖结果展示中)
                entity_Type.ReadResult();
                // Every later state replays a draw, so a missing result stops the resume here and
                // no next state is set.
                RotateResult result = entity_Type.GetRotateResult();
                if (result == null)
                {
                    HNLogger.ErrorInfo("T_SC_Result is null", "State_Init", "ToNextState");
                    return;
                }

                result.SetThistory(history, historyLength);

                this.gt = entity_Type.GetGameType();

                Forest_GameUIController.Instance.cleanShow();
                Forest_UIMoveController.Instance.MoveDown();
                entity_Type.BetAllowable = false;
                HNSingleton<Datacinfig>.Instance.IsReadyNextGame = false;
                ///显示时间为0
                Forest_GameUIController.Instance.ShowTime(0);

                entity_Type.ShowGameTypeMusic(this.gt);

                if (NextState is State_ShowGameType)
                {
                    //进来直接就是开始动画
                }
                else if (NextState is State_Rotate_Num)
                {
                    entity_Type.ShowGameType(this.gt);
                }
                else if (NextState is State_ShowSendLightNum)
                {
                    //进来直接就是开始动画
                }
                else if (NextState is State_Rotate)
                {
                    entity_Type.ShowGameType(this.gt);
                }
                else
                {
                    // Resuming past the spins: snap the wheel and pointer to the current spin's
                    // stop positions with no animation, then advance the spin index as
                    // State_Rotate.Exit would have.
                    int CurruntResultIndex = entity_Type.GetCurruntRotate();
                    result = entity_Type.GetRotateResult();
                    if (result == null)
                    {
                        HNLogger.ErrorInfo("T_SC_Result is null", "State_Init", "ToNextState");
                        return;
                    }
                    byte firstPosition = result.byStopRunAinamalNum[CurruntResultIndex];
                    byte pointPosition = result.byFinger[CurruntResultIndex];
                    int iFirstPosition = HNSingleton<Toolkit>.Instance.ByteToInt(firstPosition);
                    int iPointPosition = HNSingleton<Toolkit>.Instance.ByteToInt(pointPosition);
                    AnimalItemControl.Instance.RotateImmediately(iFirstPosition);
                    TurnTableControl.Instance.RotateImmediately(iPointPosition);
                    entity_Type.NextRotate();
                    // The send-lamp mode does not raise the stage here.
                    if (this.gt != GameType.GS_CHILD_SEND_LAMP)
                    {
                        TurnTableControl.Instance.DisplayStage();
                    }

                    if (NextState is State_LookAtAnimal)
                    {
                        //那就从相机开始注视状态开始跑

                        State_LookAtAnimal.GetInstance().SetPosition(iPointPosition);
                    }
                    else if (NextState is State_AnimalMove)
                    {
                        //那就从相机开始动画状态开始跑

                        MainCaremaControl.Instance.RotateToLookAtAnimalImmediately(iPointPosition);
                        State_AnimalMove.GetInstance().SetPosition(iPointPosition);
                    }
                    else if (NextState is State_ShowAnimation)
                    {
                        //那就从动画状态开始跑


                        if (this.gt != GameType.GS_CHILD_SEND_LAMP)
                        {
                            TurnTableControl.Instance.DisplayStage();
                            AnimalItemControl.Instance.AnimalMoveToCenterImmediately(this.pointPosition);
                            MainCaremaControl.Instance.RotateToLookAtAnimalImmediately(this.pointPosition);
                        }

                        State_ShowAnimation.GetInstance().SetPosition(iPointPosition);
                    }

                }
            }

            // Gives the resumed state only the time left in the server phase, not its full
            // duration.
            NextState.SetDuraTime(RemainderTime);
            Debug.Log("状态初始化完成-下一个状态：" + NextState.ToString());
            SetNextState(entity_Type);
        }

        /// <summary>
        /// 设置下一个状态
        /// </summary>
        private void SetNextState(SystemControl entity_Type)
        {
            // Routes through State_Empty so the next state's Enter runs on a later frame, after
            // this frame's layout resets.
            State_Empty.GetInstance().SetDuraTime((float)1f);
            State_Empty.GetInstance().next = NextState;
            entity_Type.SetCurruntState(State_Empty.GetInstance());
        }
        public override void Exit(SystemControl entity_Type)
        {

        }

        /// <summary>
        /// 设置历史记录
        /// </summary>
        /// <param name="th"></param>
        /// <param name="length"></param>
        public void SetTHistory(THistory[] th, int length)
        {
            // Entries are reused and refilled in place; th must hold at least length entries.
            for (int i = 0; i < length; i++)
            {
                ResultHistory thistory = history[i];
                if (thistory == null)
                {
                    thistory = new ResultHistory(th[i]);
                    history[i] = thistory;
                }
                else
                {
                    thistory.clone(th[i]);
                }
            }
            this.historyLength = length;
        }
    }
}
