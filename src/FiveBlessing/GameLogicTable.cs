/*
 * A singleton that turns this game's raw server messages into events. The base class calls
 * dealGameMessage for game packets and dealGameStationResp for the initial station data.
 * ProcessGameLogic switches on the packet's assistant ID, converts the bytes into the matching
 * struct with HNNetToolKit.BytesToStruct, wraps that struct in one of the event classes and
 * publishes it. Some messages are published through EventCenter.TriggerEvent and others through
 * the inherited PushEvent. Join and money messages about the local user, and messages with user ID
 * 0, are dropped before they are published.
 */
using GameAdapter;
using UnityEngine;
using Common;
using Tools;
using EventHandleModel;
using RoomInterface;

namespace FiveBlessing
{
    /// <summary>
    /// 游戏逻辑类
    /// </summary>
    public class GameLogicTable : GameLogicBase
    {
        static GameLogicTable instance;

        /// <summary>
        /// Assistant IDs, compared against package.AssID in ProcessGameLogic.
        /// </summary>
        private const uint HN_S_GAME_BEGIN = 51;
        private const uint HN_S_GAME_NUMBER = 62;
        private const uint HN_S_PondPush = 91;
        private const uint HN_GP_Game_User_Join = 3;
        private const uint HN_S_PondWinUserList = 100;
        private const uint HN_S_Update_Money = 101;
        private const uint HN_S_Wild_Reference = 92;

        /// <summary>
        /// Private, so instances come only from Instance. It reads the local player's desk and
        /// logical seat and passes them to UpdateDeskSeat in the base class.
        /// </summary>
        private GameLogicTable(byte deskno, int maxplayers) : base(deskno, maxplayers)
        {
            RoomPlayer myinfo = GetMySelfRoomPlayerInfo();
            long myMoney = myinfo.Money;
            string name = myinfo.NickName;

            int mySeat = myinfo.LogicSeat;
            int deskNo = myinfo.DeskNo;
            UpdateDeskSeat(deskNo, mySeat);
        }

        public static GameLogicTable Instance
        {
            get
            {
                // The first access builds the table with desk number 0 and 180 players, and every
                // later access returns that same object.
                if (instance == null)
                {
                    instance = new GameLogicTable(0, 180);
                }

                return instance;
            }
        }


        #region 游戏消息处理

        /// <summary>
        /// 初始化游戏状态处理
        /// </summary>
        /// <param name="data"></param>
        protected override void dealGameStationResp(byte[] data)
        {
            // The base class handles the response first, and then InitGameState decodes the data
            // for the current status.
            base.dealGameStationResp(data);
            InitGameState(data);
        }

        /// <summary>
        /// 指定游戏消息处理
        /// </summary>
        /// <param name="package"></param>
        protected override void dealGameMessage(IProtocol package)
        {
            base.dealGameMessage(package);
            // The base class processes the packet before this game's own dispatch.
            ProcessNotify(package);
        }


        protected override void dealPlayerDataSelf(RoomPlayer user)
        {
        }

        #endregion

        ////////////////////////////////////////////////////////////////////////// 下面是逻辑处理
        #region 逻辑处理

        public void ProcessNotify(IProtocol package)
        {
            byte[] buf = package.GetData();
            uint bAssistantID = package.AssID;
            uint handCode = package.HandleCode;
            // The switch in ProcessGameLogic chooses a case only by bAssistantID.
            ProcessGameLogic(buf, bAssistantID, handCode);
        }

