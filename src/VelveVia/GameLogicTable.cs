/*
 * Turns table-game network messages into client events and shared settings. The base class calls
 * dealGameStationResp with a snapshot when a player joins or reconnects, and InitGameState picks
 * its layout from GameStatus. It calls dealGameMessage for each live packet, which goes through
 * ProcessNotify to ProcessGameLogic. That method reads the assistant ID, converts the payload
 * bytes into the matching struct and raises an event on EventCenter. Some cases also write
 * GameConfig values first. Money and bet updates for other players raise no event. They are stored
 * in the public dictionaries and ID lists for other code to read.
 */
using System;
using System.Collections.Generic;
using GameAdapter;
using Tools;
using UnityEngine;
using VelveVia;
using ProtoType;
using Protocol;
using EventHandleModel;
using Common;

namespace VelveVia
{
    public class GameLogicTable : GameLogicBase
    {
        /// <summary>
        /// Lazily created singleton backing Instance; one table object serves the whole client.
        /// </summary>
        private static GameLogicTable instance;

        /// <summary>
        /// IDs in the order each user first sent an update; a user who updates again is not
        /// appended twice.
        /// </summary>
        public List<int> UpdateUserMoneyUserIDlist;
        public List<int> UpdateUserBetUserIDlist;

        /// <summary>
        /// Latest update per user ID. This class only adds or overwrites entries here and never
        /// removes them.
        /// </summary>
        public Dictionary<int, PlayerInfoData> UpdateUserMoneyDic;
        public Dictionary<int, CMD_S_UpdateBet> UpdateUserBetDic;

        private GameLogicTable(byte deskno, int maxplayers)
            : base(deskno, maxplayers)
        {
            // The local player's desk number and logical seat are passed to UpdateDeskSeat after
            // the collections are created.
            RoomInterface.RoomPlayer self = GetMySelfRoomPlayerInfo();

            Int64 money = self.Money;
            string nickName = self.NickName;
            int seat = self.LogicSeat;
            int deskNo = self.DeskNo;

            UpdateUserBetUserIDlist = new List<int>();
            UpdateUserMoneyUserIDlist = new List<int>();
            UpdateUserMoneyDic = new Dictionary<int, PlayerInfoData>();
            UpdateUserBetDic = new Dictionary<int, CMD_S_UpdateBet>();
            UpdateDeskSeat(deskNo, seat);
        }

        public static GameLogicTable Instance
        {
            get
            {
                if (instance == null)
                {
                    // The first access builds the table with desk 0 and 180 players; the
                    // constructor then moves it to the local player's own desk and seat.
                    instance = new GameLogicTable(0, 180);
                }
                return instance;
            }
        }

        protected override void dealGameStationResp(byte[] data)
        {
            // The base call runs first, so InitGameState switches on GameStatus as it stands after
            // the base has handled the snapshot.
            base.dealGameStationResp(data);
            InitGameState(data);
        }

        protected override void dealGameMessage(IProtocol package)
        {
            // The base class handles the packet first; this class then handles it as a game
            // message.
            base.dealGameMessage(package);
            this.ProcessNotify(package);
        }

        protected override void dealPlayerDataSelf(RoomInterface.RoomPlayer user)
        {

        }

        #region 消息处理
        public void ProcessNotify(IProtocol package)
        {
            byte[] data = package.GetData();
            // The assistant ID in the packet header picks the case in ProcessGameLogic; only the
            // payload and this ID are passed on.
            uint bAssistantID = ((INetHead)package).AssID;
            uint bHandleCode = ((INetHead)package).HandleCode;
            ProcessGameLogic(data, bAssistantID);
        }
        #endregion

