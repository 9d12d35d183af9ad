/*
 * Holds the shared client state of one table session: game state, the selected chip type,
 * countdown values, the chip counts on the table, the player list, eight seat slots with four
 * money arrays, recent results, a bet list and a repeat-bet flag. It is a lazily created
 * singleton: Instance builds a fresh object on first use, and IsAlive reports whether one exists
 * without creating it. DestroySelf drops every collection and the instance itself, so the next
 * Instance access starts again from default values. BJL_HistoryView reads HistoryList from here
 * when it redraws.
 */
using RoomInterface;
using System.Collections.Generic;
using UnityEngine;

namespace Baccarat_New
{
    public class BJL_Gameconfig
    {
        #region Properties
        private static BJL_Gameconfig instance;
        /// <summary>
        /// True only while an instance exists; unlike Instance, it never creates one.
        /// </summary>
        public static bool IsAlive
        {
            get { return instance != null; }
        }
        public static BJL_Gameconfig Instance
        {
            get
            {
                // Created on first access and kept until DestroySelf clears it.
                if (instance == null)
                {
                    instance = new BJL_Gameconfig();
                }
                return instance;
            }
        }
        public void DestroySelf()
        {
            // The collections are set to null before the instance is dropped. Code still holding
            // the old object afterwards sees null collections, so callers must read Instance
            // again.
            if (instance != null)
            {
                _CountingTime = null;
                _chipsNums = null;
                _playerList = null;
                _deskPlayer = null;
                _deskPlayerCurrentMoney = null;
                _deskPlayerAfterBetMoney = null;
                _deskPlayerChangeMoney = null;
                _deskPlayerBetChangeMoney = null;
                _historyList = null;
                _myBetList = null;
                _lastBet = null;
                // Value fields such as Gamestate, myCurrentMoney or RepeatBet are not reset here.
                // They return to their defaults only because the next Instance call builds a new
                // object.
                instance = null;
            }
        }
        /// <summary>
        /// 游戏状态
        /// </summary>
        private GameState _gamestate;
        public GameState Gamestate
        {
            get
            {
                return _gamestate;
            }

            set
            {
                _gamestate = value;
            }
        }
        /// <summary>
        /// 当前下注筹码类型
        /// </summary>
        private int _betChipType;
        public int BetChipType
        {
            get
            {
                return _betChipType;
            }

            set
            {
                _betChipType = value;
            }
        }
        /// <summary>
        /// 倒计时计数
        /// </summary>
        int[] _CountingTime = new int[5];
        /// <summary>
        /// Holds five countdown slots by default. The setter stores any array as given, so its
        /// length can differ.
        /// </summary>
        public int[] CountingTime
        {
            get
            {
                return _CountingTime;
            }

            set
            {
                _CountingTime = value;
            }
        }
        /// <summary>
        /// 桌台下注筹码数
        /// </summary>
        private List<int> _chipsNums = new List<int>();
        public List<int> ChipsNums
        {
            get
            {
                return _chipsNums;
            }

            set
            {
                _chipsNums = value;
            }
        }
        //--------------------------------------------------
        private List<RoomPlayer> _playerList = new List<RoomPlayer>();
        public List<RoomPlayer> PlayerList
        {
            get
            {
                return _playerList;
            }

            set
            {
                _playerList = value;
            }
        }
        /// 0~7表示8个座位上的玩家信息 下标是客户端显示位置 根据下面end相关数据进行位置转换 index为逻辑位置
        RoomPlayer[] _deskPlayer = new RoomPlayer[8];
        /// <summary>
        /// Eight seat slots whose entries start as null until a player is assigned.
        /// </summary>
        public RoomPlayer[] DeskPlayer
        {
            get
            {
                return _deskPlayer;
            }
            set
            {
                _deskPlayer = value;
            }
        }
        //--------------------------------------------------
        //--------------------------------------------------
        //下标是座位逻辑位置 从数组值中获取玩家信息 通过下标获取到显示位置
        private long[] _deskPlayerCurrentMoney = new long[8];
        /// <summary>
        /// This array and the three after it each hold eight longs that start at zero and share the
        /// logical-seat indexing above, so one index refers to the same seat in all four.
        /// </summary>
        public long[] DeskPlayerCurrentMoney
        {
            get
            {
                return _deskPlayerCurrentMoney;
            }

            set
            {
                _deskPlayerCurrentMoney = value;
            }
        }
        private long[] _deskPlayerAfterBetMoney = new long[8];
        public long[] DeskPlayerAfterBetMoney
        {
            get
            {
                return _deskPlayerAfterBetMoney;
            }

            set
            {
                _deskPlayerAfterBetMoney = value;
            }
        }
        private long[] _deskPlayerChangeMoney = new long[8];
        public long[] DeskPlayerChangeMoney
        {
            get
            {
                return _deskPlayerChangeMoney;
            }

            set
            {
                _deskPlayerChangeMoney = value;
            }
        }
        private long[] _deskPlayerBetChangeMoney = new long[8];
        public long[] DeskPlayerBetChangeMoney
        {
            get
            {
                return _deskPlayerBetChangeMoney;
            }

            set
            {
                _deskPlayerBetChangeMoney = value;
            }
        }
        //--------------------------------------------------
        //最近记录
        private List<int> _historyList = new List<int>();
        /// <summary>
        /// BJL_HistoryView.RefeshHistoryPage copies this list to an array and draws it only when it
        /// has at least one entry.
        /// </summary>
        public List<int> HistoryList
        {
            get
            {
                return _historyList;
            }

            set
            {
                _historyList = value;
            }
        }
        public bool RepeatBet;
        private List<long> _myBetList = new List<long>();
        public List<long> MyBetList
        {
            get
            {
                return _myBetList;
            }

            set
            {
                _myBetList = value;
            }
        }
        public long myCurrentMoney;
        private bool _playerBet;
        public bool PlayerBet
        {
            get
            {
                return _playerBet;
            }

            set
            {
                _playerBet = value;
            }
        }
        /// <summary>
        /// A public five-element array that DestroySelf sets to null along with the private
        /// collections.
        /// </summary>
        public long[] _lastBet = new long[5];
        /// <summary>
        /// Starts at 0 and is not touched by DestroySelf.
        /// </summary>
        public int totalCardCount;

        #endregion

    }
}
