/*
 * Keeps the client-side state of the slot round and of the other players at the table, driven by
 * EventCenter events raised from decoded server messages. Init registers eight handlers when the
 * object is constructed, and Dispose removes the same eight. Each handler copies incoming data
 * into the shared GameConfig singleton and into the view reached through GDController. Outgoing
 * requests (bet-multiple change, spin, multiple sync) are sent through GameLogicTable. BeginGame
 * checks the balance before calling RequestBeginGame, and the roll-result handler then starts the
 * wheel animation. Player joins, money changes and departures are mirrored in PlayerList and
 * playerID, then re-raised as view events.
 */
using EventHandleModel;
using HallEvent;
using System;
using System.Collections.Generic;
using Tools;
using UnityEngine;
using IEvent = EventHandleModel.IEvent;
namespace MoreWealthMoreLuck
{
    public class GDContent : MonoBehaviour
    {
        /// <summary>
        /// Keyed by user id and holding only other players, because the join handler skips the
        /// local user. playerID keeps the same ids in join order and is added to and removed from
        /// together with this dictionary.
        /// </summary>
        public Dictionary<int, PlayerInfoData> PlayerList;
        //玩家id链表
        public List<int> playerID;


        /// <summary>
        /// Listeners are registered as soon as an instance is built. Each instance therefore needs
        /// a matching Dispose call, or its handlers keep receiving events.
        /// </summary>
        public GDContent()
        {
            PlayerList = new Dictionary<int, PlayerInfoData>();
            playerID = new List<int>();
            Init();
        }

        public GDViewProperty view
        {
            get
            {
                // Resolved through the GDController singleton on every access. If no controller
                // exists yet, the getter creates one.
                return GDController.Instance.view;
            }
        }

        void Init()
        {
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(GameEventID.Game_RollResultBack, GameResultFun);
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(GameEventID.Game_Begin, GameBeginFun);
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(GameEventID.Game_agree, GameAgreeFun);
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(GameEventID.Game_PondRefresh, GamePondFun);
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(GameEventID.Game_AddBetResult, GameAddBetFun);
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(GameEventID.Game_UserJionResult, GameUserJoinFun);
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(HNHallEventID.Room_User_Up_Event, GameUserUpFun);
            HNBehaviourSingleton<EventCenter>.Instance.AddEventListener(GameEventID.Game_UpUserMoney, GameUpdateUserFun);
        }

        /// <summary>
        /// 每次添加给倍数
        /// </summary>
        /// <param name="iAdd"></param>
        public void RequestAddSingleBet(int iAdd)
        {
            CMD_C_ADD_BeiShu startGame = new CMD_C_ADD_BeiShu();
            startGame.iAdd = iAdd;
            // Only the increment is sent here. The resulting multiple and total bet come back as
            // Game_AddBetResult and are applied by GameAddBetFun.
            GameLogicTable.Instance.SendData(ProtocolID.ASS_S_MSG_ADD_BeiShu, startGame);
        }

        /// <summary>
        /// 发送摇奖请求
        /// </summary>
        /// <returns></returns>
        public void RequestBeginGame()
        {
            CMD_C_StartRoll startGame = new CMD_C_StartRoll();
            startGame.Byte = 1;
            GameLogicTable.Instance.SendData(ProtocolID.ASS_C_START_ROLL, startGame);
        }

        /// <summary>
        /// 开始新游戏
        /// </summary>
        public void BeginGame()
        {
            // The free-game counter drops on every spin while it is zero or more (3 becomes 2, 0
            // becomes -1). Negative values are left alone.
            if (view.FreeCounts >= 0) view.FreeCounts--;
            GoldenDragonAudioManager.instance.PlayBeginAudio();
            // The previous win is cleared from both config and view before the funds check, so it
            // is cleared even when the spin is refused.
            if (GameConfig.Instance.iWinMoney != 0)
            {

                GameConfig.Instance.iWinMoney = 0;
                view.WinScore = 0;
            }
            // The spin is refused when the balance is below the total bet. For example, iMoney 40
            // with BetNum 50 shows the pop-up and sends no request.
            if (GameConfig.Instance.iMoney < GameConfig.Instance.BetNum)
            {
                PopMessageView.Instance.ShowPopMessage("金币不足,请返回大厅充值!");
                return;
            }


            RequestBeginGame();


        }

