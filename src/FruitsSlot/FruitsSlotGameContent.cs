/*
 * Connects server results to shared game state. It subscribes to the game-station, pond,
 * bet-change, max-bet and game-begin events. Each handler writes the server's values into the
 * GameConfig singleton and mirrors them into _userInfo, which is the controller's shared
 * ViewProperty. Outgoing requests for a bet change, max bet, spin or resync go through
 * GameLogicTable.SendData. Bet changes are refused locally while free spins remain.
 */
using UnityEngine;
using Tools;
using RoomInterface;
using GameAdapter;
using Common;
using EventHandleModel;

namespace FruitsSlot
{
    /// <summary>
    /// content 实际数据处理
    /// 
    /// </summary>
    public class FruitsSlotGameContent : ContentBase
    {
        /// <summary>
        /// Fetched from the controller the first time it is needed, then reused.
        /// </summary>
        FruitsSlotGameView fruitsSlotGameView;

        protected override void Init()
        {
            base.Init();
            // If reading the controller's UserInfo throws NullReferenceException, this empty
            // ViewProperty stays in use.
            _userInfo = new ViewProperty();

            try
            {
                _userInfo = FruitsSlotGameController.Instance.UserInfo;
            }
            catch (System.NullReferenceException)
            {
                Debug.Log("ColorfulGameController is null!");
            }
        }

        protected override void AddEventListenerFuc()
        {
            base.AddEventListenerFuc();

            AddEventListener(GameEventID.Game_agree, GameStationResult);              //游戏场景数据
            AddEventListener(GameEventID.Game_PondResult, GamePondRefreshResult);        //奖池刷新
            AddEventListener(GameEventID.Game_AddScoreResult, GameBetResultFuc);        //增减倍率
            AddEventListener(GameEventID.Game_MaxBetResult, GameMostBetResultFuc);      //最大倍率
            AddEventListener(GameEventID.Game_Begin, GameBeginFun);                 //开始游戏
        }

        protected override void RemoveEventListenerFuc()
        {
            base.RemoveEventListenerFuc();

            RemoveEventListener(GameEventID.Game_agree, GameStationResult);          
            RemoveEventListener(GameEventID.Game_PondResult, GamePondRefreshResult); 
            RemoveEventListener(GameEventID.Game_AddScoreResult, GameBetResultFuc); 
            RemoveEventListener(GameEventID.Game_MaxBetResult, GameMostBetResultFuc);  
            RemoveEventListener(GameEventID.Game_Begin, GameBeginFun);                
        }

        public void RequestSingleBet(byte betType)
        {
            // Any remaining free spin blocks a bet change before anything is sent.
            if (HNSingleton<GameConfig>.Instance.freeCount > 0)
            {
                PopMessageView.Instance.ShowPopMessage("您拥有免费次数，不能进行切注！", 3);
                return;
            }
            CMD_S_AddScore param = new CMD_S_AddScore();
            // The desk station in these requests is always 1.
            param.byDeskStation = (byte)1;
            // BetView passes 0 to lower the multiple and 1 to raise it.
            param.isEnough = betType;
            GameLogicTable.Instance.SendData(ProtocolID.ASS_C_ADD_NOTE, param);
        }

        public void RequestMostBet()
        {
            //如果有免费次数,不能进行最大投注
            if(HNSingleton<GameConfig>.Instance.freeCount > 0)
            {
                PopMessageView.Instance.ShowPopMessage("您拥有免费次数，不能设置最大投注！", 3);
                return;
            }

            CMD_C_MaxBet param = new CMD_C_MaxBet();
            param.byDeskStation = (byte)1;
            GameLogicTable.Instance.SendData(ProtocolID.ASS_C_MAX_BET);
        }

