/*
 * Central game controller component. It owns a StateMachine over itself, ticks it each Update, and
 * exposes the round data that states consult. Per-spin results (RotateResult) and the round-end
 * package result (GameEndResult) are popped from ReceiveData by ReadResult and ReadChipResult, and
 * a shared index in Datacinfig tracks which of a round's spins is current. Helpers pick the game
 * type from the result byte, play the matching music, banner and result voice, and log a
 * comparison of server and on-screen outcomes. InitToNextGame lays the table out again for the
 * next round, and OnDestroy tears down the data singletons.
 */
using UnityEngine;
using Tools;
using System.Collections.Generic;

namespace Forest
{
    public class SystemControl : MonoBehaviour
    {
        static public SystemControl Instance;

        //数字父框
        [HideInInspector]
        public Transform Nums;

        //是否允许下注
        public bool BetAllowable;

        //是否播放动画
        public bool IsShowAnimation;

        //是否正在显示UI
        public bool IsShowingUI;

        /// <summary>
        /// Holds the ToString of the last state passed to ChangeState or SetCurruntState; it is
        /// empty until one of them runs.
        /// </summary>
        public string CurrentState = string.Empty;
        /// <summary>
        /// 游戏逻辑状态机
        /// </summary>
        private StateMachine<SystemControl> m_pStateMachine;

        void Awake()
        {
            Instance = this;

            // Created in Awake so that it exists before any Update and before other components
            // read it in their Start.
            m_pStateMachine = new StateMachine<SystemControl>(this);

            FindChild();
        }

        private bool _initialized = false;
        void Start()
        {
            // SendGameInfo goes out once per component lifetime; OnDestroy clears the flag.
            if (_initialized) return;

            GameLogicTable.Instance.SendGameInfo();

            _initialized = true;
        }
        
        //找到组件
        private void FindChild()
        {
            // Looks only for a direct child named "Num". If it is missing, Nums stays null after
            // the error log, and ShowNums and HideNums will throw.
            Nums = transform.Find("Num");
            if (Nums == null)
            {
                Debug.LogError("[SystemControl]没有找到Num");
            }
        }

        void Update()
        {
            if (m_pStateMachine != null)
            {
                // Each frame ticks the current state through the machine.
                m_pStateMachine.Update();
            }
        }

        void OnApplicationPause(bool pause)
        {
                        
        }
       
        //state机器
        public StateMachine<SystemControl> GetMachine()
        {
            return m_pStateMachine;
        }

        //进入下一次游戏
        public void InitToNextGame()
        {
            //套餐一中会接受的数据
            ReceiveData.Instance.SetColorOrder(ChipsResult.byColor);

            //套餐二与套餐一中共有的数据
            ReceiveData.Instance.SetBaseAnimalOrder(ChipsResult.byAnimal);           
            // ChipsResult must already be set by ReadChipResult, or these reads throw. The color
            // and animal orders are stored in ReceiveData before the layout calls below run, and
            // Point is the slot that the pointer snaps to.
            int curPoint = ChipsResult.Point;


            // Plays the pointer's Display animation backward to its start pose, then places the
            // pointer on the round's point slot.
            TurnTableControl.Instance.ReSetState();
            TurnTableControl.Instance.SetPointPosition(curPoint);

            ColorItemControl.Instance.LayoutColorAgain();

            AnimalItemControl.Instance.LayoutAgain();
            
            // Restores the camera's start pose and zero parent yaw.
            MainCaremaControl.Instance.init();

            BigFourControl.Instance.HideBigFour();

            // Puts the spin index back to 0 for the new round.
            ReSetRotate();
        }

        //游戏是否一直在画面上,用于是否在画面上显示走马灯或者数字背景
        public bool AppearOnTheStage()
        {
            // With no result loaded, GetGameType yields type 1.
            GameType gt = GetGameType();
            switch (gt)
            {
                case GameType.GS_CHILD_NORMAL:
                case GameType.GS_CHILD_LINGHTNING:
                case GameType.GS_CHILD_HANDSEL:
                    return true;
            }
            return false;
        }

