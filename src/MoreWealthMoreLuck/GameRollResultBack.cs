/*
 * Event tagged GameEventID.Game_RollResultBack. GameLogicTable raises it for ASS_S_ROLL_RESULT
 * with the CMD_S_TypeScroll struct read from the message, stored as given.
 */
using Common;
using EventHandleModel;
using System;
using Tools;

namespace MoreWealthMoreLuck
{
    /// <summary>
    /// 游戏开始返回
    /// </summary>
    public class GameRollResultBack : IDestroy, IEvent
    {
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
            string str = string.Format("EventType:{0}", GameEventID.Game_RollResultBack.ToString());
            return str;
        }

        public void DestroySelf()
        {
        }
    }
}
