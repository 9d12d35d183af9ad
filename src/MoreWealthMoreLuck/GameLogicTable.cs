/*
 * Table-level network logic. It is a lazily created singleton over GameLogicBase that decodes
 * incoming packets into message structs and republishes them as typed events for GDContent and the
 * panels. Game-station replies pass through InitGameState, which branches on the current
 * GameStatus. Other game messages pass through ProcessNotify, which reads the packet's assistant
 * id and dispatches on it. GDContent's outgoing requests use the inherited SendData.
 */
using Common;
using GameAdapter;
using System;
using Tools;

namespace MoreWealthMoreLuck
{
    public class GameLogicTable : GameLogicBase
    {
        private static GameLogicTable instance;

        private static CallBack function;

        /// <summary>
        /// Reads the local room player and passes its desk number and logical seat to
        /// UpdateDeskSeat.
        /// </summary>
        private GameLogicTable(byte deskno, int maxplayers) : base(deskno, maxplayers)
        {
            RoomInterface.RoomPlayer mPlayer = GetMySelfRoomPlayerInfo();
            long myMoney = mPlayer.Money;
            string myName = mPlayer.NickName;
            int mSeatID = mPlayer.LogicSeat;
            int mDeskNo = mPlayer.DeskNo;
            UpdateDeskSeat(mDeskNo, mSeatID);
        }

        public static GameLogicTable Instance
        {
            get
            {
                if (instance == null)
                {
                    // Built on first access with desk 0 and the fixed 180 passed to the base
                    // constructor. Unlike GDController, this getter takes no lock.
                    instance = new GameLogicTable(0, 180);
                }
                return instance;
            }
        }


        protected override void dealGameStationResp(byte[] data)
        {
            // Base processing runs first; InitGameState then branches on GameStatus.
            base.dealGameStationResp(data);
            InitGameState(data);
        }

        /**
	    * 处理游戏消息
	    *
	    */
        protected override void dealGameMessage(IProtocol package)
        {
            base.dealGameMessage(package);
            // Every game message gets the base handling and is then dispatched to the game's own
            // events.
            ProcessNotify(package);

        }

        /// <summary>
        /// 处理自己基本数据
        /// </summary>
        /// <param name="user"></param>
        protected override void dealPlayerDataSelf(RoomInterface.RoomPlayer user)
        {
        }

        public void ProcessNotify(IProtocol package)
        {
            byte[] data = package.GetData();
            // The package is cast to INetHead to read AssID and HandleCode. Only AssID selects the
            // case below.
            uint bAssistantID = ((INetHead)package).AssID;
            uint handCode = ((INetHead)package).HandleCode;
            ProcessGameLogic(data, bAssistantID, handCode);
        }

