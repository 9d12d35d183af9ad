/*
 * Event objects that carry game messages and view updates through EventCenter. Each class
 * implements IEvent and IDestroy and fixes its identity in EventType as one GameEventID value. It
 * either holds the values given to its constructor in public fields or carries none at all.
 * ToSring is a virtual method of its own, not an override of object.ToString, so it runs only when
 * called by that name. Every DestroySelf is empty, so destroying an event releases nothing.
 */
using System;
using UnityEngine;
using Common;
using EventHandleModel;
namespace FruitsSlot
{
    /// <summary>
    /// 进入游戏
    /// </summary>
    public class GameStationArgee : IDestroy, IEvent
    {
        /// <summary>
        /// Station data handed to listeners as passed in. The field is public and writable, so any
        /// holder of the event can replace it after construction.
        /// </summary>
        public GameStation_Base data;
        public GameStationArgee(GameStation_Base _data)
        {
            data = _data;
        }
        /// <summary>
        /// Every get returns the same GameEventID constant, so all instances of a class share one
        /// identity whatever their payload.
        /// </summary>
        public Enum EventType
        {
            get { return GameEventID.Game_agree; }
        }
        public virtual string ToSring()
        {
            string message = string.Format("EventType:{0},DeskNo:{1},LogicSeat:{2},UserID:{3}", GameEventID.Game_agree.ToString()
                , "1"
                , "2"
                , "3");
            return message;
        }

        // 2 释放自己
        public void DestroySelf()
        {
        }
    }
    /// <summary>
    /// 结果滚动接口
    /// </summary>
    public class GameRollResultBack : IDestroy, IEvent
    {
        /// <summary>
        /// Listeners of Game_RollResultBack receive the whole CMD_S_TypeScroll struct through this
        /// field.
        /// </summary>
        public CMD_S_TypeScroll data;
        public GameRollResultBack(CMD_S_TypeScroll _data)
        {
            data = _data;
        }
        public Enum EventType
        {
            get { return GameEventID.Game_RollResultBack; }
        }
        public virtual string ToSring()
        {
            // The message names only the event type; payload fields never appear in this text.
            string message = string.Format("EventType:{0}", GameEventID.Game_RollResultBack.ToString());
            return message;
        }

        // 2 释放自己
        public void DestroySelf()
        {
        }
    }
    /// <summary>
    /// 游戏开始初始化接口
    /// </summary>
    public class GameBegin : IDestroy, IEvent
    {
        /// <summary>
        /// Round-start data, handed on unchanged under Game_Begin.
        /// </summary>
        public GameBegin_Data data;
        public GameBegin(GameBegin_Data _data)
        {
            data = _data;
        }
        public Enum EventType
        {
            get { return GameEventID.Game_Begin; }
        }
        public virtual string ToSring()
        {
            string message = string.Format("EventType:{0}", GameEventID.Game_Begin.ToString());
            return message;
        }

        // 2 释放自己
        public void DestroySelf()
        {
        }
    }
    /// <summary>
    /// 游戏开始游戏
    /// </summary>
    public class GameStartPlay : IDestroy, IEvent
    {
        /// <summary>
        /// Start-roll payload, reported under Game_Start_Play.
        /// </summary>
        public CMD_C_StartRoll data;
        public GameStartPlay(CMD_C_StartRoll _data)
        {
            data = _data;
        }
        public Enum EventType
        {
            get { return GameEventID.Game_Start_Play; }
        }
        public virtual string ToSring()
        {
            string message = string.Format("EventType:{0}", GameEventID.Game_Start_Play.ToString());
            return message;
        }

        // 2 释放自己
        public void DestroySelf()
        {
        }
    }
    /// <summary>
    /// 游戏赢分
    /// </summary>
    public class GameWinScoreResult : IDestroy, IEvent
    {
        /// <summary>
        /// Win-score payload for Game_WinScoreResult; the class does no arithmetic on it.
        /// </summary>
        public CMD_S_WinScore data;
        public GameWinScoreResult(CMD_S_WinScore _data)
        {
            data = _data;
        }
        public Enum EventType
        {
            get { return GameEventID.Game_WinScoreResult; }
        }
        public virtual string ToSring()
        {
            string message = string.Format("EventType:{0}", GameEventID.Game_WinScoreResult.ToString());
            return message;
        }