        //显示数字的父节点
        public void ShowNums()
        {
            //播放声音
            GameResource.Instance.Play("lighting");            
            // Plays the "lighting" sound before showing the number frame.
            Nums.gameObject.SetActive(true);

        }
        public void HideNums()
        {
            Nums.gameObject.SetActive(false);
        }

        //轮盘是否转动完成
        public bool RotatingIsOver()
        {
            // True only when neither the animal ring nor the turntable reports rotating; the
            // turntable flag is set by RotateAdd's start and finish callbacks.
            if (AnimalItemControl.Instance.rotating == false
                && TurnTableControl.Instance.rotating == false)
            {
                return true;
            }
            return false;
        }

        //改变状态机状态
        public void ChangeState(State<SystemControl> newState)
        {
            // CurrentState is updated after the machine switches, so it names the new state.
            GetMachine().ChangeState(newState);
            CurrentState = newState.ToString();
        }
        public void SetCurruntState(State<SystemControl> newState)
        {
            GetMachine().SetCurrentState(newState);
            CurrentState = newState.ToString();
        }

        //显示游戏类型
        public bool ShowGameType(GameType gt)
        {
            // Returns true when a special presentation was started (lightning, big three, big
            // four); normal, send-lamp, handsel and unknown types show nothing and return false.
            switch (gt)
            {
                case GameType.GS_CHILD_NORMAL:
                    {
                        return false;
                    }

                case GameType.GS_CHILD_LINGHTNING:
                    {
                        //播放游戏再来一局
                        PlayAgain.Instance.StartPlay();
                        //转换成int
                        byte bmult = Result.byMultiple;
                        // The multiplier comes from the current Result, which must be non-null for
                        // this case.
                        int mult = Toolkit.Instance.ByteToInt(bmult);
                        ShowGameTypeManager.Instance.ShowGameType(gt, mult);
                        return true;
                    }

                case GameType.GS_CHILD_BIG_THREE:
                    {
                        ShowGameTypeManager.Instance.ShowGameType(gt, 0);
                        // Big three also plays the turntable's Display animation from the start at
                        // half speed.
                        TurnTableControl.Instance.DisplayStage();
                        return true;
                    }

                case GameType.GS_CHILD_BIG_FOUR:
                    {                        
                        // Big four hands its whole presentation to BigFourControl and shows no
                        // banner here.
                        BigFourControl.Instance.BeginToShowBigFour();
                        return true;
                    }

                case GameType.GS_CHILD_SEND_LAMP:
                    {
                        return false;
                    }

                case GameType.GS_CHILD_HANDSEL:
                    {
                        return false;
                    }
                default:
                    return false;
            }
        }

        //显示游戏模式播放的音乐
        public void ShowGameTypeMusic(GameType gt)
        {
            // Big three and big four share both the background track and the warning sound;
            // unknown types change nothing.
            switch (gt)
            {
                case GameType.GS_CHILD_NORMAL:
                    {
                        GameResource.Instance.PlayBackground("normal");
                        break;
                    }
                case GameType.GS_CHILD_LINGHTNING:
                    {
                        GameResource.Instance.PlayBackground("shandian");
                        break;
                    }
                case GameType.GS_CHILD_BIG_THREE:
                    {
                        GameResource.Instance.PlayBackground("dsydsx");
                        GameResource.Instance.Play("dsydsxwaring");
                        break;
                    }
                case GameType.GS_CHILD_BIG_FOUR:
                    {
                        GameResource.Instance.PlayBackground("dsydsx");
                        GameResource.Instance.Play("dsydsxwaring");
                        break;
                    }
                case GameType.GS_CHILD_SEND_LAMP:
                    {
                        GameResource.Instance.PlayBackground("songdeng");
                        break;
                    }
                case GameType.GS_CHILD_HANDSEL:
                    {
                        GameResource.Instance.PlayBackground("Win_1");
                        break;
                    }
                default:
                    break;
            }
        }

