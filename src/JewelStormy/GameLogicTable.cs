/*
 * Turns the table's raw messages into typed events and sends the three client requests. A station
 * response is decoded into a GameConfigEvent and then a GameInitEvent. Each later game message is
 * matched on its assistant id, unpacked with HNNetToolKit.BytesToStruct, copied into its event and
 * raised on EventCenter. Flat gem arrays are reshaped into [row, col] grids by ToGrid. One shared
 * instance lives until DestroySelf clears it; after that, the next Instance access builds a new
 * one.
 */
using System.Collections.Generic;
using UnityEngine;
using GameAdapter;
using RoomInterface;
using Common;
using Tools;
using EventHandleModel;

namespace JewelStormy
{
    /// <summary>
    /// 宝石风暴游戏逻辑: decodes the table's messages into GameEventID events for GameUIControl and
    /// sends the start, next-step and search requests.
    /// </summary>
    public class GameLogicTable : GameLogicBase
    {
        /// <summary>
        /// Shared by every caller of Instance until DestroySelf sets it back to null.
        /// </summary>
        private static GameLogicTable instance;

        /// <summary>
        /// Private, so Instance is the only way to create the table. The local player's own desk
        /// number and logic seat are passed to UpdateDeskSeat at once, replacing the fixed desk
        /// given to base.
        /// </summary>
        private GameLogicTable(byte deskno, int maxplayers) : base(deskno, maxplayers)
        {
            RoomPlayer self = GetMySelfRoomPlayerInfo();
            UpdateDeskSeat(self.DeskNo, self.LogicSeat);
        }

        public static GameLogicTable Instance
        {
            get
            {
                if (instance == null)
                {
                    // Built lazily on first access with fixed arguments; the constructor then
                    // applies the player's real desk and seat.
                    instance = new GameLogicTable(0, 180);
                }
                return instance;
            }
        }

        protected override void dealGameStationResp(byte[] data)
        {
            // The base class handles the bytes first; the same buffer is then decoded as this
            // game's station data.
            base.dealGameStationResp(data);
            InitGameState(data);
        }

        protected override void dealGameMessage(IProtocol package)
        {
            base.dealGameMessage(package);
            // Every message reaches the base handler before ProcessGameLogic sees it with its
            // assistant id.
            ProcessGameLogic(package.GetData(), package.AssID);
        }

        public override void DestroySelf()
        {
            base.DestroySelf();
            // Without this reset, Instance would keep returning the destroyed table on the next
            // visit.
            instance = null;
        }

        #region 请求

        /// <summary>
        /// 下注开始
        /// </summary>
        public void RequestStart(int lineCount, int lineMoney)
        {
            C_S_GameStart data = new C_S_GameStart();
            data.iLineCount = lineCount;
            data.iLineMoney = lineMoney;
            // Both values are sent as given; nothing here checks them against BetMin or BetMax.
            SendData(ProtocolID.C_S_GAME_START, data);
        }

        /// <summary>
        /// 当前动画结束, 请求下一步
        /// </summary>
        public void RequestNextOperation()
        {
            // Sent with an id only and no body.
            SendData(ProtocolID.C_S_NEXT_OPERATION);
        }

        /// <summary>
        /// 寻宝: 打开第 index 个宝箱
        /// </summary>
        public void RequestSearch(int index)
        {
            C_S_Search data = new C_S_Search();
            data.iIndex = index;
            // The index is sent unchecked; SearchControl passes the position of the clicked box.
            SendData(ProtocolID.C_S_SEARCH, data);
        }

        #endregion

        private void InitGameState(byte[] data)
        {
            S_C_GameStation station = new S_C_GameStation();
            // A buffer of the wrong size is dropped without notice, so neither the config event
            // nor the init event fires.
            if (!HNNetToolKit.Instance.AssertSize(data.Length, station.GetType()))
            {
                return;
            }
            station = (S_C_GameStation)HNNetToolKit.Instance.BytesToStruct(data, station.GetType());
            // Any non-zero byte counts as super user.
            HNSingleton<GameTemp>.Instance.IsSuperUser = station.bSuperUser != 0;

            GameConfigEvent config = new GameConfigEvent();
            config.BetMin = station.iBetMin;
            config.BetMax = station.iBetMax;
            config.once = station.iOnce;
            // The config event is always raised before the init event for the same station data.
            HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(config);

            GameInitEvent init = new GameInitEvent();
            init.GameMoney = station.i64GameMoney;
            init.UserMoney = station.i64UserMoney;
            init.LineMoney = station.iLineMoney;
            init.LineCont = station.iLineCount;
            HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(init);
        }