        // 2 释放自己
        public void DestroySelf()
        {
        }
    }
    /// <summary>
    /// F 游戏 添加线数 返回
    /// </summary>
    public class GameAddScoreResult : IDestroy, IEvent
    {
        /// <summary>
        /// Add-score payload, reported under Game_AddScoreResult.
        /// </summary>
        public CMD_S_AddScore data;
        public GameAddScoreResult(CMD_S_AddScore _data)
        {
            data = _data;
        }
        public Enum EventType
        {
            get { return GameEventID.Game_AddScoreResult; }
        }
        public virtual string ToSring()
        {
            string message = string.Format("EventType:{0}", GameEventID.Game_AddScoreResult.ToString());
            return message;
        }

        // 2 释放自己
        public void DestroySelf()
        {
        }
    }
    /// <summary>
    /// 游戏 返回添加下注线数量
    /// </summary>
    public class GameAddLineResult : IDestroy, IEvent
    {
        /// <summary>
        /// GameFullLineResult below carries the same CMD_C_SelectLine type. Only EventType,
        /// Game_AddLineResult here, tells the two apart, so a listener must subscribe to the right
        /// one.
        /// </summary>
        public CMD_C_SelectLine data;
        public GameAddLineResult(CMD_C_SelectLine _data)
        {
            data = _data;
        }
        public Enum EventType
        {
            get { return GameEventID.Game_AddLineResult; }
        }
        public virtual string ToSring()
        {
            string message = string.Format("EventType:{0}", GameEventID.Game_AddLineResult.ToString());
            return message;
        }

        // 2 释放自己
        public void DestroySelf()
        {
        }
    }
    /// <summary>
    /// 游戏 返回满线下注线数量
    /// </summary>
    public class GameFullLineResult : IDestroy, IEvent
    {
        /// <summary>
        /// Same payload type as GameAddLineResult, reported under Game_FullLineResult instead.
        /// </summary>
        public CMD_C_SelectLine data;
        public GameFullLineResult(CMD_C_SelectLine _data)
        {
            data = _data;
        }
        public Enum EventType
        {
            get { return GameEventID.Game_FullLineResult; }
        }
        public virtual string ToSring()
        {
            string message = string.Format("EventType:{0}", GameEventID.Game_FullLineResult.ToString());
            return message;
        }

        // 2 释放自己
        public void DestroySelf()
        {
        }
    }
    /// <summary>
    /// 游戏 返回重选
    /// </summary>
    public class GameResetResult : IDestroy, IEvent
    {
        /// <summary>
        /// Reset payload, reported under Game_ResetResult.
        /// </summary>
        public CMD_C_Reset data;
        public GameResetResult(CMD_C_Reset _data)
        {
            data = _data;
        }
        public Enum EventType
        {
            get { return GameEventID.Game_ResetResult; }
        }
        public virtual string ToSring()
        {
            string message = string.Format("EventType:{0}", GameEventID.Game_ResetResult.ToString());
            return message;
        }

        // 2 释放自己
        public void DestroySelf()
        {
        }
    }
    /// <summary>
    /// 游戏 最大下注结果
    /// </summary>
    public class GameMaxBetResult : IDestroy, IEvent
    {
        /// <summary>
        /// Max-bet payload, reported under Game_MaxBetResult.
        /// </summary>
        public CMD_C_MaxBet data;
        public GameMaxBetResult(CMD_C_MaxBet _data)
        {
            data = _data;
        }
        public Enum EventType
        {
            get { return GameEventID.Game_MaxBetResult; }
        }
        public virtual string ToSring()
        {
            string message = string.Format("EventType:{0}", GameEventID.Game_MaxBetResult.ToString());
            return message;
        }

        // 2 释放自己
        public void DestroySelf()
        {
        }
    }
    /// <summary>
    /// F 游戏 小玛丽
    /// </summary>
    public class GameMaryResult : IDestroy, IEvent
    {
        /// <summary>
        /// Listeners of Game_MaryResult receive the whole CMD_S_MaLi struct.
        /// </summary>
        public CMD_S_MaLi data;
        public GameMaryResult(CMD_S_MaLi _data)
        {
            data = _data;
        }
        public Enum EventType
        {
            get { return GameEventID.Game_MaryResult; }
        }
        public virtual string ToSring()
        {
            string message = string.Format("EventType:{0}", GameEventID.Game_MaryResult.ToString());
            return message;
        }