        /// <summary>
        /// 游戏结果
        /// </summary>
        /// <param name="evt"></param>
        void GameResultFun(IEvent evt)
        {
            //赋值
            GameRollResultBack CMD_Result = evt as GameRollResultBack;
            // All result fields go into GameConfig before the view and the wheel animation below
            // run.
            GameConfig.Instance.iFreeGames = CMD_Result.data.iFreeGames;
            GameConfig.Instance.iMoney = CMD_Result.data.lUserMoney;
            GameConfig.Instance.iEndLines = CMD_Result.data.iLine;
            GameConfig.Instance.iWinType = CMD_Result.data.iWinType;
            GameConfig.Instance.iWinMoney = CMD_Result.data.iWinMoney;
            GameConfig.Instance.iWinPond = CMD_Result.data.i64WinPond;
            GameConfig.Instance.iTypeImgid = CMD_Result.data.iTypeImgid;
            GameConfig.Instance.iHitImg = CMD_Result.data.iHitImgid;
            GameConfig.Instance.ExtraAward = CMD_Result.data.ExtraAward;
            view.UserMoney = CMD_Result.data.lUserMoney;
            // A TotalFreeCounts of zero is taken as unset, so the server's count is copied in.
            // Otherwise it grows only by the newly awarded games. For example, TotalFreeCounts 5,
            // FreeCounts 2 and iFreeGames 6 add 4, giving 9.
            if (view.TotalFreeCounts == 0)
            {
                view.TotalFreeCounts = CMD_Result.data.iFreeGames;
            }
            else if (CMD_Result.data.iFreeGames > 0 && CMD_Result.data.iFreeGames > view.FreeCounts)
            {
                //TotalFreeCount为已用的免费次数
                view.TotalFreeCounts += (CMD_Result.data.iFreeGames - view.FreeCounts);
            }
            // Result sprites are set before turnControl.Play starts the wheel animation.
            GDController.Instance.showTurnResult.SetResultSprite();
            GDController.Instance.turnControl.Play();//开始转动轮子

        }
        /// <summary>
        /// 游戏开始
        /// </summary>
        /// <param name="evt"></param>
        void GameBeginFun(IEvent evt)
        {
            // The event is only cast here; the game-begin message has no effect on state.
            GameBegin gb = evt as GameBegin;

        }
        /// <summary>
        /// 游戏进入
        /// </summary>
        /// <param name="evt"></param>
        void GameAgreeFun(IEvent evt)
        {
            // Runs before the station data below is applied. It sends the BetMultiple already held
            // in GameConfig, and nothing when that is still 0.
            SyncGameData();

            GameStationArgee gbrb = evt as GameStationArgee;
            GameConfig.Instance.iMoney = gbrb.data.i64UserMoney;
            GameConfig.Instance.GameState = 1;
            GameConfig.Instance.BetLineNum = gbrb.data.iLineCount;
            GameConfig.Instance.iPond = gbrb.data.i64Pond;
            GameConfig.Instance.BetMultiple = gbrb.data.iMultiple;
            GameConfig.Instance.BetBaseNum = gbrb.data.iBaseMultipler;
            view.CurrentPond = gbrb.data.i64Pond;
            view.BetSingleRate = gbrb.data.iMultiple;
            // Total rate is multiple × lines × base multiplier; for example 2 × 9 × 10 gives 180.
            view.BetTotalRate = gbrb.data.iMultiple * gbrb.data.iLineCount * gbrb.data.iBaseMultipler;
            view.UserMoney = gbrb.data.i64UserMoney;
            view.Lines = gbrb.data.iLineCount;
        }

