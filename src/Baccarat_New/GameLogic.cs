/*
 * Defines byte-packed classes whose field order mirrors the server's binary packets for this table
 * game, one event wrapper per decoded packet, and the singleton table logic that turns incoming
 * packets into those events. When a game station response arrives, the logic first rebuilds the
 * shared PlayerList, DeskPlayer and money arrays in BJL_Gameconfig and pushes list and seat
 * events. It then picks a station class from GameStatus, checks the packet length, converts the
 * bytes and pushes the matching station event. Live notifications are routed by assistant ID; bet
 * results are queued in BetPools instead of being pushed as events. Sit and stand responses
 * refresh the same shared seat state and push change events.
 */
using Common;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GameAdapter;
using Tools;
using Baccarat_New;
using System.Runtime.InteropServices;
namespace Baccarat_New
{
    /// <summary>
    /// 用户坐下返回
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential,Pack =1)]
    public class SitUserInfo
    {
        /// <summary>
        /// ByValArray with SizeConst makes the marshaller read exactly 8 ints inline from the
        /// packet; the initializer only sets the managed default before conversion replaces the
        /// object.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray,SizeConst =8)]
        public int[] logicSeatNo = new int[GlobalDefine.PLAY_COUNT_SIT];
    }

    /// <summary>
    /// 历史记录
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential,Pack =1)]
    public class HistoryRecord
    {
        /// <summary>
        /// Marshalled as 64 consecutive ints inline, so this field alone takes 256 bytes of the
        /// packet.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray,SizeConst =64)]
        public int[] historyData = new int[GlobalDefine.PLAY_COUNT_SIT * 8];
    }

    /// <summary>
    /// 用户列表
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential,Pack =1)]
    public class UserList
    {
        /// <summary>
        /// Marshalled as 179 consecutive ints inline; the marshalled size comes from SizeConst, not
        /// from the initializer's length.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst =179)]
        public int[] UserLogicNo = new int[GlobalDefine.PLAY_COUNT];
    }

    /// <summary>
    /// With Pack=1 there is no padding, so userHasBet is the single byte directly after currentTime
    /// in the packet.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential,Pack =1)]
    public class CurrentTime
    {
        [MarshalAs(UnmanagedType.ByValArray,SizeConst =4)]
        public int[] countTime = new int[4];
        /// <summary>
        /// Takes as many bytes as the underlying type of the GameState enum.
        /// </summary>
        public GameState currentState;             //当前游戏状态
        public int currentTime;                    //当前游戏状态倒计时时间
        public byte userHasBet;                     //用户是否已下过注
    }



    /// <summary>
    /// 空闲阶段数据
    /// </summary>
    [StructLayout(LayoutKind.Sequential,Pack =1)]
    [Serializable]
    public class GameStation_Free
    {
        /// <summary>
        /// InitGameState selects this class from GameStatus, for both GS_Free and GS_WaitNext, and
        /// does not read this field to choose it; its size must still match the packet because
        /// AssertSize checks the whole class.
        /// </summary>
        public GameState gameState;

        /// <summary>
        /// UnmanagedType.Struct embeds ChipsNum's bytes inline here rather than as a reference.
        /// </summary>
        [MarshalAs(UnmanagedType.Struct)]
        public ChipsNum chipNum;             //筹码倍数
        /// <summary>
        /// Inline as well, so any change to CountingTime's layout shifts every field that follows.
        /// </summary>
        [MarshalAs(UnmanagedType.Struct)]
        public CountingTime countTime;        //倒计时
        /// <summary>
        /// 历史记录数据
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray,SizeConst =GlobalDefine.PLAY_COUNT_SIT*8)]
        public int[] historyData;   //历史记录
        /// <summary>
        /// 游戏当前倒计时
        /// </summary>
        public int CurrentCountTime;
        /// <summary>
        /// 剩余牌数
        /// </summary>
        public int RemainCard;
        /// <summary>
        /// 当前游戏局数
        /// </summary>
        public int RoundCount;
        /// <summary>
        /// 总牌数
        /// </summary>
        public int TotalCardCount;
    }

    /// <summary>
    /// 下注阶段数据
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Serializable]
    public class GameStation_Bet
    {
        /// <summary>
        /// Same leading fields as GameStation_Free; betData is inserted after CurrentCountTime, so
        /// RemainCard and the fields after it sit at different offsets from the free layout.
        /// </summary>
        public GameState gameState;               
        [MarshalAs(UnmanagedType.Struct)]
        public ChipsNum chipNum;             //筹码倍数
        [MarshalAs(UnmanagedType.Struct)]
        public CountingTime countTime;        //倒计时
        /// <summary>
        /// Inline array whose length is a compile-time constant expression, PLAY_COUNT_SIT times 8
        /// ints.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = GlobalDefine.PLAY_COUNT_SIT * 8)]
        public int[] historyData;   //历史记录

        /// <summary>
        /// 当前倒计时
        /// </summary>
        public int CurrentCountTime;
        /// <summary>
        /// 下注数据数据(下注数据要保存到数据结构里面，保证玩家每一次下注的数据均有效
        /// </summary>
        [MarshalAs(UnmanagedType.Struct)]
        public BetData betData;
        /// <summary>
        /// 剩余牌数
        /// </summary>
        public int RemainCard;
        /// <summary>
        /// 当前局数
        /// </summary>
        public int RoundCount;
        /// <summary>
        /// 总牌数
        /// </summary>
        public int TotalCardCount;
    }

    /// <summary>
    /// 游戏阶段数据
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Serializable]
    public class GameStation_Deing
    {
        /// <summary>
        /// Extends the bet layout with cardData after betData; chosen for GameState.GS_Deing.
        /// </summary>
        public GameState gameState;               //游戏状态
        [MarshalAs(UnmanagedType.Struct)]
        public ChipsNum chipNum;             //筹码倍数
        /// <summary>
        /// Inline like the other station classes; these leading fields must stay in this order to
        /// match the packet.
        /// </summary>
        [MarshalAs(UnmanagedType.Struct)]
        public CountingTime countTime;        //倒计时
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = GlobalDefine.PLAY_COUNT_SIT * 8)]
        public int[] historyData;   //历史记录
        /// <summary>
        /// 游戏倒计时
        /// </summary>
        public int CurrentCountTime;
        /// <summary>
        /// 下注数据数据(下注数据要保存到数据结构里面，保证玩家每一次下注的数据均有效
        /// </summary>
        [MarshalAs(UnmanagedType.Struct)]
        public BetData betData;
        /// <summary>
        /// 牌数据
        /// </summary>
        [MarshalAs(UnmanagedType.Struct)]
        public Deing cardData;
        /// <summary>
        /// 剩余牌数
        /// </summary>
        public int RemainCard;
        /// <summary>
        /// 当前局数
        /// </summary>
        public int RoundCount;
        /// <summary>
        /// 总牌数
        /// </summary>
        public int TotalCardCount;
    }

    /// <summary>
    /// 开牌状态
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Serializable]
    public class GameStation_Deal
    {
        /// <summary>
        /// Has the same field list as GameStation_Deing, so both have the same marshalled size; it
        /// exists so GS_Deal raises its own event type.
        /// </summary>
        public GameState gameState;               //游戏状态
        [MarshalAs(UnmanagedType.Struct)]
        public ChipsNum chipNum;             //筹码倍数
        [MarshalAs(UnmanagedType.Struct)]
        public CountingTime countTime;        //倒计时
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = GlobalDefine.PLAY_COUNT_SIT * 8)]
        public int[] historyData;   //历史记录

        /// <summary>
        /// 游戏倒计时
        /// </summary>
        public int CurrentCountTime;
        /// <summary>
        /// 下注数据数据(下注数据要保存到数据结构里面，保证玩家每一次下注的数据均有效
        /// </summary>
        [MarshalAs(UnmanagedType.Struct)]
        public BetData betData;
        /// <summary>
        /// 牌数据
        /// </summary>
        [MarshalAs(UnmanagedType.Struct)]
        public Deing cardData;
        /// <summary>
        /// 剩余牌数
        /// </summary>
        public int RemainCard;
        /// <summary>
        /// 当前局数
        /// </summary>
        public int RoundCount;
        /// <summary>
        /// 总牌数
        /// </summary>
        public int TotalCardCount;
    }

    /// <summary>
    /// 结算状态
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Serializable]
    public class GameStation_Settle
    {
        /// <summary>
        /// Unlike the other station classes, it has no historyData and carries settleData plus a
        /// one-byte isReconnect flag before the card counts.
        /// </summary>
        public GameState gameState;             //游戏状态
        [MarshalAs(UnmanagedType.Struct)]
        public ChipsNum chipNum;             //筹码倍数
        /// <summary>
        /// Inline; the fields from CurrentCountTime onward follow it directly because Pack=1
        /// removes padding.
        /// </summary>
        [MarshalAs(UnmanagedType.Struct)]
        public CountingTime countTime;        //倒计时

        /// <summary>
        /// 游戏倒计时
        /// </summary>
        public int CurrentCountTime;
        /// <summary>
        /// 游戏结算
        /// </summary>
        [MarshalAs(UnmanagedType.Struct)]
        public SettleData settleData;
        /// <summary>
        /// 是否是断线重连
        /// </summary>
        public byte isReconnect;
        /// <summary>
        /// 剩余牌数
        /// </summary>
        public int RemainCard;
        /// <summary>
        /// 当前局数
        /// </summary>
        public int RoundCount;
        /// <summary>
        /// 总牌数
        /// </summary>
        public int TotalCardCount;
    }
    /// <summary>
    /// 空闲阶段
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Serializable]
    public class Free
    {
    }

    /// <summary>
    /// 下注阶段
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Serializable]
    public class Bet
    {
        /// <summary>
        ///是否为提示下注
        /// </summary>
        public byte byIsPromptXiaZhu;

        /// <summary>
        /// 当局游戏局数
        /// </summary>
        public int RoundCount;

    }

    /// <summary>
    /// 洗牌阶段
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Serializable]
    public class Deal
    {
    }

    /// <summary>
    /// 玩家下注
    /// </summary>
    [StructLayout(LayoutKind.Sequential,Pack=1)]
    [Serializable]
    public class UserBet
    {
        /// <summary>
        /// 下注玩家逻辑号
        /// </summary>
        public byte logicNo;
        /// <summary>
        /// 筹码序号
        /// </summary>
        public int chipType;
        /// <summary>
        /// 下注区域
        /// </summary>
        public int betArea;
    }

    /// <summary>
    /// 玩家下注返回
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential,Pack=1)]
    public class UserBetResult
    {
        /// <summary>
        /// 下注玩家逻辑号
        /// </summary>
        public byte logicNo;
        /// <summary>
        /// 下注金额
        /// </summary>
        public long betMoney;
        /// <summary>
        /// 下注区域
        /// </summary>
        public int betArea;
        /// <summary>
        /// 玩家整体下注区域情况
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray,SizeConst =5)]
        public long[] PlayerAreaTotalBet;
        /// <summary>
        /// 整体下注情况
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        public long[] AreaTotalBet;

        /// <summary>
        /// 自己的下注
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        public long[] MyAreaBet;

    }

    /// <summary>
    /// Three ints, so with Pack=1 the packet body is 12 bytes.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class UserBetError
    {
        /// <summary>
        /// 多控筹码错误值
        /// </summary>
        public int ChouMaType;
        /// <summary>
        /// 下注区域错误值
        /// </summary>
        public int NoteArea;
        /// <summary>
        /// 下注错误类型
        /// </summary>
        public int Error;
    }


    /// <summary>
    /// Each event class below wraps one decoded packet: the constructor stores it, EventType
    /// returns a fixed BJL_EventID, DestroySelf does nothing, and ToSring returns the event ID's
    /// name.
    /// </summary>
    public class GAMESTATION_FREE_EVENT : Common.IDestroy, EventHandleModel.IEvent
    {
        /// <summary>
        /// Holds the object produced by BytesToStruct; handlers read it through this field.
        /// </summary>
        public GameStation_Free data;

        public GAMESTATION_FREE_EVENT(GameStation_Free _data)
        {
            this.data = _data;
        }

        /// <summary>
        /// The value the event system uses to route this event to its handlers.
        /// </summary>
        public Enum EventType
        {
            get
            {
                return BJL_EventID.GameStation_Free;
            }
        }

        /// <summary>
        /// Nothing is released; the wrapped object stays reachable for as long as handlers
        /// reference it.
        /// </summary>
        public void DestroySelf()
        {
        }

        /// <summary>
        /// Gives the enum name of the event ID, useful for logging.
        /// </summary>
        public string ToSring()
        {
            return this.EventType.ToString();
        }
    }

    /// <summary>
    /// Pushed by InitGameState when GameStatus is GS_Bet and the packet size check passes.
    /// </summary>
    public class GAMESTATION_BET_EVENT : Common.IDestroy, EventHandleModel.IEvent
    {
        public GameStation_Bet data;
        public GAMESTATION_BET_EVENT(GameStation_Bet _data)
        {
            this.data = _data;
        }
        public Enum EventType
        {
            get
            {
                return BJL_EventID.GameStation_Bet;
            }
        }

        public void DestroySelf()
        {
        }

        public string ToSring()
        {
            return this.EventType.ToString();
        }
    }

    /// <summary>
    /// Pushed when GameStatus is GS_Deing, carrying bet data and card data together.
    /// </summary>
    public class GAMESTATION_DEING_EVENT : Common.IDestroy, EventHandleModel.IEvent
    {
        public GameStation_Deing data;
        public GAMESTATION_DEING_EVENT(GameStation_Deing _data)
        {
            this.data = _data;
        }
        public Enum EventType
        {
            get
            {
                return BJL_EventID.GameStation_Deing;
            }
        }

        public void DestroySelf()
        {
        }

        public string ToSring()
        {
            return this.EventType.ToString();
        }
    }

    /// <summary>
    /// Pushed when GameStatus is GS_Deal; its payload has the same layout as the Deing station.
    /// </summary>
    public class GAMESTATION_DEAL_EVENT : Common.IDestroy, EventHandleModel.IEvent
    {
        public GameStation_Deal data;

        public GAMESTATION_DEAL_EVENT(GameStation_Deal _data)
        {
            this.data = _data;
        }

        public Enum EventType
        {
            get
            {
                return BJL_EventID.GameStation_Deal;
            }
        }

        public void DestroySelf()
        {
        }

        public string ToSring()
        {
            return this.EventType.ToString();
        }
    }

    /// <summary>
    /// Pushed when GameStatus is GS_Settle; isReconnect inside the data tells handlers whether the
    /// packet arrived on reconnection.
    /// </summary>
    public class GAMESTATION_SETTLE_EVENT : Common.IDestroy, EventHandleModel.IEvent
    {
        public GameStation_Settle data;
        public GAMESTATION_SETTLE_EVENT(GameStation_Settle _data)
        {
            this.data = _data;
        }

        public Enum EventType
        {
            get
            {
                return BJL_EventID.GameStation_Settle;
            }
        }

        public void DestroySelf()
        {
        }

        public string ToSring()
        {
            return this.EventType.ToString();
        }
    }

    /// <summary>
    /// Pushed for S_C_FREE; Free has no fields, so the event only signals the phase change.
    /// </summary>
    public class FREE_EVENT : Common.IDestroy, EventHandleModel.IEvent
    {
        public Free data;
        public FREE_EVENT(Free _data)
        {
            this.data = _data;
        }
        public Enum EventType
        {
            get
            {
                return BJL_EventID.Free;
            }
        }

        public void DestroySelf()
        {
        }

        public string ToSring()
        {
            return this.EventType.ToString();
        }
    }

    /// <summary>
    /// Carries a batch of bet results; ProcessGameLogic queues results in BetPools, and this
    /// wrapper packages a list of them.
    /// </summary>
    public class USER_BET_EVENT : Common.IDestroy, EventHandleModel.IEvent
    {
        public List<UserBetResult> data = new List<UserBetResult>();
        public USER_BET_EVENT(List<UserBetResult> _data)
        {
            // Copies the entries one by one, so later adds or removes on the caller's list do not
            // change this event; the UserBetResult objects themselves are shared.
            for (int i=0;i<_data.Count;i++)
            {
                data.Add(_data[i]);
            }
        }
        public Enum EventType
        {
            get
            {
                return BJL_EventID.UserBet;
            }
        }

        public void DestroySelf()
        {
        }

        public string ToSring()
        {
            return this.EventType.ToString();
        }
    }

    /// <summary>
    /// Wraps a single UserBetResult under the MyBet event ID.
    /// </summary>
    public class MY_BET_EVENT : Common.IDestroy, EventHandleModel.IEvent
    {
        public UserBetResult data;
        public MY_BET_EVENT(UserBetResult _data)
        {
            this.data = _data;
        }
        public Enum EventType
        {
            get
            {
                return BJL_EventID.MyBet;
            }
        }

        public void DestroySelf()
        {
        }

        public string ToSring()
        {
            return this.EventType.ToString();
        }
    }

    /// <summary>
    /// Pushed for S_C_XIA_ZHU_ERROR with the three error codes of a rejected bet.
    /// </summary>
    public class USER_BET_ERROR_EVENT : Common.IDestroy, EventHandleModel.IEvent
    {
        public UserBetError data;
        public USER_BET_ERROR_EVENT(UserBetError _data)
        {
            this.data = _data;
        }

        public Enum EventType
        {
            get
            {
                return BJL_EventID.UserBetError;
            }
        }

        public void DestroySelf()
        {
        }

        
        public string ToSring()
        {
            return this.EventType.ToString();
        }
    }
    /// <summary>
    /// 开牌阶段
    /// </summary>
    public class DEING_EVENT : Common.IDestroy, EventHandleModel.IEvent
    {
        /// <summary>
        /// Pushed for S_C_DEING with the card data decoded from the notification.
        /// </summary>
        public Deing data;
        public DEING_EVENT(Deing _data)
        {
            this.data = _data;
        }

        public Enum EventType
        {
            get
            {
                return BJL_EventID.Deing;
            }
        }

        public void DestroySelf()
        {
        }

        public string ToSring()
        {
            return this.EventType.ToString();
        }
    }

    /// <summary>
    /// 结算阶段
    /// </summary>
    public class SETTLE_EVENT : Common.IDestroy, EventHandleModel.IEvent
    {
        /// <summary>
        /// Pushed for S_C_SETTLE only after the packet length passes AssertSize.
        /// </summary>
        public SettleData data;
        public SETTLE_EVENT(SettleData _data)
        {
            this.data = _data;
        }
        public Enum EventType
        {
            get
            {
                return BJL_EventID.Settle;
            }
        }
        public void DestroySelf()
        {
        }

        public string ToSring()
        {
            return this.EventType.ToString();
        }
    }

    /// <summary>
    /// 下注阶段
    /// </summary>
    public class BET_EVENT : Common.IDestroy, EventHandleModel.IEvent
    {
        /// <summary>
        /// Pushed for S_C_BETING; data carries the prompt flag and the round count.
        /// </summary>
        public Bet data;
        public BET_EVENT(Bet _data)
        {
            this.data = _data;
        }

        public Enum EventType
        {
            get
            {
                return BJL_EventID.Bet;
            }
        }

        public void DestroySelf()
        {
        }

        public string ToSring()
        {
            return this.EventType.ToString();
        }
    }

    public class USER_LIST_CHANGE_EVENT : Common.IDestroy, EventHandleModel.IEvent
    {
        /// <summary>
        /// AddRange copies the membership at construction, which matters because PlayerList is
        /// mutated again later, e.g. when a player stands.
        /// </summary>
        public List<RoomInterface.RoomPlayer> data = new List<RoomInterface.RoomPlayer>();
        public USER_LIST_CHANGE_EVENT(List<RoomInterface.RoomPlayer> _data)
        {
            this.data.AddRange(_data);
        }
        public Enum EventType
        {
            get
            {
                return BJL_EventID.UserListChang;
            }
        }

        public void DestroySelf()
        {
        }

        public string ToSring()
        {
            return this.EventType.ToString();
        }
    }
    /// <summary>
    /// 桌子上用户改变
    /// </summary>
    public class DESK_USER_CHANGE_EVENT : Common.IDestroy, EventHandleModel.IEvent
    {
        /// <summary>
        /// Fixed to 8 slots; seats the source does not cover stay null.
        /// </summary>
        public RoomInterface.RoomPlayer[] _data = new RoomInterface.RoomPlayer[8];
        public DESK_USER_CHANGE_EVENT(RoomInterface.RoomPlayer[] data)
        {
            // Copies data.Length entries; a source longer than 8 makes Array.Copy throw
            // ArgumentException. The RoomPlayer objects are shared, not cloned.
            Array.Copy(data,_data, data.Length);
        }
        public Enum EventType
        {
            get
            {
                return BJL_EventID.DeskUserChange;
            }
        }

        public void DestroySelf()
        {
        }

        public string ToSring()
        {
            return this.EventType.ToString();
        }
    }
    /// <summary>
    /// 游戏逻辑类
    /// </summary>
    public class BJL_GameLogicTable : GameLogicBase
    {
        /// <summary>
        /// 游戏逻辑
        /// </summary>
        private static BJL_GameLogicTable instance = null;
        /// <summary>
        /// 下注集合用于渲染
        /// </summary>
        public Queue<UserBetResult> BetPools = new Queue<UserBetResult>();

        /// <summary>
        /// 构造函数
        /// </summary>
        private  BJL_GameLogicTable(byte deskno, int maxplayers):base(deskno,maxplayers)
        {
            // The base constructor has already run here, so this passes the desk and logic seat
            // held in _MyUserInfo to the base class's seat bookkeeping.
            base.UpdateDeskSeat(_MyUserInfo.DeskNo, _MyUserInfo.LogicSeat);
        }

        /// <summary>
        /// Created on first access with desk 0 and PLAY_COUNT players; DestroySelf resets the
        /// field, so the next access builds a fresh table.
        /// </summary>
        public static BJL_GameLogicTable Instance
        {
            get
            {
                if (instance==null)
                {
                    instance = new BJL_GameLogicTable(0,GlobalDefine.PLAY_COUNT);
                }
                return instance;
            }
        }

        /// <summary>
        /// Lets callers check for a live table without the side effect of Instance creating one.
        /// </summary>
        public static bool Alive
        {
            get
            {
                return instance != null;
            }
        }

        /// <summary>
        /// 处理游戏场景状态包
        /// </summary>
        /// <param name="data"></param>
        protected override void dealGameStationResp(byte[] data)
        {
            // Any exception is logged with its stack trace and swallowed; steps after the throwing
            // one are skipped, so e.g. a failure in InityPlayerList means no station event is
            // pushed.
            try
            {
                GameController.Instance.PrintMsg("处理游戏状态，数据长度："+data.Length);
                // The base handler runs first; InitGameState reads this.GameStatus afterwards to
                // choose the packet layout.
                base.dealGameStationResp(data);
                GameController.Instance.PrintMsg("初始化角色信息");
                // Running this before InitGameState means the seat and player list events are
                // queued ahead of the station event.
                this.InityPlayerList();
                GameController.Instance.PrintMsg("初始化游戏状态");
                this.InitGameState(data);
            }
            catch (Exception e)
            {
                GameController.Instance.PrintMsg("错误:"+e.Message+" "+e.StackTrace);
            }
        }

        /// <summary>
        /// Casts the state to byte, which then widens to uint for the other overload.
        /// </summary>
        private void DebugShow(GameState gamestate,int len,Type t)
        {
            this.DebugShow(((byte)gamestate), len, t);
        }

        /// <summary>
        /// Logs the code, the received length and the marshalled size of the target type, so a
        /// layout mismatch shows up as differing numbers.
        /// </summary>
        private void DebugShow(uint code,int len,Type t)
        {
            string str = string.Format("gamestate:{0},datalen:{1},typesize{2}", code, len, HNNetToolKit.Instance.ObjectSize(t));
            GameController.Instance.PrintMsg(str);
        }

        /// <summary>
        /// For each known state: build an empty instance to get its type, log sizes, reject a wrong
        /// length, convert the bytes, push the wrapping event. A state not listed falls through and
        /// nothing is pushed.
        /// </summary>
        private void InitGameState(byte[] data)
        {
            GameState state = (GameState)this.GameStatus;
            GameController.Instance.PrintMsg("进入状态ID:" + this.GameStatus);
            switch (state)
            {
                // Both states share the free layout and raise the same GAMESTATION_FREE_EVENT.
                case GameState.GS_WaitNext:
                case GameState.GS_Free:
                    {
                        GameStation_Free statusFree = new GameStation_Free();
                        this.DebugShow(state,data.Length, statusFree.GetType());
                        // When AssertSize rejects the length, the method returns without
                        // converting or pushing anything, so handlers never see a half-read
                        // station.
                        if(!HNNetToolKit.Instance.AssertSize(data.Length, statusFree.GetType()))
                        {
                            return;
                        }
                        // BytesToStruct returns a new object; the instance created above served
                        // only to supply the type.
                        statusFree = (GameStation_Free)HNNetToolKit.Instance.BytesToStruct(data, statusFree.GetType());
                        GAMESTATION_FREE_EVENT ev = new GAMESTATION_FREE_EVENT(statusFree);
                        PushEvent(ev);
                        break;
                    }
                // Same sequence as the free case, with the bet layout.
                case GameState.GS_Bet:
                    {
                        GameStation_Bet statusBet = new GameStation_Bet();
                        this.DebugShow(state, data.Length, statusBet.GetType());
                        if (!HNNetToolKit.Instance.AssertSize(data.Length, statusBet.GetType()))
                        {
                            return;
                        }
                        statusBet = (GameStation_Bet)HNNetToolKit.Instance.BytesToStruct(data, statusBet.GetType());
                        GAMESTATION_BET_EVENT ev = new GAMESTATION_BET_EVENT(statusBet);
                        this.PushEvent(ev);
                        break;
                    }
                // Same sequence, with the layout that adds card data.
                case GameState.GS_Deing:
                    {
                        GameStation_Deing statusDeing = new GameStation_Deing();
                        this.DebugShow(state, data.Length, statusDeing.GetType());
                        if (!HNNetToolKit.Instance.AssertSize(data.Length, statusDeing.GetType()))
                        {
                            return;
                        }
                        statusDeing = (GameStation_Deing)HNNetToolKit.Instance.BytesToStruct(data, statusDeing.GetType());
                        GAMESTATION_DEING_EVENT gameSatuDe = new GAMESTATION_DEING_EVENT(statusDeing);
                        this.PushEvent(gameSatuDe);
                        break;
                    }
                // Same sequence as the Deing case; only the event type differs.
                case GameState.GS_Deal:
                    {
                        GameStation_Deal statusDeal = new GameStation_Deal();
                        this.DebugShow(state, data.Length, statusDeal.GetType());
                        if (!HNNetToolKit.Instance.AssertSize(data.Length, statusDeal.GetType()))
                        {
                            return;
                        }
                        statusDeal = (GameStation_Deal)HNNetToolKit.Instance.BytesToStruct(data, statusDeal.GetType());
                        GAMESTATION_DEAL_EVENT ev = new GAMESTATION_DEAL_EVENT(statusDeal);
                        this.PushEvent(ev);
                        break;
                    }
                // Same sequence; the settle layout carries settleData instead of history.
                case GameState.GS_Settle:
                    {
                        GameStation_Settle statusSettle = new GameStation_Settle();
                        this.DebugShow(state, data.Length, statusSettle.GetType());
                        if (!HNNetToolKit.Instance.AssertSize(data.Length, statusSettle.GetType()))
                        {
                            return;
                        }
                        statusSettle = (GameStation_Settle)HNNetToolKit.Instance.BytesToStruct(data, statusSettle.GetType());
                        GAMESTATION_SETTLE_EVENT ev = new GAMESTATION_SETTLE_EVENT(statusSettle);
                        this.PushEvent(ev);
                        break;
                    }
            }
        }

        /// <summary>
        /// The base class processes the package first; the game-specific handling then runs on the
        /// same package.
        /// </summary>
        protected override void dealGameMessage(IProtocol package)
        {
            base.dealGameMessage(package);
            this.ProcessNotify(package);
           
        }

        /// <summary>
        /// 处理游戏推送消息逻辑处理
        /// </summary>
        /// <param name="package">消息包</param>
        public void ProcessNotify(IProtocol package)
        {
            // The assistant ID picks the handler and the payload bytes are converted in that
            // handler.
            byte[] data = package.GetData();
            uint bAssistantID = package.AssID;
            this.ProcessGameLogic(data, bAssistantID);
        }

        /// <summary>
        /// 处理游戏逻辑
        /// </summary>
        /// <param name="data"></param>
        /// <param name="bAssistantID"></param>
        private void ProcessGameLogic(byte[] data, uint bAssistantID)
        {
            // Assistant IDs not listed here are ignored. Only the settle case checks the packet
            // length before conversion.
            switch (bAssistantID)
            {
                case BJL_ProtocolID.S_C_FREE:
                    {
                        Free freedata = new Free();
                        // The ID is offset by 100000 in the log only, e.g. an ID of 5 is printed
                        // as 100005, so notification codes stand apart from game state codes.
                        this.DebugShow(bAssistantID+100000, data.Length, freedata.GetType());
                        freedata = (Free)HNNetToolKit.Instance.BytesToStruct(data, freedata.GetType());
                        FREE_EVENT freeEvent = new FREE_EVENT(freedata);
                        this.PushEvent(freeEvent);
                        break;
                    }
                case BJL_ProtocolID.S_C_BETING:
                    {
                        Bet bet = new Bet();
                        this.DebugShow(bAssistantID + 100000, data.Length, bet.GetType());
                        // No size check here, so conversion runs on whatever length arrived.
                        bet = (Bet)HNNetToolKit.Instance.BytesToStruct(data, bet.GetType());
                        BET_EVENT ev = new BET_EVENT(bet);
                        this.PushEvent(ev);
                        break;
                    }
                case BJL_ProtocolID.S_C_DEING:
                    {
                        Deing deing;
                        deing = new Deing();
                        // Logged with its type size so a mismatch with the received length can be
                        // seen.
                        this.DebugShow(bAssistantID + 100000, data.Length, deing.GetType());
                        deing = (Deing)HNNetToolKit.Instance.BytesToStruct(data, deing.GetType());
                        DEING_EVENT ev = new DEING_EVENT(deing);
                        this.PushEvent(ev);
                        break;
                    }
                case BJL_ProtocolID.S_C_SETTLE:
                    {
                        SettleData data_settle;
                        data_settle = new SettleData();
                        this.DebugShow(bAssistantID + 100000, data.Length, data_settle.GetType());
                        // Too short or too long a packet returns early and no settle event is
                        // pushed.
                        if (!HNNetToolKit.Instance.AssertSize(data.Length, data_settle.GetType()))
                        {
                            return;
                        }
                        data_settle = (SettleData)HNNetToolKit.Instance.BytesToStruct(data, data_settle.GetType());
                        SETTLE_EVENT ev = new SETTLE_EVENT(data_settle);
                        this.PushEvent(ev);
                        break;
                    }
               
                // Successful bets are not pushed as events; they are queued for a consumer that
                // dequeues BetPools.
                case BJL_ProtocolID.S_C_XIA_ZHU_RESULT://下注成功
                    {
                        UserBetResult Bt_Result = new UserBetResult();
                        this.DebugShow(bAssistantID + 100000, data.Length, Bt_Result.GetType());
                        Bt_Result = (UserBetResult)HNNetToolKit.Instance.BytesToStruct(data, Bt_Result.GetType());
                        // Skips the queue when conversion yields null.
                        if (Bt_Result==null)
                        {
                            return;
                        }
                        // Enqueue is done under a lock on the queue object, so code that dequeues
                        // must lock the same object.
                        lock (this.BetPools)
                        {
                            this.BetPools.Enqueue(Bt_Result);
                        }
                        break;
                    }
                // Rejections, unlike successes, are pushed straight away as an event.
                case BJL_ProtocolID.S_C_XIA_ZHU_ERROR:
                    {
                        UserBetError Bt_Result = new UserBetError();
                        this.DebugShow(bAssistantID + 100000, data.Length, Bt_Result.GetType());
                        Bt_Result = (UserBetError)HNNetToolKit.Instance.BytesToStruct(data, Bt_Result.GetType());
                        USER_BET_ERROR_EVENT ev = new USER_BET_ERROR_EVENT(Bt_Result);
                        this.PushEvent(ev);
                        break;
                    }

            }

        }

        /// <summary>
        /// 玩家下注
        /// </summary>
        /// <param name="data"></param>
        public void PlayerBet(UserBet data)
        {
            // Sends the chip index, area and logic number under C_S_XIA_ZHU; SendData handles
            // serialization.
            base.SendData(BJL_ProtocolID.C_S_XIA_ZHU,data);
        }

        /// <summary>
        /// Empty override: updates about the local player's own data get no game-specific handling.
        /// </summary>
        protected override void dealPlayerDataSelf(RoomInterface.RoomPlayer user)
        {
        }
        /// <summary>
        /// 释放自己
        /// </summary>
        public override void DestroySelf()
        {
            // Empties the queue, drops it, lets the base class clean up, then clears the singleton
            // so Instance creates a new table next time.
            this.BetPools.Clear();
            this.BetPools = null;
            base.DestroySelf();
            instance = null;
        }

        /// <summary>
        /// 判断玩家是否是我的桌子
        /// </summary>
        /// <param name="DeskNo"></param>
        /// <returns></returns>
        private bool JudgePlayerInMyDesk(int DeskNo)
        {
            // Returns false when the local player's record is missing, so callers treat that case
            // as another desk.
            RoomInterface.RoomPlayer myGameInfo = this.GetMySelfRoomPlayerInfo();
            if (myGameInfo == null)
            {
                return false;
            }
            return myGameInfo.DeskNo == DeskNo;
        }

        /// <summary>
        /// 初始化游戏配置数据
        /// </summary>
        private void InitGameconfigData(int DeskNo)
        {
            //筹码复位
            BJL_Gameconfig.Instance.PlayerList.Clear();
            // Resets the bet flag and marks no chip selected with -1.
            BJL_Gameconfig.Instance.PlayerBet = false;
            BJL_Gameconfig.Instance.BetChipType = -1;
            // Clears the first 8 entries of each seat array before they are refilled.
            Array.Clear(BJL_Gameconfig.Instance.DeskPlayer, 0, 8);
            Array.Clear(BJL_Gameconfig.Instance.DeskPlayerCurrentMoney, 0, 8);
            Array.Clear(BJL_Gameconfig.Instance.DeskPlayerChangeMoney, 0, 8);
            Array.Clear(BJL_Gameconfig.Instance.DeskPlayerAfterBetMoney, 0, 8);

            //玩家信息赋值
            BJL_Gameconfig.Instance.PlayerList.AddRange(GameController.Instance.RoomContent.PlayerModule.FindGamePlayers(DeskNo));
            // Remove drops the first entry equal to the local player's record, leaving only the
            // other players in the list.
            BJL_Gameconfig.Instance.PlayerList.Remove(GetMySelfRoomPlayerInfo());
            BJL_Gameconfig.Instance.myCurrentMoney = this.GetMySelfRoomPlayerInfo().Money;

            // With no other players the method returns before pushing DESK_USER_CHANGE_EVENT, so
            // seats stay cleared.
            if (BJL_Gameconfig.Instance.PlayerList.Count == 0)
            {
                return;
            }
            // Enough players to fill every seat: the first DeskPlayer.Length players are seated in
            // list order, e.g. 10 others with 8 seats seats players 0 to 7.
            if (BJL_Gameconfig.Instance.PlayerList.Count >= BJL_Gameconfig.Instance.DeskPlayer.Length)
            {
                for (int i = 0; i < BJL_Gameconfig.Instance.DeskPlayer.Length; i++)
                {
                    BJL_Gameconfig.Instance.DeskPlayer[i] = BJL_Gameconfig.Instance.PlayerList[i];
                    // Both money arrays start at the same value; they are separate so one can
                    // change during betting while the other keeps the starting amount.
                    BJL_Gameconfig.Instance.DeskPlayerCurrentMoney[i] =
                        BJL_Gameconfig.Instance.DeskPlayer[i].Money;
                    BJL_Gameconfig.Instance.DeskPlayerAfterBetMoney[i] =
                        BJL_Gameconfig.Instance.DeskPlayer[i].Money;
                }
            }
            else
            {
                // Fewer players than seats: i holds the count and Length walks 0 to count minus 1,
                // e.g. 3 players fill seats 0 to 2 and seats 3 to 7 stay null from the clear
                // above.
                for (int i = BJL_Gameconfig.Instance.PlayerList.Count, Length = 0; Length < i; Length++)
                {
                    BJL_Gameconfig.Instance.DeskPlayer[Length] = BJL_Gameconfig.Instance.PlayerList[Length];
                    BJL_Gameconfig.Instance.DeskPlayerCurrentMoney[Length] =
                        BJL_Gameconfig.Instance.DeskPlayer[Length].Money;
                    BJL_Gameconfig.Instance.DeskPlayerAfterBetMoney[Length] =
                        BJL_Gameconfig.Instance.DeskPlayer[Length].Money;
                }
            }

            // The event copies the seat array, so later reseating does not alter what handlers
            // receive.
            DESK_USER_CHANGE_EVENT ev = new DESK_USER_CHANGE_EVENT(BJL_Gameconfig.Instance.DeskPlayer);
            PushEvent(ev);
        }

        /// <summary>
        /// 初始化玩家列表
        /// </summary>
        private void InityPlayerList()
        {
            // Without the local player's record no desk is known, so nothing is rebuilt and no
            // event is pushed.
            RoomInterface.RoomPlayer myGameInfo = GetMySelfRoomPlayerInfo();
            if (myGameInfo==null)
            {
                UnityEngine.Debug.LogError("个人信息为空！");
                return;
            }
            // The desk number decides which players FindGamePlayers returns.
            int DeskNo = GetMySelfRoomPlayerInfo().DeskNo;
            InitGameconfigData(DeskNo);
            // The event takes a snapshot of the rebuilt list.
            USER_LIST_CHANGE_EVENT playerListEvent = new USER_LIST_CHANGE_EVENT(BJL_Gameconfig.Instance.PlayerList);
            PushEvent(playerListEvent);
        }

        /// <summary>
        /// 接受到有玩家坐下消息
        /// </summary>
        /// <param name="UserID"></param>
        /// <param name="DeskNo"></param>
        /// <param name="LogicSeat"></param>
        /// <param name="UserState"></param>
        protected override void dealUserSitResp(int UserID, int DeskNo, int LogicSeat, int UserState)
        {
            // Both events are pushed even when the sit is at another desk and ChangeUserList left
            // the shared state unchanged.
            base.dealUserSitResp(UserID, DeskNo, LogicSeat, UserState);
            ChangeUserList(DeskNo, UserID);
            PushEvent(new DESK_USER_CHANGE_EVENT(BJL_Gameconfig.Instance.DeskPlayer));
            PushEvent(new USER_LIST_CHANGE_EVENT(BJL_Gameconfig.Instance.PlayerList));
        }

        /// <summary>
        /// 改变玩家列表
        /// </summary>
        /// <param name="DeskNo"></param>
        /// <param name="UserID"></param>
        private void ChangeUserList(int DeskNo, int UserID)
        {
            // Sits at other desks leave PlayerList and the seat arrays untouched.
            if (!JudgePlayerInMyDesk(DeskNo))
            {
                return;
            }

            //总玩家
            BJL_Gameconfig.Instance.PlayerList.Clear();
            // Rebuilt from the room's players at this desk rather than patched, so a repeated sit
            // message yields the same list.
            BJL_Gameconfig.Instance.PlayerList.AddRange(GameController.Instance.RoomContent.PlayerModule.FindGamePlayers(DeskNo));
            BJL_Gameconfig.Instance.PlayerList.Remove(GetMySelfRoomPlayerInfo());

            // Captured after removing the local player, so the count covers other players only.
            int playercount = BJL_Gameconfig.Instance.PlayerList.Count;
            int deskCount = BJL_Gameconfig.Instance.DeskPlayer.Length;
            //赋值
            if (playercount>deskCount)
            {
                // More players than seats: only the first deskCount are seated, in list order.
                Array.Copy(BJL_Gameconfig.Instance.PlayerList.ToArray(), BJL_Gameconfig.Instance.DeskPlayer, deskCount);
            }
            else
            {
                // Covers playercount equal to or below deskCount; with 8 and 8 the result is the
                // same as the branch above.
                Array.Copy(BJL_Gameconfig.Instance.PlayerList.ToArray(), BJL_Gameconfig.Instance.DeskPlayer, playercount);
            }
            //金币赋值
            for (int i = 0; i < deskCount; i++)
            {
                // Money is refreshed for every seat; an empty seat gets 0 in both arrays.
                if (BJL_Gameconfig.Instance.DeskPlayer[i]!=null)
                {
                    BJL_Gameconfig.Instance.DeskPlayerCurrentMoney[i] =
                    BJL_Gameconfig.Instance.DeskPlayer[i].Money;
                    BJL_Gameconfig.Instance.DeskPlayerAfterBetMoney[i] =
                        BJL_Gameconfig.Instance.DeskPlayer[i].Money;
                }
                else
                {
                    BJL_Gameconfig.Instance.DeskPlayerCurrentMoney[i] = 0;
                    BJL_Gameconfig.Instance.DeskPlayerAfterBetMoney[i] =0;
                }

            }
        }

        /// <summary>
        /// 玩家站起
        /// </summary>
        /// <param name="UserID"></param>
        /// <param name="DeskNo"></param>
        /// <param name="LogicSeat"></param>
        /// <param name="UserState"></param>
        protected override void dealUserUpResp(int UserID, int DeskNo, int LogicSeat, int UserState)
        {
            // The base handler runs for every desk; the rest applies only to the local player's
            // desk.
            base.dealUserUpResp(UserID, DeskNo, LogicSeat, UserState);
            if (!JudgePlayerInMyDesk(DeskNo))
            {
                return;
            }
            // Removes only the first entry with this UserID.
            for (int i = 0; i < BJL_Gameconfig.Instance.PlayerList.Count; i++)
            {
                if (BJL_Gameconfig.Instance.PlayerList[i].UserID == UserID)
                {
                    BJL_Gameconfig.Instance.PlayerList.RemoveAt(i);
                    break;
                }
            }

            // The list event goes out before the seat arrays are updated, and only the seat event
            // depends on the leaving player having been seated.
            PushEvent(new USER_LIST_CHANGE_EVENT(BJL_Gameconfig.Instance.PlayerList));

            // Counts seat rebuilds; a nonzero count triggers the final refresh and the seat event.
            int bChangeType = 0;
            // Taken after the removal, so the leaving player is no longer counted.
            int _playerCount = BJL_Gameconfig.Instance.PlayerList.Count;
            int _deskCount = BJL_Gameconfig.Instance.DeskPlayer.Length;
            try
            {
                // The money arrays are refreshed from the seat array as the loop walks it. A
                // rebuild partway through changes DeskPlayer, so every seat is refreshed again
                // after the loop when a rebuild happened.
                for (int i = 0; i < BJL_Gameconfig.Instance.DeskPlayer.Length; i++)
                {
                    if (BJL_Gameconfig.Instance.DeskPlayer[i] != null)
                    {
                        BJL_Gameconfig.Instance.DeskPlayerCurrentMoney[i] =
                            BJL_Gameconfig.Instance.DeskPlayer[i].Money;
                        BJL_Gameconfig.Instance.DeskPlayerAfterBetMoney[i] =
                            BJL_Gameconfig.Instance.DeskPlayer[i].Money;
                        // Only when the leaving player occupies seat i are the seats rebuilt from
                        // PlayerList.
                        if (BJL_Gameconfig.Instance.DeskPlayer[i].UserID == UserID)
                        {


                            //各桌玩家
                            if (_playerCount >= _deskCount)
                            {
                                //userlist中有足够的玩家可以填入
                                Array.Copy(BJL_Gameconfig.Instance.PlayerList.ToArray(), BJL_Gameconfig.Instance.DeskPlayer, _deskCount);
                            }
                            else if (_playerCount>0)
                            {
                                // E.g. 5 remaining players: all 8 seats are cleared, then seats 0
                                // to 4 are filled and 5 to 7 stay null.
                                Array.Clear(BJL_Gameconfig.Instance.DeskPlayer,0,8);
                                Array.Copy(BJL_Gameconfig.Instance.PlayerList.ToArray(), BJL_Gameconfig.Instance.DeskPlayer, _playerCount);
                            }
                            else
                            {
                               // No other players left, so every seat becomes empty.
                               Array.Clear(BJL_Gameconfig.Instance.DeskPlayer, 0, BJL_Gameconfig.Instance.DeskPlayer.Length);
                            }
                            bChangeType++;
                        }
                    }
                    else
                    {
                        BJL_Gameconfig.Instance.DeskPlayerCurrentMoney[i] = 0;
                        BJL_Gameconfig.Instance.DeskPlayerAfterBetMoney[i] = 0;
                    }

                }
            }
            catch (Exception e)
            {
                // An exception ends the loop early but is only logged; the refresh below still
                // runs when a rebuild was counted.
                UnityEngine.Debug.LogException(e);
            }

            // When the leaving player held no seat, the seat arrays keep their previous contents
            // and no seat event is pushed.
            if (bChangeType > 0)
            {
                for (int i = 0; i < BJL_Gameconfig.Instance.DeskPlayer.Length; i++)
                {
                    if (BJL_Gameconfig.Instance.DeskPlayer[i] != null)
                    {
                        BJL_Gameconfig.Instance.DeskPlayerCurrentMoney[i] =
                            BJL_Gameconfig.Instance.DeskPlayer[i].Money;
                        BJL_Gameconfig.Instance.DeskPlayerAfterBetMoney[i] =
                            BJL_Gameconfig.Instance.DeskPlayer[i].Money;
                    }
                    else
                    {
                        BJL_Gameconfig.Instance.DeskPlayerCurrentMoney[i] = 0;
                        BJL_Gameconfig.Instance.DeskPlayerAfterBetMoney[i] = 0;
                    }
                }
                // Handlers receive a copy of the rebuilt seats with the refreshed money values
                // already in place.
                DESK_USER_CHANGE_EVENT ev = new DESK_USER_CHANGE_EVENT(BJL_Gameconfig.Instance.DeskPlayer);
                PushEvent(ev);
            }

        }
    }
}
