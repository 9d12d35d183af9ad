/*
 * Turns server messages for one Forest table into client state. It keeps a lazily created
 * singleton table, routes each incoming game message by its assistant ID to a handler that
 * converts the raw bytes into a protocol struct, and writes the results into the shared
 * HNSingleton stores (PlayerData, ReceiveData, Datacinfig) and the State_* objects. The game-info
 * response stores the server's game state byte, and the later game-station response reads that
 * byte to choose which station struct to parse and which state State_Init hands over to. When the
 * client joins in mid-round, the remaining time is split across the animation phases to pick the
 * state to resume. Work that touches Unity objects is passed to Loom callbacks, while stored
 * values are updated in the handler itself.
 */
using System;
using GameAdapter;
using RoomInterface;
using UnityEngine.SceneManagement;
using Tools;
using Common;
namespace Forest
{
    /// <summary>
    /// The table behind the Instance singleton; each overridden callback from GameLogicBase runs
    /// the base handling first and this class's processing second.
    /// </summary>
    public class GameLogicTable : GameAdapter.GameLogicBase
    {

        /// <summary>
        /// Created on the first read of Instance and cleared by DestroySelf, so the next read after
        /// a teardown builds a fresh table.
        /// </summary>
        private static GameLogicTable instance;
        private static CallBack refreshCHipChanged, refreshGoldChanged;
        private static System.Action refreshClient;

        /// <summary>
        /// Private, so only Instance constructs it. After the base constructor runs, the player's
        /// own room record supplies the gold and nickname stored in PlayerData, and UpdateDeskSeat
        /// receives that record's desk number and logic seat, which need not match the deskno
        /// argument (Instance passes 0).
        /// </summary>
        private GameLogicTable(byte deskno, int maxplayers)
            : base(deskno, maxplayers)
        {
            RoomInterface.RoomPlayer roomPlayer = base.GetMySelfRoomPlayerInfo();
            long myMoney = roomPlayer.Money;
            HNSingleton<PlayerData>.Instance.SetGold(myMoney);
            string nicname = roomPlayer.NickName;
            HNSingleton<PlayerData>.Instance.nickname = nicname;
            int logicseat = roomPlayer.LogicSeat;
            int deskno2 = roomPlayer.DeskNo;
            base.UpdateDeskSeat(deskno2, logicseat);
        }

