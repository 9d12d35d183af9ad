/*
 * A lazily created singleton for the table's network traffic, built on GameLogicBase. The
 * game-station response is passed to InitGameState. Each game message goes to ProcessNotify, which
 * reads the assistant ID and passes it to ProcessGameLogic. There, each known ID turns the raw
 * bytes into its struct with HNNetToolKit.BytesToStruct, wraps the struct in an event object and
 * raises it. Most events go through EventCenter.TriggerEvent, and the money update goes through
 * PushEvent. Content classes such as FruitsSlotGameContent subscribe to these events by
 * GameEventID. Requests go the other way through SendData.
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
    /// 
    /// 逻辑处理
    /// 
    /// 
    /// </summary>
    /// 
    public class GameLogicTable : GameAdapter.GameLogicBase
    {
        private static GameLogicTable instance;

        private GameLogicTable(byte deskno, int maxplayers)
            : base(deskno, maxplayers)
        {
            // The local player's desk and seat, taken from the base class's room data, are passed
            // to UpdateDeskSeat.
            RoomInterface.RoomPlayer me = GetMySelfRoomPlayerInfo();
            long selfMoney = me.Money;
            string selfName = me.NickName;
            int selfSeat = me.LogicSeat;
            int selfDeskno = me.DeskNo;

            UpdateDeskSeat(selfDeskno, selfSeat);
        }

        public static GameLogicTable Instance
        {
            get
            {
                if (instance == null)
                {
                    //需要注意的是：此处写死了最大用户数,不同房间此人数不一样，需要自定义
                    instance = new GameLogicTable(0, 180);
                }
                return instance;
            }
        }

        protected override void dealGameStationResp(byte[] data)
        {
            // The base class handles the response first, and then the game-specific state is
            // decoded.
            base.dealGameStationResp(data);
            InitGameState(data);
        }

        /// <summary>
        /// 处理比赛同步消息
        /// 
        /// protocol: 待解析的游戏消息
        /// </summary>
        protected override void dealGameMessage(IProtocol package)
        {
            // The base class sees each message before it is dispatched here.
            base.dealGameMessage(package);
            ProcessNotify(package);
        }

        /// <summary>
        /// Left empty, so the local player's own data update triggers nothing here.
        /// </summary>
        protected override void dealPlayerDataSelf(RoomInterface.RoomPlayer user)
        {
        }

        /// <summary>
        /// 接收服务器返回的原始消息
        /// </summary>
        public void ProcessNotify(IProtocol package)
        {
            byte[] data = package.GetData();
            // The package is cast to INetHead to read the assistant ID, which selects the message
            // type below.
            uint _AssID = ((INetHead)package).AssID;
            ProcessGameLogic(data, _AssID);
        }

        /// <summary>
        /// 解析服务器返回的消息并发送事件
        /// </summary>
        private void ProcessGameLogic(byte[] data, uint bAssistantID)
        {
            switch (bAssistantID)
            {
                case ProtocolID.ASS_S_GAME_BEGIN:
                    {
                        // The empty struct only supplies the target type to BytesToStruct, whose
                        // boxed result is cast back.
                        GameBegin_Data begin_Data = new GameBegin_Data();
                        begin_Data = (GameBegin_Data)HNNetToolKit.Instance.BytesToStruct(data, begin_Data.GetType());
                        GameBegin gameBegin = new GameBegin(begin_Data);
                        // TriggerEvent delivers the event to the listeners registered for its ID.
                        HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(gameBegin);
                    }
                    break;
                case ProtocolID.ASS_S_ROLL_RESULT:
                    {
                        CMD_S_TypeScroll result_Data = new CMD_S_TypeScroll();
                        result_Data = (CMD_S_TypeScroll)HNNetToolKit.Instance.BytesToStruct(data, result_Data.GetType());
                        GameRollResultBack gameResult = new GameRollResultBack(result_Data);
                        HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(gameResult);
                    }
                    break;
                case ProtocolID.ASS_S_ADD_NOTE_RESULT:
                    {
                        CMD_S_AddScore gameAdd_Data = new CMD_S_AddScore();
                        gameAdd_Data = (CMD_S_AddScore)HNNetToolKit.Instance.BytesToStruct(data, gameAdd_Data.GetType());
                        GameAddScoreResult gameAddResult = new GameAddScoreResult(gameAdd_Data);
                        HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(gameAddResult);
                    }
                    break;
                case ProtocolID.ASS_S_GETSCORE_RESULT:
                    {
                        CMD_S_WinScore winScore_Data = new CMD_S_WinScore();
                        winScore_Data = (CMD_S_WinScore)HNNetToolKit.Instance.BytesToStruct(data, winScore_Data.GetType());
                        GameWinScoreResult gameWinResult = new GameWinScoreResult(winScore_Data);
                        HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(gameWinResult);
                    }
                    break;
                case ProtocolID.ASS_S_FULL_LINE_RESULT:
                    {
                        // The full-line result is decoded with the same struct as the select-line
                        // result.
                        CMD_C_SelectLine fullLine_Data = new CMD_C_SelectLine();
                        fullLine_Data = (CMD_C_SelectLine)HNNetToolKit.Instance.BytesToStruct(data, fullLine_Data.GetType());
                        GameFullLineResult gameFullLineResult = new GameFullLineResult(fullLine_Data);
                        HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(gameFullLineResult);
                    }
                    break;
                case ProtocolID.ASS_S_MAX_BET_RESULT:
                    {
                        // FruitsSlotGameContent reads iBetMoney and iLineCount from this struct.
                        CMD_C_MaxBet gameMost_Data = new CMD_C_MaxBet();
                        gameMost_Data = (CMD_C_MaxBet)HNNetToolKit.Instance.BytesToStruct(data, gameMost_Data.GetType());
                        GameMaxBetResult gameMostResult = new GameMaxBetResult(gameMost_Data);
                        HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(gameMostResult);
                    }
                    break;
                case ProtocolID.ASS_S_RESET_RESULT:
                    {
                        CMD_C_Reset gameReset_Data = new CMD_C_Reset();
                        gameReset_Data = (CMD_C_Reset)HNNetToolKit.Instance.BytesToStruct(data, gameReset_Data.GetType());
                        GameResetResult gameResetResult = new GameResetResult(gameReset_Data);
                        HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(gameResetResult);
                    }
                    break;
                case ProtocolID.ASS_S_SELECT_LINE_RESULT:
                    {
                        CMD_C_SelectLine gameAddLine_Data = new CMD_C_SelectLine();
                        gameAddLine_Data = (CMD_C_SelectLine)HNNetToolKit.Instance.BytesToStruct(data, gameAddLine_Data.GetType());
                        GameAddLineResult gameAddLineResult = new GameAddLineResult(gameAddLine_Data);
                        HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(gameAddLineResult);
                    }
                    break;
                case ProtocolID.SUB_S_MALI_START:
                    {
                        CMD_S_MaLi gameMary_Data = new CMD_S_MaLi();
                        gameMary_Data = (CMD_S_MaLi)HNNetToolKit.Instance.BytesToStruct(data, gameMary_Data.GetType());
                        GameMaryResult gameMaryResult = new GameMaryResult(gameMary_Data);
                        HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(gameMaryResult);
                    }
                    break;
                case ProtocolID.ASS_S_UPDATE_POND:
                    {
                        CMD_S_Pond pond_Data = new CMD_S_Pond();
                        pond_Data = (CMD_S_Pond)HNNetToolKit.Instance.BytesToStruct(data, pond_Data.GetType());
                        GamePondResult gamePondResult = new GamePondResult(pond_Data);
                        HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(gamePondResult);
                    }
                    break; 
                case ProtocolID.ASS_GR_Desk_UserInfo_Join:
                    {
                        MSG_GP_Desk_UserData userdata = new MSG_GP_Desk_UserData();
                        userdata = (MSG_GP_Desk_UserData)HNNetToolKit.Instance.BytesToStruct(data, userdata.GetType());
                        // A record with userId 0 is dropped without raising an event.
                        if (userdata.userId == 0)
                        {
                            return;
                        }
                        GameUserJoinResult gameUserJoinResult = new GameUserJoinResult(userdata);
                        HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(gameUserJoinResult);
                    }    
                    break;
                case ProtocolID.ASS_S_Win_Update_UserMoney:
                    {
                        CMD_S_Update_UserMoney updateMoney = new CMD_S_Update_UserMoney();
                        updateMoney = (CMD_S_Update_UserMoney)HNNetToolKit.Instance.BytesToStruct(data, updateMoney.GetType());
                        // As with joins, a userId of 0 ends processing without an event.
                        if (updateMoney.userId == 0)
                        {
                            return;
                        }
                        GameUpdateUserMoneyResult gameUpdateUserMoneyResult = new GameUpdateUserMoneyResult(updateMoney);
                        // This message uses the base class's PushEvent instead of
                        // EventCenter.TriggerEvent.
                        PushEvent(gameUpdateUserMoneyResult);
                    }
                    break;
                // Unknown assistant IDs are ignored.
                default:
                    break;
            }
        }

        /// <summary>
        /// 根据游戏状态发送事件给View
        /// </summary>
        public void InitGameState(byte[] data)
        {
            // GameStatus from the base class is read as this game's state enum.
            GameState gameState = (GameState)GameStatus;
            switch (gameState)
            {
                // Only the agree state raises an event; the other states do nothing here.
                case GameState.GS_WAIT_SETGAME://等待东家设置游戏
                    break;
                case GameState.GS_WAIT_ARGEE://同意准备状态
                    {
                        GameStation_Base gameStation_Data = new GameStation_Base();
                        // If the data length does not match the struct's size, processing stops
                        // before decoding and no event is raised.
                        if (!HNNetToolKit.Instance.AssertSize(data.Length, gameStation_Data.GetType()))
                        {
                            return;
                        }
                        gameStation_Data = (GameStation_Base)HNNetToolKit.Instance.BytesToStruct(data, gameStation_Data.GetType());
                        // Any non-zero administrator byte sets isSuper to true.
                        HNSingleton<GameConfig>.Instance.isSuper = (gameStation_Data.bIsAdministrator == 0 ? false : true);
                        GameStationArgee gameStation = new GameStationArgee(gameStation_Data);
                        // FruitsSlotGameContent.GameStationResult receives this, casting the event
                        // back to GameStationArgee.
                        HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(gameStation);
                    }
                    break;
                case GameState.GS_PLAY_GAME://游戏中状态
                    break;
                case GameState.GS_WAIT_NEXT://一局结束后等待下一局状态
                    break;
                default:
                    break;
            }
        }
    }
}
