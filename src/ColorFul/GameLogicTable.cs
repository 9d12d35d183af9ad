/*
 * Singleton game-table adapter that turns raw network traffic into events. dealGameStationResp
 * receives the station bytes and decodes them by current game status. dealGameMessage receives
 * each game packet and decodes it by the packet's assistant id. In both paths the bytes become a
 * protocol struct through HNNetToolKit.BytesToStruct, which is then wrapped in an event class and
 * published. ColorfulGameContent also uses this instance's SendData to send the start-roll
 * request.
 */
using UnityEngine;
using GameAdapter;
using Common;
using Tools;
using EventHandleModel;
using RoomInterface;

namespace ColorFul
{
    public class GameLogicTable : GameLogicBase
    {
        private static GameLogicTable instance = null;

        /// <summary>
        /// Reads the local player's room record and passes its desk number and logical seat to
        /// UpdateDeskSeat. GetMySelfRoomPlayerInfo must return a player here, because its fields
        /// are read without a check.
        /// </summary>
        private GameLogicTable(byte deskno, int maxplayers) : base(deskno, maxplayers)
        {
            RoomPlayer tmp_player = GetMySelfRoomPlayerInfo();
            long tmp_money = tmp_player.Money;
            string tmp_nick = tmp_player.NickName;
            int logicSeat = tmp_player.LogicSeat;
            int deskNo = tmp_player.DeskNo;
            this.UpdateDeskSeat(deskNo, logicSeat);
        }

        public static GameLogicTable Instance
        {
            get
            {
                if (instance == null)
                {
                    // Created lazily on first access, with desk number 0 and a maximum of 180
                    // players.
                    instance = new GameLogicTable(0, 180);
                }
                return instance;
            }
        }

        /// <summary>
        /// 游戏状态回调函数
        /// </summary>
        protected override void dealGameStationResp(byte[] data)
        {
            base.dealGameStationResp(data);
            // Runs after the base handler returns; InitGameState then picks the decoding by
            // reading GameStatus.
            this.InitGameState(data);
        }

        /// <summary>
        /// 游戏消息回调函数
        /// </summary>
        protected override void dealGameMessage(IProtocol package)
        {
            base.dealGameMessage(package);
            // Every game packet goes through the base handler first and is then dispatched by
            // ProcessNotify.
            this.ProcessNotify(package);
        }

        /// <summary>
        /// 处理自己的消息回调函数
        /// </summary>
        protected override void dealPlayerDataSelf(RoomPlayer user)
        {
        }

        public void ProcessNotify(IProtocol package)
        {
            byte[] msgContent = package.GetData();
            uint assistantId = package.AssID;
            uint handleCode = package.HandleCode;
            // handleCode is passed along, but the dispatch below switches only on the assistant
            // id.
            ProcessGameLogic(msgContent, assistantId, handleCode);
        }

        #region 服务器条件处理

        /// <summary>
        /// 处理服务器的消息
        /// </summary>
        private void ProcessGameLogic(byte[] data, uint bAssistantID, uint handCode)
        {
            // Assistant ids not listed here are ignored. Each case converts the whole payload into
            // the matching struct before wrapping it.
            switch (bAssistantID)
            {
                case ProtocolID.ASS_S_GAME_BEGIN:
                    {
                        CMD_S_GameBegin ret = new CMD_S_GameBegin();
                        ret = (CMD_S_GameBegin)HNNetToolKit.Instance.BytesToStruct(data, ret.GetType());
                        GameBegin result = new GameBegin(ret);
                        EventCenter.Instance.TriggerEvent(result);
                    }
                    break;

                case ProtocolID.ASS_S_ROLL_RESULT:
                    {
                        CMD_S_TypeScroll ret = new CMD_S_TypeScroll();
                        ret = (CMD_S_TypeScroll)HNNetToolKit.Instance.BytesToStruct(data, ret.GetType());
                        GameRollResultBack result = new GameRollResultBack(ret);
                        EventCenter.Instance.TriggerEvent(result);
                    }
                    break;

                case ProtocolID.ASS_S_MSG_ADD_BeiShu:
                    {
                        CMD_S_ADD_BeiShu ret = new CMD_S_ADD_BeiShu();
                        ret = (CMD_S_ADD_BeiShu)HNNetToolKit.Instance.BytesToStruct(data, ret.GetType());
                        GameAddBetResult result = new GameAddBetResult(ret);
                        EventCenter.Instance.TriggerEvent(result);
                    }
                    break;

                case ProtocolID.ASS_GR_Desk_UserInfo_Join:
                    {
                        MSG_GP_Desk_UserData ret = new MSG_GP_Desk_UserData();
                        ret = (MSG_GP_Desk_UserData)HNNetToolKit.Instance.BytesToStruct(data,
                            ret.GetType());
                        GameUserJoinResult result = new GameUserJoinResult(ret);
                        EventCenter.Instance.TriggerEvent(result);
                    }
                    break;

                case ProtocolID.ASS_S_Win_Update_UserMoney:
                    {
                        CMD_S_Update_UserMoney ret = new CMD_S_Update_UserMoney();
                        ret = (CMD_S_Update_UserMoney)HNNetToolKit.Instance.BytesToStruct(data, ret.GetType());

                        // A userId of 0 ends processing with no event.
                        if (ret.userId == 0) 
                        {
                            return;
                        }

                        GameUpdateUserMoneyResult result = new GameUpdateUserMoneyResult(ret);
                        // Unlike the other cases, this event goes through PushEvent rather than
                        // directly through EventCenter.TriggerEvent.
                        PushEvent(result);
                    }
                    break;
            }
        }

        #endregion

        #region 游戏状态数据解析

        public void InitGameState(byte[] data)
        {
            // Only GS_WAIT_ARGEE produces an event. The other listed states are accepted and
            // skipped.
            GameState state = (GameState)this.GameStatus;
            switch (state)
            {
                case GameState.GS_WAIT_SETGAME:
                    break;
                case GameState.GS_WAIT_ARGEE:
                    {
                        CMD_S_GameStation ret = new CMD_S_GameStation();
                        // The size check runs before conversion, so a payload that fails
                        // AssertSize for CMD_S_GameStation is dropped with no event.
                        if (!HNNetToolKit.Instance.AssertSize(data.Length, ret.GetType()))
                        {
                            return;
                        }
                        ret = (CMD_S_GameStation)HNNetToolKit.Instance.BytesToStruct(data, ret.GetType());
                        GameStationArgee result = new GameStationArgee(ret);
                        // This is the Game_agree event that ColorfulGameContent.GameStationResult
                        // consumes.
                        EventCenter.Instance.TriggerEvent(result);
                    }
                    break;
                case GameState.GS_PLAY_GAME:
                    break;
                case GameState.GS_WAIT_NEXT:
                    break;
            }
        }

        #endregion
    }
}
