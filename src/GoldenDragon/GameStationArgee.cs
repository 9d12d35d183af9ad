/*
 * Event object that carries the server's CMD_S_GameStation packet under the Game_agree ID for
 * listeners on the event center. It stores the packet in data and nothing else, and DestroySelf is
 * empty. ToSring formats the event ID with the fixed numbers 1, 2 and 3 in the desk, seat and user
 * fields, not values from the packet.
 */
using EventHandleModel;
using System;
using GoldenDragon;

namespace GoldenDragon
{
    /// <summary>
    /// 游戏场及状态响应事件
    /// </summary>
    public class GameStationArgee : Common.IDestroy,IEvent
    {
        public CMD_S_GameStation data;
        public GameStationArgee(CMD_S_GameStation _data)
        {
            data = _data;
        }

    	#region properties

    	/// <summary>
    	/// 消息类型
    	/// </summary>
    	public Enum EventType
        {
            get { return GameEventID.Game_agree;}
        }

        #endregion

        /// <summary>
        /// 自描述
        /// </summary>
        /// <returns></returns>
        public virtual string ToSring()
        {
            string str = string.Format("EventType:{0},DeskNo:{1},LogicSeat:{2},UserID:{3}", 
                GameEventID.Game_agree.ToString(), 1, 2, 3);

            return str;
        }
        public void DestroySelf()
        {
        }
    }
}