        private void ProcessGameLogic(byte[] data, uint bAssistantID, UInt32 handCode)
        {
            // Most cases follow one pattern: create the struct, fill it with BytesToStruct using
            // its runtime type, wrap it in an event and trigger it on EventCenter. Ids not listed
            // fall through to default and are ignored.
            switch (bAssistantID)
            {
                case ProtocolID.ASS_S_GAME_BEGIN:
                    {
                        CMD_S_GameBegin startGame = new CMD_S_GameBegin();
                        startGame = (CMD_S_GameBegin)HNNetToolKit.Instance.BytesToStruct(data, startGame.GetType());
                        GameBegin gb = new GameBegin(startGame);
                        HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.TriggerEvent(gb);
                    }
                    break;
                case ProtocolID.ASS_S_ROLL_RESULT:
                    {
                        CMD_S_TypeScroll CMD_RESULT = new CMD_S_TypeScroll();
                        CMD_RESULT = (CMD_S_TypeScroll)HNNetToolKit.Instance.BytesToStruct(data, CMD_RESULT.GetType());
                        GameRollResultBack grrb = new GameRollResultBack(CMD_RESULT);
                        HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.TriggerEvent(grrb);
                    }
                    break;
                case ProtocolID.ASS_S_SMALLGAME_RESULT:
                    {
                        CMD_S_DaXioRelult CMD_RESULT = new CMD_S_DaXioRelult();
                        CMD_RESULT = (CMD_S_DaXioRelult)HNNetToolKit.Instance.BytesToStruct(data, CMD_RESULT.GetType());
                        GameBiBeiResultBack gbrb = new GameBiBeiResultBack(CMD_RESULT);
                        HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.TriggerEvent(gbrb);
                    }
                    break;
                case ProtocolID.ASS_S_UPDATE_POND:
                    {
                        CMD_S_Pond CMD_POND = new CMD_S_Pond();
                        CMD_POND = (CMD_S_Pond)HNNetToolKit.Instance.BytesToStruct(data, CMD_POND.GetType());
                        GamePondResult gpr = new GamePondResult(CMD_POND);
                        HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.TriggerEvent(gpr);
                    }
                    break;
                case ProtocolID.S_C_MSG_STORE:
                    {
                        CMD_S_STOREMSG CMD_STOCK = new CMD_S_STOREMSG();
                        CMD_STOCK = (CMD_S_STOREMSG)HNNetToolKit.Instance.BytesToStruct(data, CMD_STOCK.GetType());
                        GameStockResult gsr = new GameStockResult(CMD_STOCK);
                        HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.TriggerEvent(gsr);
                    }
                    break;
                case ProtocolID.S_C_MSG_SETTING:
                    {
                        // The settings reply carries no decoded payload. It only shows a pop-up,
                        // dispatched to the main thread through Loom.
                        Loom.DispatchToMainThread(() =>
                        {
                            PopMessageView.Instance.ShowPopMessage("设置成功!");
                        }, false, true);
                    }
                    break;
                case ProtocolID.ASS_S_MSG_ADD_BeiShu:
                    {
                        CMD_S_ADD_BeiShu CMD_BETSHU = new CMD_S_ADD_BeiShu();
                        CMD_BETSHU = (CMD_S_ADD_BeiShu)HNNetToolKit.Instance.BytesToStruct(data, CMD_BETSHU.GetType());
                        GameAddBetResult gabr = new GameAddBetResult(CMD_BETSHU);
                        HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.TriggerEvent(gabr);
                    }
                    break;
                case ProtocolID.ASS_GR_Desk_UserInfo_Join:
                    {
                        MSG_GP_Desk_UserData CMD_BETSHU = new MSG_GP_Desk_UserData();
                        CMD_BETSHU = (MSG_GP_Desk_UserData)HNNetToolKit.Instance.BytesToStruct(data, CMD_BETSHU.GetType());
                        GameUserJoinResult gabr = new GameUserJoinResult(CMD_BETSHU);
                        HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.TriggerEvent(gabr);
                    }
                    break;
                case ProtocolID.ASS_S_Win_User_Pond:
                    {
                        CMD_S_Pond_Win_User CMD_USER = new CMD_S_Pond_Win_User();
                        CMD_USER = (CMD_S_Pond_Win_User)HNNetToolKit.Instance.BytesToStruct(data, CMD_USER.GetType());
                        GamePondWinUserResult gabr = new GamePondWinUserResult(CMD_USER);
                        HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.TriggerEvent(gabr);
                    }
                    break;
                case ProtocolID.ASS_S_Win_User_Pond_List:
                    {
                        CMD_S_Pond_Win_User CMD_USER = new CMD_S_Pond_Win_User();
                        CMD_USER = (CMD_S_Pond_Win_User)HNNetToolKit.Instance.BytesToStruct(data, CMD_USER.GetType());
                        // Entries with userId 0 are dropped here, and the rest are passed to
                        // PushEvent instead of being triggered directly.
                        if (CMD_USER.userId == 0)
                            return;
                        GamePondWinUserListResult gabr = new GamePondWinUserListResult(CMD_USER);
                        PushEvent(gabr);
                    }
                    break;
                case ProtocolID.ASS_S_Win_Update_UserMoney:
                    {
                        CMD_S_Update_UserMoney CMD_USER = new CMD_S_Update_UserMoney();
                        CMD_USER = (CMD_S_Update_UserMoney)HNNetToolKit.Instance.BytesToStruct(data, CMD_USER.GetType());
                        // The same userId 0 filter applies. GDContent.GameUpdateUserFun consumes
                        // the resulting event and also ignores the local user and unknown players.
                        if (CMD_USER.userId == 0)
                            return;
                        GameUpdateUserMoneyResult gabr = new GameUpdateUserMoneyResult(CMD_USER);
                        PushEvent(gabr);
                    }
                    break;
                default:
                    break;
            }
        }


        public void InitGameState(byte[] data)
        {
            // GameStatus is cast to GameState, and only GS_WAIT_ARGEE does anything.
            GameState gs = (GameState)GameStatus;
            switch (gs)
            {
                case GameState.GS_WAIT_SETGAME:
                    {

                    }
                    break;
                case GameState.GS_WAIT_ARGEE:
                    {
                        CMD_S_GameStation gseOne = new CMD_S_GameStation();
                        // If the data length fails AssertSize, nothing is decoded and no
                        // GameStationArgee event is raised.
                        if (!HNNetToolKit.Instance.AssertSize(data.Length, gseOne.GetType()))
                            return;
                        gseOne = (CMD_S_GameStation)HNNetToolKit.Instance.BytesToStruct(data, gseOne.GetType());
                        // A non-zero isAdmini sets isSuper; nothing in this method sets it back to
                        // false.
                        if (gseOne.isAdmini != 0)
                        {
                            GameConfig.Instance.isSuper = true;
                        }
                        GameStationArgee gsa = new GameStationArgee(gseOne);
                        HNBehaviourSingleton<EventHandleModel.EventCenter>.Instance.TriggerEvent(gsa);
                    }
                    break;
                case GameState.GS_PLAY_GAME:
                    {
                    }
                    break;
                case GameState.GS_WAIT_NEXT:
                    {
                    }
                    break;
            }
        }


    }
}