        /// <summary>
        /// 同步倍数设置
        /// </summary>
        void SyncGameData()
        {
            if (GameConfig.Instance.BetMultiple != 0)
            {
                CMD_C_SyncGameData sgd = new CMD_C_SyncGameData();
                sgd.iBaseMultipler = GameConfig.Instance.BetMultiple;

                GameLogicTable.Instance.SendData(ProtocolID.ASS_C_SYNC_GAMEDATA, sgd);
            }
        }
        void GamePondFun(IEvent evt)
        {
            GamePondResult g = evt as GamePondResult;
            // An iPond of zero counts as no value yet, so the first pond is shown directly. Later
            // values raise CVUpdatePondResult with the new and old pond. The old value is read
            // before it is overwritten on the next line.
            if (GameConfig.Instance.iPond == 0)
            {
                GameConfig.Instance.iPond = g.data.i64Pond;
                view.CurrentPond = g.data.i64Pond;
            }
            else
            {
                HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(new CVUpdatePondResult(g.data.i64Pond, GameConfig.Instance.iPond));
                GameConfig.Instance.iPond = g.data.i64Pond;
            }

        }
        void GameAddBetFun(IEvent evt)
        {
            GameAddBetResult g = evt as GameAddBetResult;
            GameConfig.Instance.BetMultiple = g.data.curBeiShu;
            // The server's scrollScore becomes BetNum, which is the amount BeginGame compares with
            // the balance.
            GameConfig.Instance.BetNum = g.data.scrollScore;
            view.BetSingleRate = g.data.curBeiShu;
            view.BetTotalRate = g.data.scrollScore;
        }
        void GameUserJoinFun(IEvent evt)
        {
            GameUserJoinResult g = evt as GameUserJoinResult;
            PlayerInfoData PID = new PlayerInfoData();
            // Joins of the local user and of already known ids are ignored, so a repeated join
            // adds no duplicate and raises no second event.
            if (g.data.userId == GameLogicTable.Instance.myInfo.UserID)
            {
                return;
            }
            if (PlayerList.ContainsKey(g.data.userId))
            {
                return;
            }
            PID.userID = g.data.userId;
            PID.logoID = g.data.logoID;
            PID.menberValue = g.data.memberValue;

            // The name arrives as an sbyte array and is turned into a string by HNNetToolKit.
            PID.nickName = HNNetToolKit.Instance.SbyteArrayToString(g.data.szName);
            PID.money = g.data.i64Money;
            PlayerList.Add(g.data.userId, PID);
            playerID.Add(g.data.userId);
            HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(new CVAddPlayerResult(PID));
        }
        void GameUpdateUserFun(IEvent evt)
        {
            GameUpdateUserMoneyResult g = evt as GameUpdateUserMoneyResult;
            PlayerInfoData PID = new PlayerInfoData();
            if (g.data.userId == GameLogicTable.Instance.myInfo.UserID)
            {
                return;
            }
            // Money updates for players not in PlayerList are dropped.
            if (!PlayerList.ContainsKey(g.data.userId))
            {
                return;
            }
            PID.userID = g.data.userId;
            PID.money = g.data.i64Money;
            long tem = 0;
            // Difference between the new and the stored balance. For example, stored 1000 and new
            // 1500 give 500. A zero difference raises no event and leaves the entry untouched.
            tem = g.data.i64Money - PlayerList[g.data.userId].money;
            if (tem == 0)
                return;
            // Only the stored entry is updated and passed on; the PID built above is not used for
            // it.
            PlayerList[g.data.userId].money = g.data.i64Money;
            HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(new CVUpdateUserMoneyResult(g.data.userId, PlayerList[g.data.userId], tem));
        }

        void GameUserUpFun(IEvent evt)
        {
            HNRoomUserUpEvent g = evt as HNRoomUserUpEvent;
            // Unknown ids are ignored. A known player is removed from both collections before the
            // view is told.
            if (!PlayerList.ContainsKey(g.UserID))
            {
                return;
            }
            PlayerList.Remove(g.UserID);
            playerID.Remove(g.UserID);
            HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(new CVRemovePlayerResult(g.UserID));
        }

        public void Dispose()
        {
            //内存泄漏
            if (HNBehaviourSingleton<EventCenter>.Instance == null)
            {
                return;
            }
            HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(GameEventID.Game_RollResultBack, GameResultFun);
            HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(GameEventID.Game_Begin, GameBeginFun);
            HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(GameEventID.Game_agree, GameAgreeFun);
            HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(GameEventID.Game_PondRefresh, GamePondFun);
            HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(GameEventID.Game_AddBetResult, GameAddBetFun);
            HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(GameEventID.Game_UserJionResult, GameUserJoinFun);
            HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(HNHallEventID.Room_User_Up_Event, GameUserUpFun);
            HNBehaviourSingleton<EventCenter>.Instance.RemoveEventListener(GameEventID.Game_UpUserMoney, GameUpdateUserFun);
        }

    }
}
