/*
 * Event object that carries the server's CMD_S_GameBegin packet to listeners under the Game_Begin
 * ID. It only stores the packet. EventType tells the event center which listeners receive it,
 * ToSring returns a short label with that ID, and DestroySelf has nothing to release.
 */
using EventHandleModel;
using System;
using GoldenDragon;

namespace GoldenDragon
{
    /// <summary>
    /// 游戏获取可以开始状态
    /// </summary>
    public class GameBegin : Common.IDestroy, IEvent
    {
        public CMD_S_GameBegin data;
        public GameBegin(CMD_S_GameBegin _data)
        {
            data=_data;
        }

    	#region properties

    	/// <summary>
    	/// 消息类型
    	/// </summary>
    	public Enum EventType
        {
            get { return GameEventID.Game_Begin;}
        }

        #endregion

        /// <summary>
        /// 自描述
        /// </summary>
        /// <returns></returns>
        public virtual string ToSring()
        {
            string str = string.Format("EventType:{0}", GameEventID.Game_Begin.ToString());

            return str;
        }
        public void DestroySelf()
        {


        }
    }
}