        private void ProcessGameLogic(byte[] data, uint bAssistantID, uint handCode)
        {
            switch (bAssistantID)
            {
                //游戏开始通知
                case HN_S_GAME_BEGIN:
                    {
                        CMD_S_GameBegin notify = new CMD_S_GameBegin();
                        // The empty struct exists only to supply its runtime type to
                        // BytesToStruct, whose result is then cast back. Each case below follows
                        // this pattern.
                        notify = (CMD_S_GameBegin)(HNNetToolKit.Instance.BytesToStruct(data, notify.GetType()));
                        GameBegin result_GameBegin = new GameBegin(notify);
                        // Game begin, roll result, pond and user join messages go straight to
                        // EventCenter.TriggerEvent, while the later cases use PushEvent.
                        EventCenter.Instance.TriggerEvent(result_GameBegin);
                        break;
                    }

                case HN_S_GAME_NUMBER:
                    {
                        // Writes "Test" through PrintMsg each time a roll result arrives.
                        GameController.Instance.PrintMsg("Test");

                        CMD_S_TypeScroll notify = new CMD_S_TypeScroll();
                        notify = (CMD_S_TypeScroll)(HNNetToolKit.Instance.BytesToStruct(data, notify.GetType()));
                        GameRollResultBack roll_Result_ResultBack = new GameRollResultBack(notify);
                        EventCenter.Instance.TriggerEvent(roll_Result_ResultBack);
                        break;
                    }

                case HN_S_PondPush:
                    {
                        CMD_S_Pond notify = new CMD_S_Pond();
                        notify = (CMD_S_Pond)(HNNetToolKit.Instance.BytesToStruct(data, notify.GetType()));

                        GamePondResult bet_PondNotify = new GamePondResult(notify);
                        EventCenter.Instance.TriggerEvent(bet_PondNotify);
                        break;
                    }
                case HN_GP_Game_User_Join:
                    {
                        MSG_GP_Desk_UserData newMerge = new MSG_GP_Desk_UserData();
                        newMerge = (MSG_GP_Desk_UserData)(HNNetToolKit.Instance.BytesToStruct(data, newMerge.GetType()));
                        // Join messages for user 0 or for the local user leave through return, so
                        // no join event is raised.
                        if (newMerge.userId == 0 || newMerge.userId == myInfo.UserID)
                        {
                            return;
                        }

                        GameUserJoinResult user_Result_Result = new GameUserJoinResult(newMerge);
                        EventCenter.Instance.TriggerEvent(user_Result_Result);
                        break;
                    }

                case HN_S_PondWinUserList:
                    {
                        CMD_S_Pond_Win_User notify = new CMD_S_Pond_Win_User();
                        notify = (CMD_S_Pond_Win_User)(HNNetToolKit.Instance.BytesToStruct(data, notify.GetType()));
                        // Only entries with user 0 are dropped here, so the local user's own pond
                        // wins are still published.
                        if (notify.userId == 0)
                        {
                            return;
                        }

                        GamePondWinUserListResult userlist_Result_Notify = new GamePondWinUserListResult(notify);
                        PushEvent(userlist_Result_Notify);
                        break;
                    }
                case HN_S_Update_Money:
                    {
                        CMD_S_Update_UserMoney notify = new CMD_S_Update_UserMoney();
                        notify = (CMD_S_Update_UserMoney)(HNNetToolKit.Instance.BytesToStruct(data, notify.GetType()));
                        // Money updates for the local user are dropped; only other users' money
                        // changes become events.
                        if (notify.userId == 0 || notify.userId == myInfo.UserID)
                        {
                            return;
                        }

                        GameUpdateUserMoneyResult userMoney_Result_Notify = new GameUpdateUserMoneyResult(notify);
                        PushEvent(userMoney_Result_Notify);
                        break;
                    }
                case HN_S_Wild_Reference:
                    {
                        CMD_S_SELECT_Wild notify = new CMD_S_SELECT_Wild();
                        notify = (CMD_S_SELECT_Wild)(HNNetToolKit.Instance.BytesToStruct(data, notify.GetType()));
                        // The wild-selection message is published as a GameFreeTimeResult.
                        GameFreeTimeResult freeTime_Result_Notify = new GameFreeTimeResult(notify);
                        PushEvent(freeTime_Result_Notify);
                        break;
                    }

                // Assistant IDs that are not listed above are ignored without an event.
                default:
                    break;
            }
        }

        #endregion

        ////////////////////////////////////////////////////////////////////////// 
        #region 游戏状态处理

        public void InitGameState(byte[] data)
        {

            // GameStatus comes from the base class and decides how the station data is read.
            GameState status = (GameState)GameStatus;
            switch (status)
            {
                case GameState.GS_WAIT_SETGAME:

                    break;
                case GameState.GS_WAIT_ARGEE:
                    {
                        CMD_S_GameStation _bagstation = new CMD_S_GameStation();
                        // If the data length does not match CMD_S_GameStation, the method returns
                        // without converting it or raising an event. GS_WAIT_ARGEE is the only
                        // status here that raises an event.
                        if (!HNNetToolKit.Instance.AssertSize(data.Length, _bagstation.GetType()))
                        {
                            return;
                        }
                        _bagstation = (CMD_S_GameStation)(HNNetToolKit.Instance.BytesToStruct(data, _bagstation.GetType()));
                        GameStationArgee _GameStationArgee = new GameStationArgee(_bagstation);
                        EventCenter.Instance.TriggerEvent(_GameStationArgee);
                        break;
                    }
                case GameState.GS_PLAY_GAME:

                    break;
                case GameState.GS_WAIT_NEXT:

                    break;
                default:
                    break;
            }
        }

        #endregion
    }
}