        public void RequstGameBgein()
        {
            CMD_C_StartRoll param = new CMD_C_StartRoll();

            // A paid spin needs money of at least multiple × lines. For example, a multiple of 10
            // with 9 lines needs 90, so money of 80 is refused. A free spin skips this check.
            if (HNSingleton<GameConfig>.Instance.iMoney < HNSingleton<GameConfig>.Instance.BetMultiple * HNSingleton<GameConfig>.Instance.BetLineNum && HNSingleton<GameConfig>.Instance.freeCount <= 0)
            {
                PopMessageView.Instance.ShowPopMessage("金币不足，请返回大厅充值！");
                // When money runs out in auto play, auto play is turned off and the view's buttons
                // are enabled again.
                if (HNSingleton<GameConfig>.Instance.IsAuto)
                {
                    HNSingleton<GameConfig>.Instance.IsAuto = false;
                    if (fruitsSlotGameView == null)
                    {
                        fruitsSlotGameView = FruitsSlotGameController.Instance.GetViewPage<FruitsSlotGameView>(PageEnum.FruitsSlotGameView);
                    }
                    fruitsSlotGameView.SetButton(true);
                }
                return;
            }

            if (HNSingleton<GameConfig>.Instance.freeCount > 0)
            {
                // A free spin is used up here, before the request is sent. _freeTime mirrors the
                // new count, while -1 marks a paid spin.
                HNSingleton<GameConfig>.Instance.freeCount--;
                _userInfo._freeTime = HNSingleton<GameConfig>.Instance.freeCount;
            }
            else
            {
                _userInfo._freeTime = -1;
            }
            // Clears the previous round's total win before the new spin.
            _userInfo._totalWinMoney = 0;

            param.byDeskStation = (byte)1;
            // The request carries the current line count and multiple from GameConfig.
            param.LineNum = HNSingleton<GameConfig>.Instance.BetLineNum;
            param.Straightbet = HNSingleton<GameConfig>.Instance.BetMultiple;

            GameLogicTable.Instance.SendData(ProtocolID.ASS_C_START_ROLL, param);
            Debug.Log("Send！");
        }

        /// <summary>
        /// 游戏数据数据处理
        /// </summary>
        private void GameStationResult(IEvent evt) {
            GameStationArgee gameStation = (GameStationArgee)evt;

            // The sync request goes out before the new line and multiple values are stored: it sends
            // the multiple kept from before a reconnect (leaving clears GameConfig), when non-zero.
            SyncGameData();

            //获取线数
            HNSingleton<GameConfig>.Instance.BetLineNum = gameStation.data.iLineCount;
            //获取倍率  
            HNSingleton<GameConfig>.Instance.BetMultiple = gameStation.data.iBetBaseMoney;
            //玛丽的需要图片数


            HNSingleton<GameConfig>.Instance.maryItemImgNum = gameStation.data.iMaLi;
            //玛丽的倍率
            HNSingleton<GameConfig>.Instance.maryRate = gameStation.data.iMaLiRate;
            //玩家金币数量
            HNSingleton<GameConfig>.Instance.iMoney = gameStation.data.i64UserMoney;

            // Mirrors the freshly stored GameConfig values into the shared view data.
            _userInfo._singleBet = HNSingleton<GameConfig>.Instance.BetMultiple;
            _userInfo._userMoney = HNSingleton<GameConfig>.Instance.iMoney;

            // Runs after GameConfig is filled, so LittleView initialises from the new values.
            LittleView.Instance.InitData();
        }


        /// <summary>
        /// 奖池处理
        /// </summary>
        private void GamePondRefreshResult(IEvent evt) {
            GamePondResult gamePondResult = (GamePondResult)evt;
            //原始jackpot
            long targetJackpot = HNSingleton<GameConfig>.Instance.iPond;
            //当前jackpot
            long currentJackpot = gamePondResult.data.i64Pond;
            // The new pond is stored before the view refresh.
            HNSingleton<GameConfig>.Instance.iPond = gamePondResult.data.i64Pond;


            //奖池变动  PS:有可能会播放奖池图片动画，在奖池刷新回调里添加
            if (fruitsSlotGameView == null)
            {
                // Fetched on first use and cached.
                fruitsSlotGameView = FruitsSlotGameController.Instance.GetViewPage<FruitsSlotGameView>(PageEnum.FruitsSlotGameView);
            }
            fruitsSlotGameView.RefrePond(currentJackpot,targetJackpot);
        }