        //汇报结果
        public void ReportResult(int position)
        {
            // Without a loaded result nothing is reported, not even the history.
            if (Result == null)
            {
                return;
            }

            // The history strip is refreshed before any result sound.
            Forest_ShowHistoryRecord.Instance.Show(Result.tHistory,Result.byHistoryLen);

            GameType gt = GetGameType();
            // The same slot index selects both the animal ring item and the color ring item.
            AnimalItem animalitem = AnimalItemControl.Instance.GetSpecifyAnimal(position);
            Animal atype = animalitem.GetAnimalType();

            ColorItem coloritem = ColorItemControl.Instance.GetSpecifyColor(position);
            ColorType ctype = coloritem.GetColorType();

            //核对结果,便于调试看日志
            CheckResultAndBugTip(animalitem.animalType, (byte)ctype);

            // Normal, lightning and send-lamp voice the animal and color together; big three
            // voices only the animal; big four voices only the color; handsel plays a bonus sound.
            switch (gt)
            {
                //普通模式，闪电模式
                case GameType.GS_CHILD_NORMAL:
                case GameType.GS_CHILD_LINGHTNING:
                case GameType.GS_CHILD_SEND_LAMP:
                    {
                        ReportNormalResult(atype, ctype);
                        break;
                    }

                case GameType.GS_CHILD_BIG_THREE:
                    {
                        ReportBigThreeResult(atype);
                        break;
                    }

                case GameType.GS_CHILD_BIG_FOUR:
                    {
                        ReportBigFourResult(ctype);
                        break;
                    }

                case GameType.GS_CHILD_HANDSEL:
                    {
                        GameResource.Instance.Play("prize_bonus");
                        break;
                    }
            }
        }

        public void ReportBigFourResult(ColorType ctype)
        {
            // Color values other than red, green and yellow play nothing.
            switch (ctype)
            {
                case ColorType.red:
                    {
                        GameResource.Instance.Play("color_r");
                        break;
                    }
                case ColorType.green:
                    {
                        GameResource.Instance.Play("color_g");
                        break;
                    }
                case ColorType.yellow:
                    {
                        GameResource.Instance.Play("color_y");
                        break;
                    }
            }
        }

        public void ReportBigThreeResult(Animal atype)
        {
            // Only the four listed animals have a voice; any other value is silent.
            switch (atype)
            {
                case Animal.lion:
                    {
                        GameResource.Instance.Play("ani_lion");
                        break;
                    }
                case Animal.panda:
                    {
                        GameResource.Instance.Play("ani_panda");
                        break;
                    }
                case Animal.monkey:
                    {
                        GameResource.Instance.Play("ani_monkey");
                        break;
                    }
                case Animal.rabbit:
                    {
                        GameResource.Instance.Play("ani_rabbit");
                        break;
                    }
            }
        }

        public void ReportNormalResult(Animal atype, ColorType ctype)
        {
            // The clip name is a color prefix (r, g or y) plus the animal; for example, a green
            // panda plays "g_panda". Pairs outside the listed ones play nothing.
            switch (atype)
            {
                case Animal.lion:
                    {
                        switch (ctype)
                        {
                            case ColorType.red:
                                {
                                    GameResource.Instance.Play("r_lion");
                                    break;
                                }

                            case ColorType.green:
                                {
                                    GameResource.Instance.Play("g_lion");
                                    break;
                                }

                            case ColorType.yellow:
                                {
                                    GameResource.Instance.Play("y_lion");
                                    break;
                                }
                        }
                        break;
                    }

                case Animal.panda:
                    {
                        switch (ctype)
                        {
                            case ColorType.red:
                                {
                                    GameResource.Instance.Play("r_panda");
                                    break;
                                }

                            case ColorType.green:
                                {
                                    GameResource.Instance.Play("g_panda");
                                    break;
                                }

                            case ColorType.yellow:
                                {
                                    GameResource.Instance.Play("y_panda");
                                    break;
                                }
                        }
                        break;
                    }

                case Animal.monkey:
                    {
                        switch (ctype)
                        {
                            case ColorType.red:
                                {
                                    GameResource.Instance.Play("r_monkey");
                                    break;
                                }

                            case ColorType.green:
                                {
                                    GameResource.Instance.Play("g_monkey");
                                    break;
                                }

                            case ColorType.yellow:
                                {
                                    GameResource.Instance.Play("y_monkey");
                                    break;
                                }
                        }
                        break;
                    }

                case Animal.rabbit:
                    {
                        switch (ctype)
                        {
                            case ColorType.red:
                                {
                                    GameResource.Instance.Play("r_rabbit");
                                    break;
                                }

                            case ColorType.green:
                                {
                                    GameResource.Instance.Play("g_rabbit");
                                    break;
                                }

                            case ColorType.yellow:
                                {
                                    GameResource.Instance.Play("y_rabbit");
                                    break;
                                }
                        }
                        break;
                    }
            }
        }


