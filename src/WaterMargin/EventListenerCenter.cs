/*
 * Receives server game events and applies them to the shared GameConfig, the number displays and
 * the reel and panel controllers. Listeners are added in Awake and removed in OnDestroy with the
 * same handlers, so they stay registered only while this object exists. Handlers cast the event to
 * its concrete type, copy money, bet and win fields into GameConfig, then refresh the displays by
 * index through ImageUIManager: 0 money, 1 total bet, 2 base bet, 3 win. Round start resets the
 * bet to the minimum and the state to WAIT, and clears changeState so the button scripts refresh
 * on the next frame.
 */
using UnityEngine;
using Tools;

namespace WaterMargin
{
    public class EventListenerCenter : MonoBehaviour
    {
        /// <summary>
        /// Set by InitGame to whether iWinMoney was above zero when the round began; reset to false
        /// at each round start.
        /// </summary>
        public bool IsBeginGameWithWin;
        void Awake()
        {
            AddListeners();
        }

        void AddListeners()
        {
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.AddEventListener(GameEventID.Game_AddScoreResult, BetResult);
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.AddEventListener(GameEventID.Game_WinScoreResult, GetWinResult);
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.AddEventListener(GameEventID.Game_Start_BiBei, GetBiBeiResult);
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.AddEventListener(GameEventID.Game_Begin, GameBeginFun);
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.AddEventListener(GameEventID.Game_agree, GameAgree);
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.AddEventListener(GameEventID.Game_RollResultBack, GameResultFun);
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.AddEventListener(HallEvent.HNHallEventID.NotifyCallGameQuit, QuitGameEventResult);
        }

        void OnDestroy()
        {
            RemoveListeners();
        }
        void RemoveListeners()
        {
            // If the event center singleton is already gone, nothing is left to unregister.
            if (HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance == null)
                return;
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.RemoveEventListener(GameEventID.Game_AddScoreResult, BetResult);
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.RemoveEventListener(GameEventID.Game_WinScoreResult, GetWinResult);
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.RemoveEventListener(GameEventID.Game_Start_BiBei, GetBiBeiResult);
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.RemoveEventListener(GameEventID.Game_Begin, GameBeginFun);
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.RemoveEventListener(GameEventID.Game_agree, GameAgree);
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.RemoveEventListener(GameEventID.Game_RollResultBack, GameResultFun);
            HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.RemoveEventListener(HallEvent.HNHallEventID.NotifyCallGameQuit, QuitGameEventResult);
        }
        /// <summary>
        /// 加注
        /// </summary>
        /// <param name="evt"></param>
        void BetResult(EventHandleModel.IEvent evt)
        {
            GameAddScoreResult gameAddScoreResult = evt as GameAddScoreResult;
            // The requested base bet times the line count must not exceed current money; for
            // example base 10 on 9 lines needs at least 90. On a shortfall a message is shown and
            // the old bet stays.
            if (GameConfig.Instance.iMoney < (gameAddScoreResult.data.iAddScore * GameConfig.Instance.BetLineNum))
            {
                PopMessageView.Instance.ShowPopMessage("金币不足！");
                return;
            }
            GameConfig.Instance.BetBaseNum = gameAddScoreResult.data.iAddScore;
            // The total bet is always the base bet times the line count.
            GameConfig.Instance.BetNum = GameConfig.Instance.BetBaseNum * GameConfig.Instance.BetLineNum;
            GameConfig.Instance.iMoney = gameAddScoreResult.data.iUserScore;
            ImageUIManager.RefreshNumber(GameUI.Instance.imageUiInfo, 2, GameConfig.Instance.BetBaseNum);
            ImageUIManager.RefreshNumber(GameUI.Instance.imageUiInfo, 1, GameConfig.Instance.BetNum);
        }
        /// <summary>
        /// 取得中奖
        /// </summary>
        /// <param name="evt"></param>
        void GetWinResult(EventHandleModel.IEvent evt)
        {
            // The score sound plays before the new win and money values are stored and the win
            // panel is shown.
            MarginAudioManager.PlayAudioClip(GameConfig.AudioType.GetScore);

            GameWinScoreResult gameWinScoreResult = evt as GameWinScoreResult;
            GameConfig.Instance.iWinMoney = gameWinScoreResult.data.iWinScore;
            GameConfig.Instance.iMoney = gameWinScoreResult.data.i64UserMoney;

            ImageUIManager.RefreshNumber(GameUI.Instance.imageUiInfo, 3, GameConfig.Instance.iWinMoney);
            WinPanelControl.instance.ShowWinPanel();
        }
        /// <summary>
        /// 开始游戏
        /// </summary>
        /// <param name="evt"> 传递参数。 </param>
        void GameBeginFun(EventHandleModel.IEvent evt)
        {
            GameBegin gameBegin = evt as GameBegin;
            // 开始
            InitGame();
        }

