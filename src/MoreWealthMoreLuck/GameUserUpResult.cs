/*
 * Event tagged GameEventID.Game_UserUpResult that carries only a user ID. The field starts at 0,
 * but the only constructor always overwrites it.
 */
using Common;
using EventHandleModel;
using System;
using Tools;

namespace MoreWealthMoreLuck
{
    /// <summary>
    /// 游戏玩家离开
    /// </summary>
    public class GameUserUpResult : IDestroy, IEvent
    {
        /// <summary>
        /// 玩家ID
        /// </summary>
        public int _userID = 0;

        public GameUserUpResult(int userID)
        {
            _userID = userID;
        }

        public Enum EventType
        {
            get { return GameEventID.Game_UserUpResult; }
        }

        public virtual string ToSring()
        {
            string str = string.Format("EventType:{0}", GameEventID.Game_UserUpResult.ToString());
            return str;
        }

        public void DestroySelf()
        {
        }
    }
}