        //结果
        private RotateResult Result;
        //套餐结果
        private GameEndResult ChipsResult;


        //套餐结果是否准备好
        public bool IsReadyShowResultUI;

        /// <summary>
        /// Null before the first successful ReadResult and after ClearResult.
        /// </summary>
        public RotateResult GetRotateResult()
        {
            return Result;
        }
        /// <summary>
        /// Null until ReadChipResult first finds a finished result; ClearChipResult does not reset
        /// it.
        /// </summary>
        public GameEndResult GetFinishedResult()
        {
            return ChipsResult;
        }
        
        //标记是否有结果
        private bool HavingResult = false;
        

        //读取单副结果
        public void ReadResult()
        {           
            // When the queue is empty the previous Result and flag are left as they are.
            if (ReceiveData.Instance.haveGameResult())
            {
                Result = ReceiveData.Instance.PopGameResult();
                if (Result != null)
                {
                    HavingResult = true;
                }
            }
        }

        //清楚哪个结果
        public void ClearResult()
        {
            //当前的结果下标
            Datacinfig.Instance.CurruntResultIndex = 0;
            // Also rewinds the shared spin index, so the next result starts at spin 0.
            HavingResult = false;
            Result = null;

        }

        //是否有结果
        public bool HaveResult
        {
            get
            {
                return HavingResult;
            }
        }

        //结果数量
        public int GetResultNum()
        {

            //转的次数
            byte bResultNum = Result.byResultNum;
            // The number of spins in the current result; Result must be non-null here.
            int iResultNum = Toolkit.Instance.ByteToInt(bResultNum);
            return iResultNum;

        }

        //读取套餐结果
        public void ReadChipResult()
        {
            if (ReceiveData.Instance.haveFinishedResult())
            {
                // The color order is stored again here, and InitToNextGame stores it once more
                // from the same ChipsResult.
                ChipsResult = ReceiveData.Instance.PopGameFinishedResult();
                ReceiveData.Instance.SetColorOrder(ChipsResult.byColor);
                // Stays true until ClearChipResult is called.
                IsReadyShowResultUI = true;
            }
        }

        public void ClearChipResult()
        {
            IsReadyShowResultUI = false;
        }

        //获得游戏类型
        public GameType GetGameType()
        {
            // The raw step byte is cast to GameType; with no result, 1 is used.
            byte bset = 1;
            if (Result != null)
            {
                bset = Result.bySetpType;
            }
            GameType gt = (GameType)bset;
            return gt;
        }

        /// <summary>
        /// 单局
        /// </summary>
        //转动轮盘是否已经结束
        public bool RotateIsOver()
        {
            //转的次数
            byte bResultNum = Result.byResultNum;
            int iResultNum = Toolkit.Instance.ByteToInt(bResultNum);

            bool over = true;
            // The round is over once the index reaches the spin count. For example, with
            // byResultNum 3, indexes 0, 1 and 2 are not over and 3 is; NextRotate advances the
            // index.
            if (Datacinfig.Instance.CurruntResultIndex < iResultNum)
            {
                over = false;
            }
            return over;

        }
                
        //让轮盘开始下一次旋转
        public void NextRotate()
        {
            // The index lives in Datacinfig, so ClearResult, ReSetRotate and SetRotate all act on
            // the same counter.
            ++Datacinfig.Instance.CurruntResultIndex;
        }

        //设置轮盘开始旋转的下标
        public void SetRotate(int index)
        {
            Datacinfig.Instance.CurruntResultIndex = index;

        }