        #region 游戏逻辑处理
        /// <summary>
        /// Each case follows the same pattern: a new struct instance supplies only its type to
        /// BytesToStruct, which returns the decoded copy, and the matching event is raised.
        /// Assistant IDs with no case are ignored.
        /// </summary>
        private void ProcessGameLogic(byte[] data, uint bAssistantID)
        {
            switch (bAssistantID)
            {
                case (uint)ProtoType.VelveViaAssistantID.ASS_GS_CHANGE_CHIP://更换筹码
                    {
                        GameHandoff gamHand = new GameHandoff();
                        gamHand = (GameHandoff)Tools.HNNetToolKit.Instance.BytesToStruct(data, gamHand.GetType());
                        // The new base chip value is stored before the event fires, so listeners
                        // reading GameConfig see it.
                        HNSingleton<GameConfig>.Instance.BetBaseNum = gamHand.iNoteNum;


                        GameChangeChipBack evt = new GameChangeChipBack(gamHand);
                        HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(evt);
                    }
                    break;
                case (uint)ProtoType.VelveViaAssistantID.ASS_GS_ADD_NOTE:  //下注筹码
                    {
                        GameXiaZhuRsp gameXiaZhu = new GameXiaZhuRsp();
                        gameXiaZhu = (GameXiaZhuRsp)Tools.HNNetToolKit.Instance.BytesToStruct(data, gameXiaZhu.GetType());
                        // 下注结果
                        bool isSelf = true;
                        GameXiaZhuResultBack evt = new GameXiaZhuResultBack(gameXiaZhu);
                        HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(evt);
                    }
                    break;
                case (uint)ProtoType.VelveViaAssistantID.ASS_GS_GAME_START:  //游戏开始
                    {
                        GameBeginStruct gameBegin = new GameBeginStruct();
                        gameBegin = (GameBeginStruct)Tools.HNNetToolKit.Instance.BytesToStruct(data, gameBegin.GetType());
                        // 游戏开始
                        GameBegin evt = new GameBegin(gameBegin);
                        HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(evt);


                    }
                    break;
                case (uint)ProtoType.VelveViaAssistantID.ASS_GS_NOTE_STATE://下注状态
                    {
                        GameNote gameXiaZhu = new GameNote();
                        gameXiaZhu = (GameNote)Tools.HNNetToolKit.Instance.BytesToStruct(data, gameXiaZhu.GetType());
                        // The betting-phase timer length is stored in GameConfig before GameXiaZhu
                        // fires.
                        HNSingleton<GameConfig>.Instance.TimerTotal = gameXiaZhu.itime;

                        GameXiaZhu evt = new GameXiaZhu(gameXiaZhu);
                        HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(evt);
                    }
                    break;
                case (uint)ProtoType.VelveViaAssistantID.ASS_GS_PLAY_STATE://开牌状态
                    {
                        GamePlay gameKaijiangIn = new GamePlay();
                        gameKaijiangIn = (GamePlay)Tools.HNNetToolKit.Instance.BytesToStruct(data, gameKaijiangIn.GetType());
                        GameStartPlay evt = new GameStartPlay(gameKaijiangIn);
                        HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(evt);
                    }
                    break;
                case (uint)ProtoType.VelveViaAssistantID.ASS_GS_PLAY_RESULT:  //开牌结果
                    {
                        GamePlayResult gameKaijiang = new GamePlayResult();
                        gameKaijiang = (GamePlayResult)Tools.HNNetToolKit.Instance.BytesToStruct(data, gameKaijiang.GetType());
                        GameShowResult evt = new GameShowResult(gameKaijiang);
                        HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(evt);
                    }
                    break;
                case (uint)ProtoType.VelveViaAssistantID.ASS_GS_FINISH://结算
                    {
                        GameEndMsg gameEndMSg = new GameEndMsg();
                        gameEndMSg = (GameEndMsg)Tools.HNNetToolKit.Instance.BytesToStruct(data, gameEndMSg.GetType());
                        GameEnd evt = new GameEnd(gameEndMSg);
                        HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(evt);
                    }
                    break;
                case (uint)ProtoType.VelveViaAssistantID.ASS_GS_SUPER_STATE:  //超级抢庄
                    {
                        SuperState type = new SuperState();
                        type = (SuperState)Tools.HNNetToolKit.Instance.BytesToStruct(data, type.GetType());
                        // Only a bEnable of exactly 1 turns super mode on; any other value, such
                        // as 0 or 2, turns it off.
                        HNSingleton<GameConfig>.Instance.IsSuper = type.bEnable == 1 ? true : false;
                        GameSuperState evt = new GameSuperState(type);
                        HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(evt);
                    }
                    break;
                case (uint)ProtoType.VelveViaAssistantID.ASS_GS_SUPER_SETTING:  //超级设定
                    {
                        SuperSetting setting = new SuperSetting();
                        setting = (SuperSetting)Tools.HNNetToolKit.Instance.BytesToStruct(data, setting.GetType());
                        GameSuperSetting evt = new GameSuperSetting(setting);
                        HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(evt);
                    }
                    break;
                case (uint)ProtoType.VelveViaAssistantID.ASSI_GS_UPDATE_POND://更新奖池
                    {
                        CMD_S_Pond bonus = new CMD_S_Pond();
                        bonus = (CMD_S_Pond)Tools.HNNetToolKit.Instance.BytesToStruct(data, bonus.GetType());
                        GameUpdatePondResult evt = new GameUpdatePondResult(bonus);
                        HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(evt);
                    }
                    break;
                case (uint)ProtoType.VelveViaAssistantID.ASSI_GS_POND_RANKLIST: //奖池排行榜
                    {
                        CMD_S_PondRankList rankListStrct = new CMD_S_PondRankList();
                        rankListStrct = (CMD_S_PondRankList)Tools.HNNetToolKit.Instance.BytesToStruct(data, rankListStrct.GetType());

                        // A rank-list entry with UserId 0 is dropped with no event.
                        if (rankListStrct.UserId == 0)
                        {
                            return;
                        }

                        GamePondRankListResult evt = new GamePondRankListResult(rankListStrct);
                        HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(evt);
                    }
                    break;
                case (uint)ProtoType.VelveViaAssistantID.ASSI_GS_USER_JOIN_GAME: //入场奖池
                    {
                        CMD_S_PondRankList mePondStruct = new CMD_S_PondRankList();
                        mePondStruct = (CMD_S_PondRankList)Tools.HNNetToolKit.Instance.BytesToStruct(data, mePondStruct.GetType());
                        // As with the rank list, UserId 0 ends handling without raising
                        // GameUserJionResult.
                        if (mePondStruct.UserId == 0)
                        {
                            return;
                        }
                        GameUserJionResult evt = new GameUserJionResult(mePondStruct);
                        HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(evt);
                    }
                    break;
                case (uint)ProtoType.VelveViaAssistantID.ASSI_GS_UPDATE_USER_MONEY:   //更新玩家金币
                    {
                        CMD_S_UpdateMoney updateUserMoney = new CMD_S_UpdateMoney();
                        updateUserMoney = (CMD_S_UpdateMoney)Tools.HNNetToolKit.Instance.BytesToStruct(data, updateUserMoney.GetType());
                        // Updates with UserId 0 or the local player's own ID are skipped, so the
                        // buffer only holds other players.
                        if (updateUserMoney.UserId == 0 || updateUserMoney.UserId == myInfo.UserID)
                        {
                            return;
                        }

                        PlayerInfoData tempData = new PlayerInfoData();
                        tempData.userID = updateUserMoney.UserId;
                        tempData.money = updateUserMoney.iUserMoney;
                        // An example: user 42 sends twice. The first message adds 42 to both the
                        // dictionary and the list. The second message only replaces the dictionary
                        // value, so the list still holds 42 once.
                        if (UpdateUserMoneyDic.ContainsKey(updateUserMoney.UserId))
                        {
                            UpdateUserMoneyDic[updateUserMoney.UserId] = tempData;
                        }
                        else
                        {
                            UpdateUserMoneyDic.Add(updateUserMoney.UserId, tempData);
                            UpdateUserMoneyUserIDlist.Add(updateUserMoney.UserId);
                        }
                    }
                    break;
                case (uint)ProtoType.VelveViaAssistantID.ASSI_GS_UPDATE_USER_BET:     //更新玩家下注
                    {
                        CMD_S_UpdateBet updateUserBet = new CMD_S_UpdateBet();
                        updateUserBet = (CMD_S_UpdateBet)Tools.HNNetToolKit.Instance.BytesToStruct(data, updateUserBet.GetType());
                        if (updateUserBet.UserId == 0 || updateUserBet.UserId == myInfo.UserID)
                        {
                            return;
                        }
                        // This uses the same buffer rule as money updates, but stores the decoded
                        // CMD_S_UpdateBet itself rather than a copy converted to PlayerInfoData.
                        if (UpdateUserBetDic.ContainsKey(updateUserBet.UserId))
                        {
                            UpdateUserBetDic[updateUserBet.UserId] = updateUserBet;
                        }
                        else
                        {
                            UpdateUserBetDic.Add(updateUserBet.UserId, updateUserBet);
                            UpdateUserBetUserIDlist.Add(updateUserBet.UserId);
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// GameStatus decides how the snapshot bytes are read. GS_WAIT_SETGAME and GS_XIAZHU both
        /// use the waiting layout. GS_XIAZHU_FINISH and GS_KAIJIANG both use the draw layout.
        /// GS_PAUSE and unknown states raise nothing.
        /// </summary>
        public void InitGameState(byte[] data)
        {
            switch ((GameState)this.GameStatus)
            {
                case GameState.GS_WAIT_SETGAME:
                    GameStation_Waite wait = new GameStation_Waite();
                    wait = (GameStation_Waite)Tools.HNNetToolKit.Instance.BytesToStruct(data, wait.GetType());

                    GameStationWait wtEvt = new GameStationWait(wait);
                    HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(wtEvt);
                    break;
                case GameState.GS_XIAZHU:
                    GameStation_Waite xiazhu = new GameStation_Waite();
                    xiazhu = (GameStation_Waite)Tools.HNNetToolKit.Instance.BytesToStruct(data, xiazhu.GetType());
                    GameStationWait xiaZhuEvt = new GameStationWait(xiazhu);
                    HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(xiaZhuEvt);

                    break;
                case GameState.GS_XIAZHU_FINISH:
                    GameStation_KaiJiang finsh = new GameStation_KaiJiang();
                    finsh = (GameStation_KaiJiang)Tools.HNNetToolKit.Instance.BytesToStruct(data, finsh.GetType());

                    GameKaijiangIngState kjEvt = new GameKaijiangIngState(finsh);
                    HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(kjEvt);
                    break;
                case GameState.GS_KAIJIANG:
                    GameStation_KaiJiang kaijiangIn = new GameStation_KaiJiang();
                    kaijiangIn = (GameStation_KaiJiang)Tools.HNNetToolKit.Instance.BytesToStruct(data, kaijiangIn.GetType());

                    GameKaijiangIngState kjinEvt = new GameKaijiangIngState(kaijiangIn);
                    HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(kjinEvt);
                    break;
                case GameState.GS_GAME_FINISH:
                    GameStation_GameFinish gameState = new GameStation_GameFinish();
                    gameState = (GameStation_GameFinish)Tools.HNNetToolKit.Instance.BytesToStruct(data, gameState.GetType());

                    GameFinishState finshEvt = new GameFinishState(gameState);
                    HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(finshEvt);
                    break;
                case GameState.GS_PAUSE:
                    break;
                default:
                    break;
            }
        }
        #endregion
    }
}