        /// <summary>
        /// 最大倍率处理
        /// </summary>
        private void GameMostBetResultFuc(IEvent evt) {
            GameMaxBetResult gameMaxResult = (GameMaxBetResult)evt;
            int tempBetMultiple = gameMaxResult.data.iBetMoney;
            //越界判断
            if (HNSingleton<GameConfig>.Instance.iMoney < tempBetMultiple * HNSingleton<GameConfig>.Instance.BetLineNum)
            {
                PopMessageView.Instance.ShowPopMessage("金币不足！", 1, Color.red);
                return;
            }
            HNSingleton<GameConfig>.Instance.BetMultiple = tempBetMultiple;
            HNSingleton<GameConfig>.Instance.BetLineNum = gameMaxResult.data.iLineCount;

            _userInfo._singleBet = HNSingleton<GameConfig>.Instance.BetMultiple;
        }

        /// <summary>
        /// 倍率增减处理
        /// </summary>
        private void GameBetResultFuc(IEvent evt) {
            GameAddScoreResult gameAddScoreResult = (GameAddScoreResult)evt;
            // An isEnough of 0 from the server means the change was refused, and the multiple is
            // left as it was.
            if (gameAddScoreResult.data.isEnough == 0)
            {
                PopMessageView.Instance.ShowPopMessage("金币不足！", 1, Color.red);
                return;
            }

            // The server's reply carries the new multiple in iAddScore.
            HNSingleton<GameConfig>.Instance.BetMultiple = gameAddScoreResult.data.iAddScore;

            _userInfo._singleBet = HNSingleton<GameConfig>.Instance.BetMultiple;
        }


        /// <summary>
        /// 开始游戏处理
        /// </summary>
        private void GameBeginFun(IEvent evt)
        {
            // Clears the win total, both in GameConfig and in the view data.
            HNSingleton<GameConfig>.Instance.iWinMoney = 0;
            _userInfo._totalWinMoney = HNSingleton<GameConfig>.Instance.iWinMoney;

            // Every game begin turns auto play off and enables the view's buttons again.
            if (HNSingleton<GameConfig>.Instance.IsAuto)
            {
                HNSingleton<GameConfig>.Instance.IsAuto = false;
                if (fruitsSlotGameView == null)
                {
                    fruitsSlotGameView = FruitsSlotGameController.Instance.GetViewPage<FruitsSlotGameView>(PageEnum.FruitsSlotGameView);
                }
                fruitsSlotGameView.SetButton(true);
            }
            //玛丽状态关闭
            if (HNSingleton<GameConfig>.Instance.GameState == (int)FruitsSlotEnum.GameState.MaryGame)
            {
                // Leaving the Mary state clears the isMary flag and closes its panel.
                HNSingleton<GameConfig>.Instance.isMary = 0;
      
               LittleView.Instance.CloseMaryPanel();
            }
            //奖池开始比赛，标志重置
            if(HNSingleton<GameConfig>.Instance.isPond == 1)
            {
                // Clears the isPond flag if it was set.
                HNSingleton<GameConfig>.Instance.isPond = 0;
             
            }
            if (HNSingleton<GameConfig>.Instance.GameState == (int)FruitsSlotEnum.GameState.RollScroll) {
                // Reels still turning from the previous round are stopped before the state
                // changes.
                FruitsSlotGameController.Instance.GetViewPage<GamePlayView>(PageEnum.GamePlayView).StopTurn();
            }
            // Setting GameBegin and clearing changeState together makes BetView.Update apply the
            // betting-state buttons on its next frame.
            HNSingleton<GameConfig>.Instance.GameState = (int)FruitsSlotEnum.GameState.GameBegin;
            HNSingleton<GameConfig>.Instance.changeState = false;
        }

        /// <summary>
        /// 断线重连后的游戏同步
        /// </summary>
        public void SyncGameData()
        {
            //获取图标数据
            if (HNSingleton<GameConfig>.Instance.BetMultiple != 0)
            {
                // Sent only when a non-zero multiple is held, and it carries only that multiple.
                CMD_CS_SyncData param = new CMD_CS_SyncData();
                param.iBetBaseMoney = HNSingleton<GameConfig>.Instance.BetMultiple;
                GameLogicTable.Instance.SendData(ProtocolID.ASS_C_SYNC_GAMEDATA, param);
            }
        }

        public override void Dispose()
        {
            base.Dispose();
        }
    }
}