        private void ProcessGameLogic(byte[] data, uint bAssistantID)
        {
            switch (bAssistantID)
            {
                case ProtocolID.S_C_GAME_BEGIN:
                    {
                        GameBegin_Data begin = (GameBegin_Data)HNNetToolKit.Instance.BytesToStruct(data, typeof(GameBegin_Data));
                        GameBeginEvent e = new GameBeginEvent();
                        e.GameLevel = begin.byGameLevel;
                        e.GameMoney = begin.iGameMoney;
                        e.UserMoney = begin.i64UserMoney;
                        // The board uses 6 rows and the fill data 7, each 6 columns wide.
                        e.GemArrayData = ToGrid(begin.iGemArraryData, 6);
                        e.FillGemArrayData = ToGrid(begin.iFillGemArrayData, 7);
                        HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(e);
                    }
                    break;
                case ProtocolID.S_C_CLEAR_DRILL:
                    {
                        S_C_ClearDrill drill = (S_C_ClearDrill)HNNetToolKit.Instance.BytesToStruct(data, typeof(S_C_ClearDrill));
                        ClearDrillEvent e = new ClearDrillEvent();
                        e.DrillPosition = drill.iDrillPosition;
                        e.byWallInfoData = drill.byWallInfoData;
                        HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(e);
                    }
                    break;
                case ProtocolID.S_C_CLEAR_CONNECTED:
                    {
                        S_C_ClearConnectedJewel clear = (S_C_ClearConnectedJewel)HNNetToolKit.Instance.BytesToStruct(data, typeof(S_C_ClearConnectedJewel));
                        ClearConnectedJewelEvent e = new ClearConnectedJewelEvent();
                        e.ClearIndex = new List<int>();
                        // Both limits apply: a count of 50 stops at the 36 slots, and a count of
                        // zero or below gives an empty list.
                        for (int i = 0; i < clear.iClearCount && i < clear.byClearIndex.Length; i++)
                        {
                            e.ClearIndex.Add(clear.byClearIndex[i]);
                        }
                        // The byte is cast directly, so a value with no JewelType member stays a
                        // bare number.
                        e.GemKind = (JewelType)clear.byGemKind;
                        e.LineMoney = clear.iLineMoney;
                        HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(e);
                    }
                    break;
                case ProtocolID.S_C_START_CLEAR:
                    // No body is decoded; the event is raised whatever bytes arrive.
                    HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(new StartClearEvent());
                    break;
                case ProtocolID.S_C_FILL_GEMS:
                    {
                        S_C_FillGems fill = (S_C_FillGems)HNNetToolKit.Instance.BytesToStruct(data, typeof(S_C_FillGems));
                        FillGemsEvent e = new FillGemsEvent();
                        e.FillGemArrayData = ToGrid(fill.iFillGemArrayData, 7);
                        HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(e);
                    }
                    break;
                case ProtocolID.S_C_GAME_END:
                    {
                        S_C_GameEnd end = (S_C_GameEnd)HNNetToolKit.Instance.BytesToStruct(data, typeof(S_C_GameEnd));
                        GameEndEvent e = new GameEndEvent();
                        // The array reference from the decoded struct is passed on; it is not
                        // copied.
                        e.iTreasureMoney = end.iTreasureMoney;
                        e.CheckLevel = end.byCheckLevel;
                        e.GameMoney = end.i64GameMoney;
                        e.UserMoney = end.i64UserMoney;
                        HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(e);
                    }
                    break;
                case ProtocolID.S_C_GAME_FINISH:
                    {
                        GameFinish_Data finish = (GameFinish_Data)HNNetToolKit.Instance.BytesToStruct(data, typeof(GameFinish_Data));
                        GameFinishEvent e = new GameFinishEvent();
                        e.GameLevel = finish.byGameLevel;
                        e.GameMoney = finish.iGameMoney;
                        e.UserMoney = finish.i64UserMoney;
                        e.GemArrayData = ToGrid(finish.iGemArraryData, 6);
                        e.FillGemArrayData = ToGrid(finish.iFillGemArrayData, 7);
                        HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(e);
                    }
                    break;
                case ProtocolID.S_C_FIND_RESULT:
                    {
                        S_C_FindResult find = (S_C_FindResult)HNNetToolKit.Instance.BytesToStruct(data, typeof(S_C_FindResult));
                        FindResultEvent e = new FindResultEvent();
                        e.Result = find.iResult;
                        e.GameMoney = find.i64GameMoney;
                        HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(e);
                    }
                    break;
                case ProtocolID.S_C_GAME_OVER:
                    {
                        S_C_GameOver over = (S_C_GameOver)HNNetToolKit.Instance.BytesToStruct(data, typeof(S_C_GameOver));
                        GameOverEvent e = new GameOverEvent();
                        e.GameMoney = over.i64GameMoney;
                        e.UserMoney = over.i64UserMoney;
                        HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(e);
                    }
                    break;
                // Unknown ids raise no event.
                default:
                    break;
            }
        }

        /// <summary>
        /// 一维数据按行转为 rows x 6 (index = row * 6 + col)
        /// </summary>
        private static int[,] ToGrid(int[] data, int rows)
        {
            // Cells the data does not reach stay 0: with 30 values and 6 rows, row 5 is left all
            // zeros.
            int[,] grid = new int[rows, 6];
            // Extra values are ignored: with 48 values and 7 rows, only the first 42 are used.
            for (int i = 0; i < rows * 6 && i < data.Length; i++)
            {
                // Index 13 lands at row 2, column 1, since 13 / 6 is 2 and 13 % 6 is 1.
                grid[i / 6, i % 6] = data[i];
            }
            return grid;
        }
    }
}