        void InitGame()
        {
            IsBeginGameWithWin = false;
            // A negative win amount skips the reset entirely; zero or more resets, and a positive
            // amount is also recorded in IsBeginGameWithWin.
            if (GameConfig.Instance.iWinMoney >= 0)
            {
                if (GameConfig.Instance.iWinMoney > 0)
                    IsBeginGameWithWin = true;
                InitData();
            }
        }
        public void InitData()
        {
            GameConfig.Instance.iWinMoney = 0;
            // The bet falls back to the minimum at every round start.
            GameConfig.Instance.BetBaseNum = GameConfig.Instance.BetMinNum;
            GameConfig.Instance.BetNum = GameConfig.Instance.BetMinNum * GameConfig.Instance.BetLineNum;

            ImageUIManager.RefreshNumber(GameUI.Instance.imageUiInfo, 2, GameConfig.Instance.BetBaseNum);
            ImageUIManager.RefreshNumber(GameUI.Instance.imageUiInfo, 3, GameConfig.Instance.iWinMoney);
            ImageUIManager.RefreshNumber(GameUI.Instance.imageUiInfo, 0, GameConfig.Instance.iMoney);
            ImageUIManager.RefreshNumber(GameUI.Instance.imageUiInfo, 1, GameConfig.Instance.BetNum);

            // Auto play is switched off at round start, and the start and auto buttons are shown
            // again.
            if (GameConfig.Instance.IsAuto)
            {
                GameConfig.Instance.IsAuto = false;
                ButtonUIManager.SetButtonState(GameUI.Instance.buttonUiInfo, true, true);
            }
            if (GameConfig.Instance.GameState == GameConfig.State.IntoGame)
            {
                GameConfig.Instance.isMary = -1;
            }
            if (GameConfig.Instance.GameState == GameConfig.State.Turning ||
            GameConfig.Instance.GameState == GameConfig.State.ShowResult)
            {
                // A round still spinning or showing its result has its reel items reset before the
                // state moves on.
                TurnControl.instance.ResetTurnItem();
            }

            GameConfig.Instance.GameState = GameConfig.State.WAIT;

            // Clearing changeState makes the next Update of the button scripts apply the WAIT
            // layout.
            GameConfig.Instance.changeState = false;
        }

        void SyncGameData()
        {
            // Skipped while BetBaseNum is zero; the value sent is the bet held before GameAgree
            // overwrites it with the minimum.
            if (GameConfig.Instance.BetBaseNum != 0)
            {
                CMD_CS_SyncGameData msg = default(CMD_CS_SyncGameData);
                msg.BetBaseNum = GameConfig.Instance.BetBaseNum;
                GameLogicTable.Instance.SendData((uint)SUB_C_MESSAGE.SUB_C_SYNC_GAME, msg);
            }

        }

