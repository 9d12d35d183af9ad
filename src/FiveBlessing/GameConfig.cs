/*
 * Holds the shared state of one slot-game session in a singleton. This covers bet settings, pond
 * amounts, the latest spin's win data and per-cell arrays, free-game counters, and flags for auto
 * play, music and click gating. Below it, the event classes each wrap one network message payload
 * and report a fixed GameEventID, so EventCenter listeners can tell them apart by EventType and
 * cast to reach the data.
 */
using System;
using EventHandleModel;
using Tools;
using Common;

namespace FiveBlessing
{
    public class GameConfig : HNSingleton<GameConfig>
    {
        public bool IsFirstTime;//是否是第一次进入游戏
        //Config
        public int BetBaseNum;
        public int BetMultiple;
        public int BetNum;
        public long iWinPond;       //刚刚赢分时的奖池
        public long iPond;          //奖池总数
        public int TypeImgOdds; //刚刚游戏产生的赔率      奖池类型的赔率
        public bool IsAuto = false;

        public long iMoney;
        public long iWinMoney;
        public long iTotalWinMoney;
        public int iWinType;
        public bool changeState;
        public int iScrollMode;
        public int iNextScrollMode;
        public long iScatterTotalMoney;
        public bool isSuper;
        public int ExtraAward;//保存游戏结果返回的额外数据，如果小于0，就是奖池skip奖池类型      
        //每个结果倍数处理方式，如果是免费游戏的话，用额外数据；如果是奖池类型的话就用异常数据，不然就用总结果数据；
        //只有在免费游戏、奖池类型和特异的情况下才用到这个变量
        #region 响应服务器 准备数据
        public bool IsCanClick = true;
        /// <summary>
        /// The codes 1 to 5 have the same values as the FiveBlessingState members below, so either
        /// form can be compared after a cast.
        /// </summary>
        public int GameState = 1;           //1 等待  2 keng注  3 游戏进行中   4 结果结算     5 游戏结束
        /// <summary>
        /// BetMultiple is meant to stay within BetMinMultiple to BetMaxMultiple, that is 1 to 10.
        /// </summary>
        public int BetMaxMultiple = 10;      //下注倍数的最大值 10
        public int BetMinMultiple = 1;      //下注倍数的最小值 1
        public int BetLineNum = 25;          //中奖线的总个数 25条线
        /// <summary>
        /// Holds one entry per win line, and its length of 25 equals BetLineNum.
        /// </summary>
        public byte[] iEndLines = new byte[25];         //25条中奖连线

        /// <summary>
        /// Holds one symbol id per reel cell, 15 cells in all, in the same index order as iHitImg.
        /// </summary>
        public int[] iTypeImgid = new int[15];
        public byte[] iHitImg = new byte[15]; //数组下标对应转盘图片，元素值大于0表示格子中应显示中奖标记

        /// <summary>
        /// These counters start at -1, which keeps "not yet set" apart from a real count of zero.
        /// </summary>
        public int iFreeGames = -1;//免费游戏游戏次数
        public int iTotalFreeGames = -1;//免费游戏的总次数
        public int iNextTotalFreeGames = -1;
        public int iWildType = -1;//是不是Wild类型
        public int iPondType = -1;

        #endregion
        public bool isDown;
        public float lastIsDownTime;
        /// <summary>
        /// The numeric values mirror the GameState codes above.
        /// </summary>
        public enum FiveBlessingState
        {
            WAIT = 1,
            BET = 2,
            PLAYING = 3,
            RESULT = 4,
            FINISHED = 5
        }
        public bool IsMusic = true;
        public float AutoTriggerDelay = 2f;
    }

}

namespace FiveBlessing
{
    /// <summary>
    /// 用于游戏开始消息的事件
    /// </summary>
    public class GameStationArgee : IDestroy, IEvent
    {
        /// <summary>
        /// Stays null until the constructor assigns the received game-station message.
        /// </summary>
        public CMD_S_GameStation data = null;

