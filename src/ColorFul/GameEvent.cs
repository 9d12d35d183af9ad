/*
 * Event wrappers for server and room messages. GameLogicTable parses each incoming packet into its
 * protocol struct, wraps it in the matching class here and publishes it, so listeners receive
 * typed data under the class's GameEventID. Most classes wrap a struct parsed from a server
 * packet. GameStartPlay instead wraps the client's own start-roll struct, and GameUserUpResult
 * carries only a user id.
 */
using System;
using Common;
using EventHandleModel;

namespace ColorFul
{
    /// <summary>
    /// 游戏开始
    /// </summary>
    public class GameStationArgee : IDestroy, IEvent
    {
        /// <summary>
        /// Read by ColorfulGameContent.GameStationResult for money, bet limits, step, basket rates
        /// and fruit odds.
        /// </summary>
        public CMD_S_GameStation data;
        public GameStationArgee(CMD_S_GameStation _data)
        {
            this.data = _data;
        }

        public Enum EventType
        {
            get
            {
                return GameEventID.Game_agree;
            }
        }

        public virtual String ToSring()
        {
            // The desk, seat and user slots are filled with the constant strings "1", "2" and "3",
            // not with values from data.
            string str = string.Format("EventType:{0},DeskNo:{1},LogicSeat:{2},UserID:{3}", GameEventID.Game_agree.ToString(), "1", "2", "3");
            return str;
        }

        #region IDestroy Methods

        public void DestroySelf()
        {
        }

        #endregion
    }

    /// <summary>
    /// 开始滚动返回
    /// </summary>
    public class GameRollResultBack : IDestroy, IEvent
    {
        /// <summary>
        /// Holds the roll result parsed from an ASS_S_ROLL_RESULT packet.
        /// </summary>
        public ColorFul.CMD_S_TypeScroll data;
        public GameRollResultBack(CMD_S_TypeScroll _data)
        {
            this.data = _data;
        }

        public Enum EventType
        {
            get
            {
                return GameEventID.Game_RollResultBack;
            }
        }

        public virtual String ToSring()
        {
            string str = string.Format("EventType:{0}", GameEventID.Game_RollResultBack.ToString());
            return str;
        }

        #region IDestroy Methods

        public void DestroySelf()
        {
        }

        #endregion
    }

    /// <summary>
    /// 开始游戏返回
    /// </summary>
    public class GameBegin : IDestroy, IEvent
    {
        /// <summary>
        /// Built from an ASS_S_GAME_BEGIN packet.
        /// </summary>
        public CMD_S_GameBegin data;
        public GameBegin(CMD_S_GameBegin _data)
        {
            this.data = _data;
        }

        public Enum EventType
        {
            get
            {
                return GameEventID.Game_Begin;
            }
        }

        public virtual String ToSring()
        {
            string str = string.Format("EventType:{0}", GameEventID.Game_Begin.ToString());
            return str;
        }

        #region IDestroy Methods

        public void DestroySelf()
        {
        }

        #endregion
    }

    /// <summary>
    /// 开始滚动请求
    /// </summary>
    public class GameStartPlay : IDestroy, IEvent
    {
        /// <summary>
        /// GameLogicTable's dispatch does not create this. Its struct type is the one
        /// RequstGameBgein sends, with byDeposit set to the bet multiple.
        /// </summary>
        public CMD_C_StartRoll data;
        public GameStartPlay(CMD_C_StartRoll _data)
        {
            this.data = _data;
        }

        public Enum EventType
        {
            get
            {
                return GameEventID.Game_Start_Play;
            }
        }

        public virtual String ToSring()
        {
            string str = string.Format("EventType:{0}", GameEventID.Game_Start_Play.ToString());
            return str;
        }

        #region IDestroy Methods

        public void DestroySelf()
        {
        }

        #endregion
    }

    /// <summary>
    /// 哪果达到条件返回
    /// </summary>
    public class GameAddBetResult : IDestroy, IEvent
    {
        /// <summary>
        /// Built from ASS_S_MSG_ADD_BeiShu. Its EventType is Game_NoteResult, so listeners must
        /// register under that id, not under a name matching the class.
        /// </summary>
        public CMD_S_ADD_BeiShu data;
        public GameAddBetResult(CMD_S_ADD_BeiShu _data)
        {
            this.data = _data;
        }

        public Enum EventType
        {
            get
            {
                return GameEventID.Game_NoteResult;
            }
        }

        public virtual String ToSring()
        {
            string str = string.Format("EventType:{0}", GameEventID.Game_NoteResult.ToString());
            return str;
        }

        #region IDestroy Methods

        public void DestroySelf()
        {
        }

        #endregion
    }

    /// <summary>
    /// 用户加入
    /// </summary>
    public class GameUserJoinResult : IDestroy, IEvent
    {
        /// <summary>
        /// Built from an ASS_GR_Desk_UserInfo_Join packet.
        /// </summary>
        public MSG_GP_Desk_UserData data;
        public GameUserJoinResult(MSG_GP_Desk_UserData _data)
        {
            this.data = _data;
        }

        public Enum EventType
        {
            get
            {
                return GameEventID.Game_UserJoin_Result;
            }
        }

        public virtual String ToSring()
        {
            string str = string.Format("EventType:{0}", GameEventID.Game_UserJoin_Result.ToString());
            return str;
        }

        #region IDestroy Methods

        public void DestroySelf()
        {
        }

        #endregion
    }

    /// <summary>
    /// 用户起身
    /// </summary>
    public class GameUserUpResult : IDestroy, IEvent
    {
        /// <summary>
        /// Carries only a user id. No case in GameLogicTable's dispatch builds this event.
        /// </summary>
        public int _userID;
        public GameUserUpResult(int userID)
        {
            this._userID = userID;
        }

        public Enum EventType
        {
            get
            {
                return GameEventID.Game_UserUp_Result;
            }
        }

        public virtual String ToSring()
        {
            string str = string.Format("EventType:{0}", GameEventID.Game_UserUp_Result.ToString());
            return str;
        }

        #region IDestroy Methods

        public void DestroySelf()
        {
        }

        #endregion
    }

    /// <summary>
    /// 用户金币更新
    /// </summary>
    public class GameUpdateUserMoneyResult : IDestroy, IEvent
    {
        /// <summary>
        /// This is the one event GameLogicTable hands to PushEvent instead of
        /// EventCenter.TriggerEvent, and only when userId is not 0.
        /// </summary>
        public CMD_S_Update_UserMoney data;
        public GameUpdateUserMoneyResult(CMD_S_Update_UserMoney _data)
        {
            this.data = _data;
        }

        public Enum EventType
        {
            get
            {
                return GameEventID.Game_UpUserMoney_Result;
            }
        }

        public virtual String ToSring()
        {
            string str = string.Format("EventType:{0}", GameEventID.Game_UpUserMoney_Result.ToString());
            return str;
        }

        #region IDestroy Methods

        public void DestroySelf()
        {
        }

        #endregion
    }
}