        /// <summary>
        /// 玩家点击游戏开始
        /// </summary>
        void GameAgree(EventHandleModel.IEvent evt)
        {
            // The sync must run first, because the lines below replace the base bet with the
            // server minimum.
            SyncGameData();

            GameStationArgee gameStationArgee = evt as GameStationArgee;
            GameConfig.Instance.iMoney = gameStationArgee.data.i64UserMoney;
            GameConfig.Instance.BetMinNum = gameStationArgee.data.iBetMin;
            GameConfig.Instance.BetBaseNum = GameConfig.Instance.BetMinNum;
            GameConfig.Instance.BetLineNum = gameStationArgee.data.iLineCount;
            // For example a minimum of 5 on 9 lines gives a total bet of 45.
            GameConfig.Instance.BetNum = GameConfig.Instance.BetMinNum * GameConfig.Instance.BetLineNum;

            ImageUIManager.RefreshNumber(GameUI.Instance.imageUiInfo, 0, GameConfig.Instance.iMoney);
            ImageUIManager.RefreshNumber(GameUI.Instance.imageUiInfo, 1, GameConfig.Instance.BetNum);
            ImageUIManager.RefreshNumber(GameUI.Instance.imageUiInfo, 2, GameConfig.Instance.BetBaseNum);
            ImageUIManager.RefreshNumber(GameUI.Instance.imageUiInfo, 3, GameConfig.Instance.iWinMoney);
            ImageUIManager.RefreshLine(GameUI.Instance.imageUiInfo, 1, 0);
        }
        /// <summary>
        /// 游戏结果
        /// </summary>
        void GameResultFun(EventHandleModel.IEvent evt)
        {
            // Animators on all result images are stopped before the new result is applied.
            for (int i = 0; i < TurnControl.instance.resultImages.Length; i++)
            {
                TurnControl.instance.resultImages[i].GetComponent<Animator>().enabled = false;
            }

            GameRollResultBack gameRollResultBack = evt as GameRollResultBack;

            GameConfig.Instance.iMoney = gameRollResultBack.data.iUserScore;
            GameConfig.Instance.iWinMoney = gameRollResultBack.data.iWinScore;
            // Win type comes from the win to base-bet ratio; see GetWinType.
            GameConfig.Instance.iWinType = GetWinType(gameRollResultBack.data.iWinScore);
            ImageUIManager.RefreshNumber(GameUI.Instance.imageUiInfo, 0, GameConfig.Instance.iMoney);

            GameConfig.Instance.iTypeImgid = gameRollResultBack.data.iTypeImgid;
            // Result sprites are set from iTypeImgid before TurnControl starts playing the spin.
            ShowResult.instance.SetResultSprite();
            TurnControl.instance.Play();
        }
        /// <summary>
        /// 动画取得什么奖励等..
        /// </summary>
        /// <param name="WinScore"> 当前赢了多少钱 </param>
        int GetWinType(long WinScore)
        {
            // Integer ratio of win to base bet: below 20 gives 1, 20 up to 49 gives 2, 50 or more
            // gives 3. For example a win of 600 on base 10 is 60 times, type 3, and 150 on base 10
            // is 15 times, type 1.
            int Times = (int)WinScore / GameConfig.Instance.BetBaseNum;
            if (Times < 20) return 1;
            else if (Times >= 20 && Times < 50) return 2;
            else if (Times >= 50) return 3;
            else return 1;
        }

        /// <summary>
        /// 取得比倍开始数据
        /// </summary>
        void GetBiBeiResult(EventHandleModel.IEvent evt)
        {
            // The win panel is hidden before the double-up view opens with the history from the
            // event.
            WinPanelControl.instance.HideWinPanel();

            GameBiBeiStr gameBiBeiStr = evt as GameBiBeiStr;
            GameConfig.Instance.iHistory = gameBiBeiStr.data.iBiBeiData;
            BigOrSmallControl.instance.ShowSelf();
        }

        /// <summary>
        /// 当有玩家离开，确认退出时候，系统会发送这个消息给其他玩家
        /// </summary>
        /// <param name="evt"></param>
        void QuitGameEventResult(EventHandleModel.IEvent evt)
        {
            var quitHallEvt = evt as RoomInterface.NotifyCallGameQuitEvent;
            try
            {
                // Quits only when the event names this game's id on the current room connection;
                // quit notices for other games are ignored. If the check throws, the catch still
                // quits with the event's next state.
                if (quitHallEvt != null)
                {
                    if (quitHallEvt.GameNameID == ClientPlat.RoomSocket.Instance.ConnectDetail.nameId)
                    {
                        //确定离开游戏，回到大厅
                        QuitGame(quitHallEvt.NextState);
                    }
                }
            }
            catch (System.Exception)
            {
                QuitGame(quitHallEvt.NextState);
            }
        }
        /// <summary>
        /// 退出
        /// </summary>
        /// <param name="state">用户状态</param>
        void QuitGame(BLMGameRunState state)
        {
            // DestroyThisGame is handed to the room content as the callback, along with the
            // player's next run state.
            GameController.Instance.RoomContent.QuitPlayGame(DestroyThisGame, state);
        }
        /// <summary>
        /// 销毁对象
        /// </summary>
        void DestroyThisGame()
        {
            GameLogicTable.Instance.DestroySelf();
        }
    }
}
