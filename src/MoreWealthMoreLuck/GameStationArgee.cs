/*
 * Event tagged GameEventID.Game_agree. GameLogicTable raises it from InitGameState in the
 * GS_WAIT_ARGEE state, after the size check passes and after GameConfig.isSuper has been updated
 * from the same CMD_S_GameStation struct.
 */
using Common;
using EventHandleModel;
using System;
using Tools;
using UnityEngine;

namespace MoreWealthMoreLuck
{
    /// <summary>
    /// 游戏状态反馈 (事件)
    /// </summary>
    public class GameStationArgee : IDestroy, IEvent
    {
        public CMD_S_GameStation data;

        public GameStationArgee(CMD_S_GameStation _data)
        {
            data = _data;
        }

        public Enum EventType
        {
            get { return GameEventID.Game_agree; }
        }

        public virtual string ToSring()
        {
            string str = string.Format("EventType:{0},DeskNo:{1},LogicSeat:{2},UserID:{3}", GameEventID.Game_agree.ToString(), "1", "2", "3");
            return str;
        }

        public void DestroySelf()
        {
        }
    }
}