        // 2 释放自己
        public void DestroySelf()
        {
        }
    }
    //大奖池
    public class GamePondResult : IDestroy, IEvent
    {
        /// <summary>
        /// Raw pond payload. ContentToViewUpdatePondResult further down carries pond amounts as two
        /// plain longs instead.
        /// </summary>
        public CMD_S_Pond data;
        public GamePondResult(CMD_S_Pond _data)
        {
            data = _data;
        }
        public Enum EventType
        {
            get { return GameEventID.Game_PondResult; }
        }
        public virtual string ToSring()
        {
            string message = string.Format("EventType:{0}", GameEventID.Game_PondResult.ToString());
            return message;
        }

        // 2 释放自己
        public void DestroySelf()
        {
        }
    }

    /// <summary>
    /// 游戏 更新用户钱
    /// </summary>
    public class GameUpdateUserMoneyResult : IDestroy, IEvent
    {
        /// <summary>
        /// Money update in its received struct form. PropertyUserMoneyResult carries a bare long
        /// for display instead.
        /// </summary>
        public CMD_S_Update_UserMoney data;
        public GameUpdateUserMoneyResult(CMD_S_Update_UserMoney _data)
        {
            data = _data;
        }
        public Enum EventType
        {
            get { return GameEventID.Game_UpUserMoney_Result; }
        }
        public virtual string ToSring()
        {
            string message = string.Format("EventType:{0}", GameEventID.Game_UpUserMoney_Result.ToString());
            return message;
        }

        // 2 释放自己
        public void DestroySelf()
        {
        }
    }
    /// <summary>
    /// 游戏 更新玩家信息
    /// </summary>
    public class GameUserJoinResult : IDestroy, IEvent
    {
        /// <summary>
        /// Desk user record, reported under Game_UserJoin_Result. ContentToViewUserJoinResult
        /// carries a PlayerInfoData instead.
        /// </summary>
        public MSG_GP_Desk_UserData data;
        public GameUserJoinResult(MSG_GP_Desk_UserData _data)
        {
            data = _data;
        }
        public Enum EventType
        {
            get { return GameEventID.Game_UserJoin_Result; }
        }
        public virtual string ToSring()
        {
            string message = string.Format("EventType:{0}", GameEventID.Game_UserJoin_Result.ToString());
            return message;
        }

        // 2 释放自己
        public void DestroySelf()
        {
        }
    }
    /// <summary>
    /// 用户资金改变
    /// </summary>
    public class DetailUserMoneyChangeResult : IDestroy, IEvent
    {
        /// <summary>
        /// No payload: the event only signals that user money changed, so a listener must read the
        /// new value from somewhere else.
        /// </summary>
        public DetailUserMoneyChangeResult()
        {

        }
        public Enum EventType
        {
            get { return GameEventID.Detail_UserMoney; }
        }
        public virtual string ToSring()
        {
            string message = string.Format("EventType:{0}", GameEventID.Detail_UserMoney.ToString());
            return message;
        }

        // 2 释放自己
        public void DestroySelf()
        {
        }
    }
    /// <summary>
    /// 用户下注额改变
    /// </summary>
    public class DetailUserBetChangeResult : IDestroy, IEvent
    {
        /// <summary>
        /// Also payload-free; it marks a bet change and nothing more.
        /// </summary>
        public DetailUserBetChangeResult()
        {

        }
        public Enum EventType
        {
            get { return GameEventID.Detail_BetMoney; }
        }
        public virtual string ToSring()
        {
            string message = string.Format("EventType:{0}", GameEventID.Detail_BetMoney.ToString());
            return message;
        }

        // 2 释放自己
        public void DestroySelf()
        {
        }
    }
    /// <summary>
    /// 用户赢分改变
    /// </summary>
    public class DetailUserWinscoreChangeResult : IDestroy, IEvent
    {
        /// <summary>
        /// Payload-free; a listener learns only that the win score changed.
        /// </summary>
        public DetailUserWinscoreChangeResult()
        {

        }
        public Enum EventType
        {
            get { return GameEventID.Detail_WinScore; }
        }
        public virtual string ToSring()
        {
            string message = string.Format("EventType:{0}", GameEventID.Detail_WinScore.ToString());
            return message;
        }

