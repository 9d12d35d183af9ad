/*
 * Event tagged GameEventID.Game_UserJionResult that wraps one MSG_GP_Desk_UserData struct as
 * given. Unlike CVAddPlayerResult, it carries that struct rather than PlayerInfoData.
 */
using Common;
using EventHandleModel;
using System;
using Tools;

namespace MoreWealthMoreLuck
{
    /// <summary>
    /// 游戏玩家加入
    /// </summary>
    public class GameUserJoinResult : IDestroy, IEvent
    {
        public MSG_GP_Desk_UserData data;

        public GameUserJoinResult(MSG_GP_Desk_UserData _data)
        {
            data = _data;
        }

        public Enum EventType
        {
            get { return GameEventID.Game_UserJionResult; }
        }

        public virtual string ToSring()
        {
            string str = string.Format("EventType:{0}", GameEventID.Game_UserJionResult.ToString());
            return str;
        }

        public void DestroySelf()
        {
        }
    }
}