        public GameStationArgee(CMD_S_GameStation _data)
        {
            data = _data;
        }

        #region IEvent 成员
        /// <summary>
        /// EventCenter listeners registered for Game_agree receive this object and read data from
        /// it.
        /// </summary>
        public System.Enum EventType
        {
            get { return GameEventID.Game_agree; }
        }

        #endregion

        #region IDestroy 成员

        public virtual string ToSring()
        {
            // The desk, seat and user slots in this text are filled with the constants 1, 2 and 3,
            // not with values from data.
            string str = string.Format("EventType:{0},DeskNo:{1},LogicSeat:{2},UserID:{3}",
                                       GameEventID.Game_agree.ToString(), 1, 2, 3);
            return str;
        }

        /// <summary>
        /// The body is empty, so destroying the event releases nothing beyond dropping the wrapper.
        /// </summary>
        public void DestroySelf()
        {

        }

        #endregion
    }

    /// <summary>
    /// Carries a CMD_S_TypeScroll payload under the Game_RollResultBack event id.
    /// </summary>
    public class GameRollResultBack : IDestroy, IEvent
    {
        public CMD_S_TypeScroll data;

        public GameRollResultBack(CMD_S_TypeScroll _data)
        {
            data = _data;
        }

        #region IEvent 成员
        public System.Enum EventType
        {
            get { return GameEventID.Game_RollResultBack; }
        }

        #endregion

        #region IDestroy 成员

        public virtual string ToSring()
        {
            string str = string.Format("EventType:{0}", GameEventID.Game_RollResultBack.ToString());
            return str;
        }

        public void DestroySelf()
        {

        }

        #endregion
    }

    /// <summary>
    /// Carries a CMD_S_GameBegin payload under the Game_Begin event id.
    /// </summary>
    public class GameBegin : IDestroy, IEvent
    {
        public CMD_S_GameBegin data = null;

        public GameBegin(CMD_S_GameBegin _data)
        {
            data = _data;
        }

        #region IEvent 成员
        public System.Enum EventType
        {
            get { return GameEventID.Game_Begin; }
        }

        #endregion

        #region IDestroy 成员

        public virtual string ToSring()
        {
            string str = string.Format("EventType:{0}", GameEventID.Game_Begin.ToString());
            return str;
        }

        public void DestroySelf()
        {

        }

        #endregion
    }

    /// <summary>
    /// Carries a CMD_C_StartRoll payload under the Game_Start_Play event id.
    /// </summary>
    public class GameStartPlay : IDestroy, IEvent
    {
        public CMD_C_StartRoll data = null;

        public GameStartPlay(CMD_C_StartRoll _data)
        {
            data = _data;
        }

        #region IEvent 成员

        public System.Enum EventType
        {
            get { return GameEventID.Game_Start_Play; }
        }

        #endregion

        #region IDestroy 成员

        public virtual string ToSring()
        {
            string str = string.Format("EventType:{0}", GameEventID.Game_Start_Play.ToString());
            return str;
        }

        public void DestroySelf()
        {

        }

        #endregion
    }

    /// <summary>
    /// Carries a MSG_GP_Desk_UserData payload under the Game_UserJoin_Result event id.
    /// </summary>
    public class GameUserJoinResult : IDestroy, IEvent
    {
        public MSG_GP_Desk_UserData data = null;

        public GameUserJoinResult(MSG_GP_Desk_UserData _data)
        {
            data = _data;
        }

        #region IEvent 成员

        public System.Enum EventType
        {
            get { return GameEventID.Game_UserJoin_Result; }
        }

        #endregion
        #region IDestroy 成员

        public virtual string ToSring()
        {
            string str = string.Format("EventType:{0}", GameEventID.Game_UserJoin_Result.ToString());
            return str;
        }

        public void DestroySelf()
        {

        }

        #endregion
    }
}