        // 2 释放自己
        public void DestroySelf()
        {
        }
    }
    /// <summary>
    /// 用户小玛丽改变
    /// </summary>
    public class DetailLMTimesChangeResult : IDestroy, IEvent
    {
        /// <summary>
        /// Payload-free signal under Detail_LittleMaryTimes.
        /// </summary>
        public DetailLMTimesChangeResult()
        {

        }
        public Enum EventType
        {
            get { return GameEventID.Detail_LittleMaryTimes; }
        }
        public virtual string ToSring()
        {
            string message = string.Format("EventType:{0}", GameEventID.Detail_LittleMaryTimes.ToString());
            return message;
        }

        // 2 释放自己
        public void DestroySelf()
        {
        }
    }
    /// <summary>
    /// 用户小玛丽得分改变
    /// </summary>
    public class DetailLMGetScoreChangeResult : IDestroy, IEvent
    {
        /// <summary>
        /// Payload-free signal under Detail_LittleMaryGetScore; the score itself must be read
        /// elsewhere.
        /// </summary>
        public DetailLMGetScoreChangeResult()
        {

        }
        public Enum EventType
        {
            get { return GameEventID.Detail_LittleMaryGetScore; }
        }
        public virtual string ToSring()
        {
            string message = string.Format("EventType:{0}", GameEventID.Detail_LittleMaryGetScore.ToString());
            return message;
        }

        // 2 释放自己
        public void DestroySelf()
        {
        }
    }
    /// <summary>
    /// 显示用户金额
    /// </summary>
    public class PropertyUserMoneyResult : IDestroy, IEvent
    {
        /// <summary>
        /// The amount is a long, the same width as GameConfig.iMoney, so a balance above int's
        /// 2,147,483,647 passes through intact.
        /// </summary>
        public long data;
        public PropertyUserMoneyResult(long _data)
        {
            data = _data;
        }
        public Enum EventType
        {
            get { return GameEventID.ViewProperty_UserMoney; }
        }
        public virtual string ToSring()
        {
            string message = string.Format("EventType:{0}", GameEventID.ViewProperty_UserMoney.ToString());
            return message;
        }

        // 2 释放自己
        public void DestroySelf()
        {
        }
    }
    /// <summary>
    /// 显示用户当局赢的总额
    /// </summary>
    public class PropertyUserWinMoneyResult : IDestroy, IEvent
    {
        /// <summary>
        /// A long like GameConfig.iWinMoney, so win totals keep their full range.
        /// </summary>
        public long data;
        public PropertyUserWinMoneyResult(long _data)
        {
            data = _data;
        }
        public Enum EventType
        {
            get { return GameEventID.viewproperty_WinMoney; }
        }
        public virtual string ToSring()
        {
            string message = string.Format("EventType:{0}", GameEventID.viewproperty_WinMoney.ToString());
            return message;
        }

        // 2 释放自己
        public void DestroySelf()
        {
        }
    }
    /// <summary>
    /// 显示单次赢得
    /// </summary>
    public class PropertySingleResult : IDestroy, IEvent
    {
        /// <summary>
        /// An int, unlike the two long amounts above, so a single win larger than 2,147,483,647
        /// cannot be carried.
        /// </summary>
        public int data;
        public PropertySingleResult(int _data)
        {
            data = _data;
        }
        public Enum EventType
        {
            get { return GameEventID.ViewProperty_SingleBet; }
        }
        public virtual string ToSring()
        {
            string message = string.Format("EventType:{0}", GameEventID.ViewProperty_SingleBet.ToString());
            return message;
        }

        // 2 释放自己
        public void DestroySelf()
        {
        }
    }
    /// <summary>
    /// 显示当局游戏赢得的总额
    /// </summary>
    public class PropertyFreeTimeResult : IDestroy, IEvent
    {
        /// <summary>
        /// An int count, the same type as GameConfig.iFreeGames. Its enum member
        /// viewproperty_FreeTime keeps its lowercase spelling, which subscribers must match
        /// exactly.
        /// </summary>
        public int data;
        public PropertyFreeTimeResult(int _data)
        {
            data = _data;
        }
        public Enum EventType
        {
            get { return GameEventID.viewproperty_FreeTime; }
        }
        public virtual string ToSring()
        {
            string message = string.Format("EventType:{0}", GameEventID.viewproperty_FreeTime.ToString());
            return message;
        }

        // 2 释放自己
        public void DestroySelf()
        {
        }
    }