        //设置轮盘从0开始
        public void ReSetRotate()
        {
            Datacinfig.Instance.CurruntResultIndex = 0;
        }

        //获得现在轮盘开始的下标
        public int GetCurruntRotate()
        {
            return Datacinfig.Instance.CurruntResultIndex;

        }


        //检查结果和miaogai提示
        private void CheckResultAndBugTip(byte ClientResultAnimal, byte ClientResultColor)
        {
            //服务器开放的结果和客户端不一致
            string tmp = null;

            //服务器动物结果
            int curruntIndex = Datacinfig.Instance.CurruntResultIndex;
            // The server arrays are read at the current spin index, so that index must be below
            // their length and Result must be set.
            byte serverResultAnimal = Result.byResultAnimal[curruntIndex];
            byte serverResultColor = Result.byResultColor[curruntIndex];
            Animal serverAnimal = (Animal)serverResultAnimal;
            ColorType serverColor = (ColorType)serverResultColor;
            tmp = string.Format("服务器开奖结果：Animal：{0}，ColorType：{1}", serverAnimal, serverColor);
            HNLogger.Log(tmp, "SystemControl", "CheckResultAndBugTip");


            Animal clientAnimal = (Animal)ClientResultAnimal;
            ColorType clientColor = (ColorType)ClientResultColor;
            tmp = string.Format("客户端开奖结果：Animal：{0}，ColorType：{1}", clientAnimal, clientColor);
            HNLogger.Log(tmp, "SystemControl", "CheckResultAndBugTip");


            // A mismatch in either the animal or the color logs a notice and dumps both on-screen
            // ring orders.
            if (serverResultAnimal != ClientResultAnimal || serverResultColor != ClientResultColor)
            {
                HNLogger.Log("客户端开奖结果合服务器不一致", "SystemControl", "CheckResultAndBugTip");

                //显示动物排列顺序
                ShowCurruntAnimalOrder();
                ShowCurruntColorOrder();
            }

        }

        public void ShowCurruntAnimalOrder()
        {
            List<byte> temp = new List<byte>();
            // Reads the 24 slots 0 to 23 of the animal ring in index order.
            for (int i = 0; i < 24; ++i)
            {
                AnimalItem animalitem = AnimalItemControl.Instance.GetSpecifyAnimal(i);
                byte atype = animalitem.animalType;
                temp.Add(atype);
            }
            HNLogger.Log("动物实际排列顺序:" + HNNetToolKit.Instance.Print(temp), null, null);
        }

        public void ShowCurruntColorOrder()
        {
            List<byte> temp = new List<byte>();
            // Reads the 24 slots of the color ring in the same order.
            for (int i = 0; i < 24; ++i)
            {                
                ColorItem coloritem = ColorItemControl.Instance.GetSpecifyColor(i);
                byte ctype = coloritem.colortype;
                temp.Add(ctype);
            }
            HNLogger.Log("颜色实际排列顺序:" + HNNetToolKit.Instance.Print(temp), null, null);
        }

        //储存当前动物排列顺序
        public void RecordCurruntAnimalOrder()
        {
            for (int i = 0; i < 24; ++i)
            {
                AnimalItem animalitem = AnimalItemControl.Instance.GetSpecifyAnimal(i);
                byte atype = animalitem.animalType;
                // CurruntAnimalOrder must have room for at least 24 entries.
                ReceiveData.Instance.CurruntAnimalOrder[i] = atype;
            }
        }

        void OnDestroy()
        {
            _initialized = false;
            // Cancels any pending Invoke calls on this component before the singletons are torn
            // down.
            CancelInvoke();

            RemoveListen();
            // Each data singleton is destroyed and then released through DelMe; GameLogicTable
            // only gets DestroySelf.
            PlayerData.Instance.DestroySelf();
            PlayerData.Instance.DelMe();

            ReceiveData.Instance.DestroySelf();
            ReceiveData.Instance.DelMe();

            Datacinfig.Instance.DestroySelf();
            Datacinfig.Instance.DelMe();

            GameLogicTable.Instance.DestroySelf();
        }

        #region EventHandle
        void AddListen()
        {

        }

        void RemoveListen()
        {

        }
        #endregion
    }
}