        #region "property"
        /// <summary>
        /// Lazy creation with desk 0 and 180 players; the constructor, and so the player-data copy
        /// it does, runs on the first read.
        /// </summary>
        public static GameLogicTable Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new GameLogicTable(0, 180);
                }
                return instance;
            }
        }
        #endregion

        #region "implement"
        /// <summary>
        /// The base handler runs first and the game-specific dispatch through ProcessNotify second.
        /// </summary>
        protected override void dealGameMessage(Common.IProtocol package)
        {
            base.dealGameMessage(package);
            ProcessNotify(package);
        }

        /// <summary>
        /// The state byte reaches Datacinfig through ProcessGameInfo, and InitGameState later
        /// switches on that stored byte.
        /// </summary>
        protected override void dealGameInfoResp(byte bGameStation, byte bWaitTime, byte bWatchOther, string noticeMessage)
        {
            base.dealGameInfoResp(bGameStation, bWaitTime, bWatchOther, noticeMessage);
            ProcessGameInfo(bGameStation, bWaitTime, bWatchOther, noticeMessage);
        }

        /// <summary>
        /// Station data is parsed by InitGameState only after the base class has handled it.
        /// </summary>
        protected override void dealGameStationResp(byte[] data)
        {
            base.dealGameStationResp(data);
            InitGameState(data);
        }

        /// <summary>
        /// Refreshes PlayerData from the player's own record and resets the chip count to 0, so no
        /// earlier chip value is kept.
        /// </summary>
        protected override void dealPlayerDataSelf(RoomInterface.RoomPlayer user)
        {
            base.dealPlayerDataSelf(user);
            long gold = user.Money;
            HNSingleton<PlayerData>.Instance.SetGold(gold);
            HNSingleton<PlayerData>.Instance.SetChip(0);
            HNSingleton<PlayerData>.Instance.nickname = user.NickName;

        }


        #endregion



        /// <summary>
        /// Reading HNGamePoolManager's Instance is the effect sought here; the ToString result is
        /// discarded.
        /// </summary>
        public void Init()
        {
            HNBehaviourSingleton<HNGamePoolManager>.Instance.ToString();

        }

        #region"网络消息分发"
        /// <summary>
        /// 处理游戏消息
        /// </summary>
        /// <param name="package"></param>
        public void ProcessNotify(Common.IProtocol package)
        {
            var content = package.GetData();
            // The package must also implement INetHead, or the cast throws InvalidCastException;
            // its AssID selects the case in ProcessGameLogic.
            var mainID = ((Common.INetHead)package).AssID;
            ProcessGameLogic(content,mainID);
        }
        /// <summary>
        /// 初始化游戏状态
        /// </summary>
        /// <param name="data"></param>
        public void InitGameState(byte[] data)
        {
            //reset reuse varible
            HNSingleton<ReceiveData>.Instance.ClearFishedResultQueue();
            // Result queues in ReceiveData are emptied first, so results left from earlier
            // processing are not mixed with the state about to be restored.
            HNSingleton<ReceiveData>.Instance.ClearResultQueue();
            if (SystemControl.Instance != null)
            {
                SystemControl.Instance.ClearResult();
                SystemControl.Instance.ClearResult();
            }
            // bgamestate was written by ProcessGameInfo when the game-info response was handled;
            // if that has not happened yet, the switch uses whatever byte is stored.
            SeverGameState state = (SeverGameState)HNSingleton<Datacinfig>.Instance.bgamestate;
            HNLogger.Log("InitGameState->SeverGameState:" + state.ToString());
            switch (state)
            {
                // Both waiting states parse the base station struct, and State_Init is told to
                // move on to the betting-wait state when it runs.
                case SeverGameState.GS_WAIT_NEXT:
                case SeverGameState.GS_WAIT_SETGAME:
                    T_SC_GameStationBase basegame = new T_SC_GameStationBase();
                    basegame = (T_SC_GameStationBase)HNNetToolKit.Instance.BytesToStruct(data, basegame.GetType());
                    ProcessInit(basegame);
                    State_Init.GetInstance().NextState = State_WaitingBet.GetInstance();
                    HNLogger.Log("初始化游戏状态:等待开始");
                    break;

                // Betting and bet collection both parse the bet station struct, whose baseinfo
                // carries the base fields; the RemainderTime logged below was just set from
                // byRestTime by ProcessInit.
                case SeverGameState.GS_BET://下注                
                case SeverGameState.GS_COLLECTION_BET:
                    T_SC_GameBetStation betstation = new T_SC_GameBetStation();
                    betstation = (T_SC_GameBetStation)HNNetToolKit.Instance.BytesToStruct(data, betstation.GetType());
                    ProcessInit(betstation.baseinfo);
                    State_Init.GetInstance().NextState = State_Bet.GetInstance();
                    HNLogger.Log("初始化游戏状态:开始下注,剩余时间:" + State_Init.GetInstance().RemainderTime);
                    break;
                // Mid-round join: ProcessPlayInit picks State_Init's NextState itself from the
                // remaining time.
                case SeverGameState.GS_PLAY_GAME:
                    T_SC_GamePlayStation playstation = new T_SC_GamePlayStation();
                    playstation = (T_SC_GamePlayStation)HNNetToolKit.Instance.BytesToStruct(data, playstation.GetType());
                    ProcessPlayInit(playstation);
                    break;
                // Unknown states only log an error; no station is parsed and NextState keeps its
                // previous value.
                default:
                    UnityEngine.Debug.LogError("no find game station init:" + HNSingleton<Datacinfig>.Instance.bgamestate.ToString());
                    break;
            }

            // Set after every branch, including the default one, so InitFinished only records that
            // InitGameState has run.
            HNSingleton<Datacinfig>.Instance.InitFinished = true;
            HNLogger.Log("InitFinished:" + HNSingleton<Datacinfig>.Instance.InitFinished, "GameLogicTable", "InitGameState");
            // The switch to State_Init is handed to Loom for the main thread; without a
            // SystemControl no state change happens here.
            if (SystemControl.Instance != null)
            {
                Loom.DispatchToMainThread(() =>
                {
                    SystemControl.Instance.ChangeState(State_Init.GetInstance());
                }, false);
            }
        }

        /// <summary>
        /// Copies the timing and configuration fields of a base station into ReceiveData, then
        /// seeds State_Init with history and remaining time and sets PlayerData to the station's
        /// money with 0 chips. ProcessPlayInit reads ShowAinimation in its time checks, so this
        /// must run before them.
        /// </summary>
        private void ProcessInit(T_SC_GameStationBase basegame)
        {
            // byBeginTime is stored as ShowAinimation, the animation length that every time
            // threshold in ProcessPlayInit starts from.
            HNSingleton<ReceiveData>.Instance.ShowAinimation = basegame.byBeginTime;
            HNSingleton<ReceiveData>.Instance.SetBetTime(basegame.byBetTime);
            HNLogger.Log("下注时间:" + basegame.byBetTime, "GameLogicTable", "ProcessInit");

            HNSingleton<ReceiveData>.Instance.SetExchangeRate(basegame.iRateMoney);
            HNSingleton<ReceiveData>.Instance.SetNoteValue(basegame.iNoteValue);
            HNSingleton<ReceiveData>.Instance.SetMulplying(basegame.iMultiplying);
            HNSingleton<ReceiveData>.Instance.SetTheUerLineInBet(basegame.iAreaNoteLimit);

            HNSingleton<ReceiveData>.Instance.SetBaseAnimalOrder(basegame.byAnimal);
            HNSingleton<ReceiveData>.Instance.SetColorOrder(basegame.byColor);

            HNSingleton<ReceiveData>.Instance.ShowResultUITime = basegame.byResultTime;
            HNLogger.Log("显示ui结算时间:" + basegame.byResultTime, "GameLogicTable", "ProcessInit");

            // Runs after SetMulplying has stored the station's multiplier.
            HNSingleton<ReceiveData>.Instance.ReadLastMulplying();

                // History and rest time go into State_Init, the state SystemControl is switched to
                // at the end of InitGameState.
                State_Init.GetInstance().SetTHistory(basegame.tHistory, basegame.HistoryLength);
                State_Init.GetInstance().RemainderTime = basegame.byRestTime;
                // Gold comes from the station's currentMoney and chips are zeroed, replacing the
                // values set by the constructor or dealPlayerDataSelf.
                HNSingleton<PlayerData>.Instance.SetGold(basegame.currentMoney);
                HNSingleton<PlayerData>.Instance.SetChip(0);
                HNLogger.Log("转盘时间:" + basegame.byPlayTime, "GameLogicTable", "ProcessInit");
                HNLogger.Log("游戏状态初始化:", "GameLogicTable", "ProcessInit");
                HNLogger.Log(HNSingleton<Toolkit>.Instance.Print(basegame), "GameLogicTable", "ProcessInit");
            
        }

        /// <summary>
        /// 根据bassitantid处理游戏消息
        /// </summary>
        /// <param name="data">消息内容</param>
        /// <param name="bAssistantID">协议</param>
        private void ProcessGameLogic(byte[] data, UInt32 bAssistantID)
        {
            // Each case parses data with BytesToStruct into the struct for its ID; IDs with no
            // case are ignored.
            switch (bAssistantID)
            {
                case ProtocolDefine.ASS_BEGIN://可以下注
                    HNLogger.Log("网络消息，。。。开始下注!!!", "GameLogicTable", "ProcessGameLogic");
                    T_SC_NoticBetMsg notifymg = new T_SC_NoticBetMsg();
                    notifymg = (T_SC_NoticBetMsg)(HNNetToolKit.Instance.BytesToStruct(data, notifymg.GetType()));
                    // Marks Datacinfig ready for the next game.
                    HNSingleton<Datacinfig>.Instance.IsReadyNextGame = true;
                    break;

                case ProtocolDefine.ASS_XIAZHU_RESULT://下注之后返回的数据
                    T_SC_BetPackageResult betresult = new T_SC_BetPackageResult();
                    betresult = (T_SC_BetPackageResult)(HNNetToolKit.Instance.BytesToStruct(data, betresult.GetType()));
                    // PlayerData stores the remaining bet chips and the whole result before the
                    // main-thread callback runs SureBetAction with the same struct.
                    HNSingleton<PlayerData>.Instance.SetChip(betresult.iOwerRestBet);
                    HNSingleton<PlayerData>.Instance.SetBetResult(betresult);
                    int len1 = HNSingleton<PlayerData>.Instance.BetResult.iBetArea[12];
                    int len2 = betresult.iBetArea[12];
                    bool canrefresh = (len1 == len2);
                    Loom.DispatchToMainThread(() =>
                    {
                        HNSingleton<ReceiveData>.Instance.SureBetAction(betresult);
                    });
                    break;

                case ProtocolDefine.ASS_XIAZHU_RESULT_ERROR://下注错误
                    T_SC_BetPackageResult_Error bet_error = new T_SC_BetPackageResult_Error();
                    bet_error = (T_SC_BetPackageResult_Error)(HNNetToolKit.Instance.BytesToStruct(data, bet_error.GetType()));
                    // Every bet error shows the same popup text, whatever the struct contains.
                    Loom.DispatchToMainThread(() =>
                    {
                        PopMessageView.Instance.ShowPopMessage("筹码不足！下注失败！");
                    });
                    break;

                case ProtocolDefine.ASS_PLAY_GAME://游戏结果
                    HNLogger.Log("网络消息，。。。转盘类型及结果,可以开始转动!!!", "GameLogicTable", "ProcessGameLogic");
                    T_SC_Result result_t = new T_SC_Result();
                    result_t = (T_SC_Result)(HNNetToolKit.Instance.BytesToStruct(data, result_t.GetType()));
                    HNLogger.Log(HNSingleton<Toolkit>.Instance.Print(result_t), "GameLogicTable", "ProcessGameLogic");
                    // ReadGameResult receives the whole result; the switch below only logs, using
                    // the first animal and first color entries cast to their enums.
                    HNSingleton<ReceiveData>.Instance.ReadGameResult(result_t);
                    GameType mesc = (GameType)result_t.bySetpType;
                    byte index0 = result_t.byResultAnimal[0];
                    byte index1 = result_t.byResultColor[0];
                    Animal animal = (Animal)index0;
                    ColorType color = (ColorType)index1;
                    // Step types with no case produce no log line.
                    switch (mesc)
                    {
                        case GameType.GS_CHILD_BIG_FOUR:
                            HNLogger.Log("服务器开奖类型：大四喜环节: 颜色：" + color);
                            break;
                        case GameType.GS_CHILD_BIG_THREE:
                            HNLogger.Log("服务器开奖类型：大三元: 动物：" + animal);
                            break;
                        case GameType.GS_CHILD_NORMAL:
                        case GameType.GS_CHILD_LINGHTNING:
                        case GameType.GS_CHILD_HANDSEL:
                            string tempstr = string.Format("开奖环节：{0}，服务器动物：{1}，服务器颜色:{2}", mesc, animal, color);
                            HNLogger.Log(tempstr);
                            break;
                        case GameType.GS_CHILD_SEND_LAMP:
                            HNLogger.Log("送灯模式！");
                            break;
                    }

                    break;

                // This case matches the literal 59. ReceiveData and PlayerData (result, chips from
                // iOwerNote, gold from iOwerMoney) are updated on the receiving thread, and only
                // the chip label update is sent to the main thread.
                case 59://游戏下注结果反馈
                    HNLogger.Log("下注输赢结果反馈，可以显示结算UI");
                    T_SC_GameFinishResult finishResult = new T_SC_GameFinishResult();
                    finishResult = (T_SC_GameFinishResult)(HNNetToolKit.Instance.BytesToStruct(data, finishResult.GetType()));
                    HNLogger.Log(HNSingleton<Toolkit>.Instance.Print(finishResult), "GameLogicTable", "ProcessGameLogic");
                    HNSingleton<ReceiveData>.Instance.ReadFinishedResult(finishResult);
                    HNSingleton<PlayerData>.Instance.SetGameResult(finishResult);
                    HNSingleton<PlayerData>.Instance.SetChip(finishResult.iOwerNote);
                    HNSingleton<PlayerData>.Instance.SetGold(finishResult.iOwerMoney);
                    Loom.DispatchToMainThread(()=>
                    {
                        long jinbiGetNumber=finishResult.iOwerNote;
                        Forest_LabelInfoManager.Instance.ShowChipNum(finishResult.iOwerNote);
                    });
                    
                    break;

                case ProtocolDefine.ASS_EXCHANGE_RESULT:
                    T_CSC_Exchange_Result exchange = new T_CSC_Exchange_Result();
                    exchange = (T_CSC_Exchange_Result)(HNNetToolKit.Instance.BytesToStruct(data, exchange.GetType()));
                    // ReceiveData is updated at once, while PlayerData and the labels are updated
                    // in the callback; the labels read ReceiveData when the callback runs, so they
                    // show the latest exchange stored by then.
                    HNSingleton<ReceiveData>.Instance.MyCurrentGold = exchange.CurruntGold;
                    HNSingleton<ReceiveData>.Instance.MyCurrentChips = exchange.CurruntChip;
                    Loom.DispatchToMainThread(() =>
                    {
                        HNSingleton<PlayerData>.Instance.SetChip(exchange.CurruntChip);
                        HNSingleton<PlayerData>.Instance.SetGold(exchange.CurruntGold);
                        HNSingleton<ReceiveData>.Instance.ShowGoldChange(exchange); //当前筹码 和 金额数值发生了变化 需要更新label的文字
                        Forest_ExchangeChip.Instance.CurrentChips.text = "当前筹码:" + UtilsTool.GetMoneyStringByLongWithSymbol(HNSingleton<ReceiveData>.Instance.MyCurrentChips);
                        Forest_ExchangeChip.Instance.MyGold.text =  UtilsTool.GetMoneyStringByLongWithSymbol(HNSingleton<ReceiveData>.Instance.MyCurrentGold);
                        PopMessageView.Instance.ShowPopMessage("兑换成功！");
                    });
                    break;
                //超端
                case ProtocolDefine.ASS_S_C_ISSUPER://当前玩家是不是超端玩家
                    T_S_C_IsSuper super = new T_S_C_IsSuper();
                    super = (T_S_C_IsSuper)(HNNetToolKit.Instance.BytesToStruct(data, super.GetType()));
                    // Only a bFlag of exactly 1 marks this client as super; any other value clears
                    // the flag.
                    HNSingleton<ReceiveData>.Instance.IsSuperClient = super.bFlag == 1;
                    HNLogger.Log("超端显示:" + HNSingleton<ReceiveData>.Instance.IsSuperClient);
                    break;

                case ProtocolDefine.T_S_C_SUPERCONTROL_RES://设置数值之后的操作result
                    S_C_SuperControlRes res = new S_C_SuperControlRes();
                    res = (S_C_SuperControlRes)(HNNetToolKit.Instance.BytesToStruct(data, res.GetType()));
                    // Success gives a fixed text; failure appends a description chosen by byError.
                    // Example: byError 3 yields the failure text, the error prefix and the
                    // not-in-betting-state text. Code 0 and values above 11 add nothing after the
                    // prefix.
                    String msg = string.Empty;
                    if (res.bSuccess == 1)
                    {
                        msg = "超端设置成功";
                    }
                    else
                    {
                        msg = "超端设置失败!";
                        byte errkind = res.byError;
                        msg += "错误信息:";
                        switch (errkind)
                        {
                            case 0:
                                break;
                            case 1:
                                msg += "字节不对";
                                break;
                            case 2:
                                msg += "当前为空指针";
                                break;
                            case 3:
                                msg += "当前不在下注状态";
                                break;
                            case 4:
                                msg += "当前玩家不是超端玩家";
                                break;
                            case 5:
                                msg += "选择环节错误";
                                break;
                            case 6:
                                msg += "正常环节设置数据异常";
                                break;
                            case 7:
                                msg += "大三元设置数据异常";
                                break;
                            case 8:
                                msg += "大四喜设置数据异常";
                                break;
                            case 9:
                                msg += "超端无法设置闪电环节";
                                break;
                            case 10:
                                msg += "送灯环节设置数据异常";
                                break;
                            case 11:
                                msg += "超端无法设置彩金环节";
                                break;
                        }
                        UnityEngine.Debug.Log("error:" + errkind);
                    }
                    // The finished string is captured by the lambda and shown through
                    // Loom.QueueOnMainThread.
                    Loom.QueueOnMainThread(() =>
                    {
                        PopMessageView.Instance.ShowPopMessage(msg);
                    });

                    break;

                case ProtocolDefine.S_C_GET_USER_BET_MONEY_RESULT:
                    S_C_SuperGetAllUserMoneyResult allInfos = new S_C_SuperGetAllUserMoneyResult();
                    allInfos = (S_C_SuperGetAllUserMoneyResult)(HNNetToolKit.Instance.BytesToStruct(data, allInfos.GetType()));
                    // Array.Copy throws if either i64Money or OtherBet has fewer than 12 elements.
                    Array.Copy(allInfos.i64Money, HNSingleton<ReceiveData>.Instance.OtherBet, 12);//不需要 12位置以后的数据
                    break;

                case ProtocolDefine.S_C_SET_JACKPOTS_RESULT://设置奖池库存结果
                    S_C_JackpotsResult result = new S_C_JackpotsResult();
                    result = (S_C_JackpotsResult)(HNNetToolKit.Instance.BytesToStruct(data, result.GetType()));
                    String sendtips = null;
                    // Only a bSuccess of 1 counts as success.
                    if (result.bSuccess == 1)
                    {
                        sendtips = "设置成功!";
                    }
                    else
                    {
                        sendtips = "设置失败!";
                    }
                    UnityEngine.Debug.Log("设置奖池库存结果:" + sendtips);
                    Loom.QueueOnMainThread(() =>
                    {
                        PopMessageView.Instance.ShowPopMessage(sendtips);
                    });
                    break;

                // Copies the first 12 bet totals, the jackpot store and the attenuation into
                // ReceiveData, then has the ChaoDuan panel, if one exists, redraw from them on the
                // main thread.
                case ProtocolDefine.C_S_GET_ALL_INFOR_RESULT:
                    S_C_GetAllInforResult infors = new S_C_GetAllInforResult();
                    infors = (S_C_GetAllInforResult)(HNNetToolKit.Instance.BytesToStruct(data, infors.GetType()));
                    Array.Copy(infors.i64Money, HNSingleton<ReceiveData>.Instance.OtherBet, 12);//不需要 12位置以后的数据
                    HNSingleton<ReceiveData>.Instance.StoreValue = infors.i64Jackpots;
                    HNSingleton<ReceiveData>.Instance.DampingValue = infors.iAttenuation;
                    Loom.QueueOnMainThread(() =>
                    {
                        if (ChaoDuan.Instance != null)
                        {
                            ChaoDuan.Instance.UpdateSetAllInfo();
                        }
                    });
                    break;

                case ProtocolDefine.S_C_CHANGE_MULTIPLY://设置倍数返回
                    S_C_The_Multiply res1 = new S_C_The_Multiply();
                    res1 = (S_C_The_Multiply)(HNNetToolKit.Instance.BytesToStruct(data, res1.GetType()));
                    // The multiplier is stored directly on this thread, with no UI refresh.
                    HNSingleton<ReceiveData>.Instance.SetMulplying(res1.iMultiply);
                    break;
            }
        }

        /// <summary>
        /// 游戏中途加入游戏状态
        /// </summary>
        /// <param name="playstation"></param>
        private void ProcessPlayInit(T_SC_GamePlayStation playstation)
        {

            // ProcessInit runs first, so ShowAinimation and State_Init's history are set before
            // the timing branches below use them; the game result is stored next.
            ProcessInit(playstation.baseinfo);
            HNSingleton<ReceiveData>.Instance.ReadGameResult(playstation.result);

            int[] addarr = playstation.iOwnNotes;
            // The own-bet total shown is the last element of iOwnNotes, so the array must be
            // non-empty or the index throws IndexOutOfRangeException.
            Loom.DispatchToMainThread(() =>
            {
                Forest_LabelInfoManager.Instance.ShowAllBets(playstation.iOwnNotes[playstation.iOwnNotes.Length - 1]);

            });
            // The mode comes from ReceiveData.GetGameType of the result's step type.
            // CurruntResultIndex starts at 0 and changes only in the send-lamp branch below.
            GameType type = HNSingleton<ReceiveData>.Instance.GetGameType(playstation.result.bySetpType);
            HNSingleton<Datacinfig>.Instance.CurruntResultIndex = 0;
            // totalremaintime is the whole round's rest time; the send-lamp branch uses
            // byRunRestTime instead.
            int totalremaintime = playstation.baseinfo.byRestTime;
            HNLogger.Log("游戏状态初始化,总共剩余时间:" + totalremaintime, "GameLogicTable", "ProcessPlayInit");
            if (type == GameType.GS_CHILD_SEND_LAMP)//送灯
            {

                int selectnum = playstation.result.bySelectNum;
                HNLogger.Log("selectnum:" + selectnum, "GameLogicTable", "ProcessPlayInit");
                int remaintime = playstation.baseinfo.byRunRestTime;
                HNLogger.Log("remaintime:" + remaintime, "GameLogicTable", "ProcessPlayInit");
                int index = playstation.baseinfo.byRunRound;
                HNLogger.Log("index:" + index, "GameLogicTable", "ProcessPlayInit");
                // A byRunRound of 255 sends State_Init to the number-selection state with the
                // run's remaining time; any other value is used as a round index.
                if (index == 255)
                {
                    State_Init.GetInstance().RemainderTime = remaintime;
                    State_Init.GetInstance().NextState = State_Rotate_Num.GetInstance();
                    HNLogger.Log("初始化游戏状态:送灯模式,选择数字,剩余时间:" + remaintime);
                }
                else
                {
                    // Example: bySelectNum 3 and byRunRound 1 set CurruntResultIndex to 2.
                    HNSingleton<Datacinfig>.Instance.CurruntResultIndex = selectnum - index;
                    HNLogger.Log("Datacinfig.Instance.CurruntResultIndex:" + HNSingleton<Datacinfig>.Instance.CurruntResultIndex, "GameLogicTable", "ProcessPlayInit");
                    // Phases are tested from the end of the run backwards. Example with
                    // ShowAinimation 5 and RotationTime 10: remaintime 7 (at most 8) resumes the
                    // animal animation with 7 s; 15 (at most 20) resumes rotation with 15 − 5 = 10
                    // s; 25 shows the round number for ShowSendLightNumTime.
                    if (remaintime <= HNSingleton<ReceiveData>.Instance.ShowAinimation + 3.0f)
                    {
                        State_Init.GetInstance().RemainderTime = remaintime;
                        State_Init.GetInstance().NextState = State_ShowAnimation.GetInstance();
                        HNLogger.Log("初始化游戏状态:送灯模式,展示动物动画,剩余时间:" + remaintime);
                    }
                    else if (remaintime <= HNSingleton<ReceiveData>.Instance.RotationTime + HNSingleton<ReceiveData>.Instance.ShowAinimation + 5.0f)
                    {
                        float time = remaintime - HNSingleton<ReceiveData>.Instance.ShowAinimation;
                        State_Init.GetInstance().RemainderTime = time;
                        State_Init.GetInstance().NextState = State_Rotate.GetInstance();
                        HNLogger.Log("初始化游戏状态:送灯模式,旋转,剩余时间:" + time);
                    }
                    else
                    {
                        State_Init.GetInstance().RemainderTime = HNSingleton<ReceiveData>.Instance.ShowSendLightNumTime;
                        State_Init.GetInstance().NextState = State_ShowSendLightNum.GetInstance();
                        HNLogger.Log("初始化游戏状态:送灯模式,显示当前轮数,剩余时间:" + HNSingleton<ReceiveData>.Instance.ShowSendLightNumTime);
                    }
                }
            }
            else//其他模式
            {

                // The other modes take the pointer position from byFinger[0].
                int toppostion = playstation.result.byFinger[0];
                State_Init.GetInstance().pointPosition = toppostion;
                // Normal and handsel rounds end with rotation, looking at the animal, moving it to
                // the centre and the animation, so each threshold adds one more phase plus a
                // 3-second margin. Example with ShowAinimation 5, MoveToCenterTime 2,
                // LookAtAnimalTime 2: 7 gives the animation with 7 s, 9 gives the move with 4 s,
                // 11 gives looking with 11 − 5 − 2 = 4 s.
                if (type == GameType.GS_CHILD_NORMAL || type == GameType.GS_CHILD_HANDSEL)
                {
                    if (totalremaintime <= HNSingleton<ReceiveData>.Instance.ShowAinimation + 3.0f)
                    {
                        State_Init.GetInstance().RemainderTime = totalremaintime;
                        State_Init.GetInstance().NextState = State_ShowAnimation.GetInstance();
                        HNLogger.Log("初始化游戏状态:正常模式,动物展示,剩余时间:" + totalremaintime);

                    }
                    else if (totalremaintime <= HNSingleton<ReceiveData>.Instance.ShowAinimation + HNSingleton<ReceiveData>.Instance.MoveToCenterTime + 3)
                    {
                        float time = totalremaintime - HNSingleton<ReceiveData>.Instance.ShowAinimation;
                        State_Init.GetInstance().RemainderTime = time;
                        State_Init.GetInstance().NextState = State_AnimalMove.GetInstance();
                        HNLogger.Log("初始化游戏状态:正常模式,动物移动,剩余时间:" + time);
                    }
                    else if (totalremaintime <= HNSingleton<ReceiveData>.Instance.ShowAinimation + HNSingleton<ReceiveData>.Instance.MoveToCenterTime + HNSingleton<ReceiveData>.Instance.LookAtAnimalTime + 3)
                    {
                        float time = totalremaintime - HNSingleton<ReceiveData>.Instance.ShowAinimation - HNSingleton<ReceiveData>.Instance.MoveToCenterTime;
                        State_Init.GetInstance().RemainderTime = time;
                        State_Init.GetInstance().NextState = State_LookAtAnimal.GetInstance();
                        HNLogger.Log("初始化游戏状态:正常模式,看向动物,剩余时间:" + time);
                    }
                    else
                    {
                        // Example with the same values and totalremaintime 20: 20 − 5 − 3 = 12,
                        // minus 2 for moving gives 10, minus 2 for looking gives 8 s of rotation.
                        // Each subtraction is skipped when time is not larger than that phase, so
                        // a positive time stays positive.
                        float time = totalremaintime - HNSingleton<ReceiveData>.Instance.ShowAinimation - 3.0f;
                        if (time > HNSingleton<ReceiveData>.Instance.MoveToCenterTime)
                            time -= HNSingleton<ReceiveData>.Instance.MoveToCenterTime;
                        if (time > HNSingleton<ReceiveData>.Instance.LookAtAnimalTime)
                            time -= HNSingleton<ReceiveData>.Instance.LookAtAnimalTime;
                        State_Init.GetInstance().RemainderTime = time;
                        State_Init.GetInstance().NextState = State_Rotate.GetInstance();
                        HNLogger.Log("初始化游戏状态:正常模式,旋转,剩余时间:" + time);
                    }
                }
                else if (type == GameType.GS_CHILD_BIG_FOUR || type == GameType.GS_CHILD_BIG_THREE)
                {

                    // Big three and big four have no move or look phases: only the animation,
                    // rotation with a 5-second margin, and before them the mode display for
                    // ShowGameTypeTime. Example with ShowAinimation 5 and RotationTime 10: 15
                    // resumes rotation with 10 s, and 25 shows the mode.
                    if (totalremaintime <= HNSingleton<ReceiveData>.Instance.ShowAinimation + 3.0f)
                    {
                        State_Init.GetInstance().RemainderTime = totalremaintime;
                        State_Init.GetInstance().NextState = State_ShowAnimation.GetInstance();
                        HNLogger.Log("初始化游戏状态:大三元大四喜模式,动物展示,剩余时间:" + totalremaintime);
                    }
                    else if (totalremaintime <= HNSingleton<ReceiveData>.Instance.ShowAinimation + HNSingleton<ReceiveData>.Instance.RotationTime + 5.0f)
                    {
                        float time = totalremaintime - HNSingleton<ReceiveData>.Instance.ShowAinimation;
                        State_Init.GetInstance().RemainderTime = time;
                        State_Init.GetInstance().NextState = State_Rotate.GetInstance();
                        HNLogger.Log("初始化游戏状态:大三元大四喜模式,转动,剩余时间:" + time);
                    }
                    else
                    {
                        State_Init.GetInstance().RemainderTime = HNSingleton<ReceiveData>.Instance.ShowGameTypeTime;
                        State_Init.GetInstance().NextState = State_ShowGameType.GetInstance();
                        HNLogger.Log("初始化游戏状态:大三元大四喜模式,显示模式动画,剩余时间:" + HNSingleton<ReceiveData>.Instance.ShowGameTypeTime);
                    }
                }
                else if (type == GameType.GS_CHILD_LINGHTNING)
                {
                    // Lightning stacks the animation, move, look and rotation phases, with the
                    // mode display before them when more time remains. Example with ShowAinimation
                    // 5, MoveToCenterTime 2, LookAtAnimalTime 2, RotationTime 10: 20 (at most 24)
                    // resumes rotation with 20 − 5 − 2 − 2 = 11 s.
                    if (totalremaintime <= HNSingleton<ReceiveData>.Instance.ShowAinimation + 3)
                    {
                        State_Init.GetInstance().RemainderTime = totalremaintime;
                        State_Init.GetInstance().NextState = State_ShowAnimation.GetInstance();
                        HNLogger.Log("初始化游戏状态:闪电模式,动物展示,剩余时间:" + totalremaintime);
                    }
                    else if (totalremaintime <= HNSingleton<ReceiveData>.Instance.ShowAinimation + HNSingleton<ReceiveData>.Instance.MoveToCenterTime + 3)
                    {
                        float time = totalremaintime - HNSingleton<ReceiveData>.Instance.ShowAinimation;
                        State_Init.GetInstance().RemainderTime = time;
                        State_Init.GetInstance().NextState = State_AnimalMove.GetInstance();
                        HNLogger.Log("初始化游戏状态:闪电模式,动物移动,剩余时间:" + time);
                    }
                    else if (totalremaintime <= HNSingleton<ReceiveData>.Instance.ShowAinimation + HNSingleton<ReceiveData>.Instance.MoveToCenterTime + HNSingleton<ReceiveData>.Instance.LookAtAnimalTime + 3)
                    {
                        float time = totalremaintime - HNSingleton<ReceiveData>.Instance.ShowAinimation - HNSingleton<ReceiveData>.Instance.MoveToCenterTime;
                        State_Init.GetInstance().RemainderTime = time;
                        State_Init.GetInstance().NextState = State_LookAtAnimal.GetInstance();
                        HNLogger.Log("初始化游戏状态:闪电模式,看向动物,剩余时间:" + time);
                    }
                    else if (totalremaintime <= HNSingleton<ReceiveData>.Instance.ShowAinimation + HNSingleton<ReceiveData>.Instance.MoveToCenterTime + HNSingleton<ReceiveData>.Instance.LookAtAnimalTime + HNSingleton<ReceiveData>.Instance.RotationTime + 5.0f)
                    {
                        float time = totalremaintime - HNSingleton<ReceiveData>.Instance.ShowAinimation - HNSingleton<ReceiveData>.Instance.MoveToCenterTime - HNSingleton<ReceiveData>.Instance.LookAtAnimalTime;
                        State_Init.GetInstance().RemainderTime = time;
                        State_Init.GetInstance().NextState = State_Rotate.GetInstance();
                        HNLogger.Log("初始化游戏状态:闪电模式,转动,剩余时间:" + time);
                    }
                    else
                    {
                        State_Init.GetInstance().RemainderTime = HNSingleton<ReceiveData>.Instance.ShowGameTypeTime;
                        State_Init.GetInstance().NextState = State_ShowGameType.GetInstance();
                        HNLogger.Log("初始化游戏状态:闪电模式,显示模式类型动画,剩余时间:" + HNSingleton<ReceiveData>.Instance.ShowGameTypeTime);
                    }
                }
            }
        }

        /// <summary>
        /// Stores the game state byte for InitGameState to read later; nothing else is done with it
        /// here.
        /// </summary>
        private void ProcessGameInfo(byte bGameStation, byte bWaitTime, byte bWatchOther, string noticeMessage)
        {
            HNSingleton<Datacinfig>.Instance.bgamestate = bGameStation;
            SeverGameState state = (SeverGameState)HNSingleton<Datacinfig>.Instance.bgamestate;
        }

        #endregion
        /// <summary>
        /// Clearing instance after the base teardown lets the next read of Instance construct a new
        /// table.
        /// </summary>
        public override void DestroySelf()
        {
            base.DestroySelf();
            instance = null;
        }

    }
}