    /// <summary>
    /// 上下分广播
    /// </summary>
    public class ContentToViewPlayerUpResult : IDestroy, IEvent
    {
        /// <summary>
        /// A single int value, reported under ContentToView_PlayerUp.
        /// </summary>
        public int data;
        public ContentToViewPlayerUpResult(int _data)
        {
            data = _data;
        }
        public Enum EventType
        {
            get { return GameEventID.ContentToView_PlayerUp; }
        }
        public virtual string ToSring()
        {
            string message = string.Format("EventType:{0}", GameEventID.ContentToView_PlayerUp.ToString());
            return message;
        }

        // 2 释放自己
        public void DestroySelf()
        {
        }
    }
    /// <summary>
    /// 玩家加入或离开
    /// </summary>
    public class ContentToViewUserJoinResult : IDestroy, IEvent
    {
        /// <summary>
        /// Named _data, unlike the data field of most classes here, while the constructor parameter
        /// is named data. Listeners must read _data.
        /// </summary>
        public PlayerInfoData _data;
        public ContentToViewUserJoinResult(PlayerInfoData data)
        {
            _data = data;
        }
        public Enum EventType
        {
            get { return GameEventID.ContentToView_UserJoin; }
        }
        public virtual string ToSring()
        {
            string message = string.Format("EventType:{0}", GameEventID.ContentToView_UserJoin.ToString());
            return message;
        }

        // 2 释放自己
        public void DestroySelf()
        {
        }
    }


    /// <summary>
    /// 游戏开始
    /// </summary>
    public class ContentToViewGamePlayResult : IDestroy, IEvent
    {
        /// <summary>
        /// No payload: the event only marks that play has started.
        /// </summary>
        public ContentToViewGamePlayResult()
        {
        }
        public Enum EventType
        {
            get { return GameEventID.ContentToView_Play; }
        }
        public virtual string ToSring()
        {
            string message = string.Format("EventType:{0}", GameEventID.ContentToView_Play.ToString());
            return message;
        }

        // 2 释放自己
        public void DestroySelf()
        {
        }
    }
    /// <summary>
    /// Pairs a user ID with an amount so listeners can tell whose balance changed. The constructor
    /// sets both fields in that order.
    /// </summary>
    public class ContentToViewUserMoneyUpdateResult : IDestroy, IEvent
    {
        public int _userID;
        public long _userMoney;
        public ContentToViewUserMoneyUpdateResult(int userID, long userMoney)
        {
            _userID = userID;
            _userMoney = userMoney;
        }
        public Enum EventType
        {
            get { return GameEventID.ContentToView_UserMoneyUpdate; }
        }
        public virtual string ToSring()
        {
            string message = string.Format("EventType:{0}", GameEventID.ContentToView_UserMoneyUpdate.ToString());
            return message;
        }

        // 2 释放自己
        public void DestroySelf()
        {
        }
    }
    /// <summary>
    /// 奖池更新
    /// </summary>
    public class ContentToViewUpdatePondResult : IDestroy, IEvent
    {
        public long FrontPond;
        public long CurrentPond;
        /// <summary>
        /// Arguments go in as frontPond, then currentPond. Both are long, so swapping them compiles
        /// and silently swaps the two amounts.
        /// </summary>
        public ContentToViewUpdatePondResult(long frontPond, long currentPond)
        {
            FrontPond = frontPond;
            CurrentPond = currentPond;
        }
        public Enum EventType
        {
            get { return GameEventID.ContentToView_UpdatePond; }
        }
        public virtual string ToSring()
        {
            string message = string.Format("EventType:{0}", GameEventID.ContentToView_UpdatePond.ToString());
            return message;
        }

        // 2 释放自己
        public void DestroySelf()
        {
        }
    }
    /// <summary>
    /// 免费次数
    /// </summary>
    public class ContentToViewFreeTimeResult : IDestroy, IEvent
    {

        /// <summary>
        /// No payload: the event only signals that the free-game count changed, so listeners read
        /// the count elsewhere.
        /// </summary>
        public ContentToViewFreeTimeResult()
        {

        }
        public Enum EventType
        {
            get { return GameEventID.ContentToView_FreeTime; }
        }
        public virtual string ToSring()
        {
            string message = string.Format("EventType:{0}", GameEventID.ContentToView_FreeTime.ToString());
            return message;
        }

        // 2 释放自己
        public void DestroySelf()
        {
        }
    }

}
