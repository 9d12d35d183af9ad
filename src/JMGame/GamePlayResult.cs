/*
 * Event object carrying a decoded S_C_Game_Result under GameEventID.Game_Result, raised by
 * GameLogicTable for ASS_S_Game_Result messages. The string form uses the literals "1", "2" and
 * "3", and DestroySelf does nothing.
 */
using EventHandleModel;
using Common;
using JMGame;
using Tools;

namespace JMGame
{
    public class GamePlayResult : IDestroy, IEvent
    {
        public S_C_Game_Result data;

        //构造函数
        public GamePlayResult(S_C_Game_Result _data)
        {
            data = _data;
        }

        //事件类型
        public System.Enum EventType
        {   
            get {return GameEventID.Game_Result;}			
        }

        //事件类型转字符串
        public virtual string ToSring()
        {
            string Str = string.Format("EventType:{0},DeskNo:{1},LogicSeat:{2},UserID:{3}",  GameEventID.Game_Result.ToString(), "1", "2", "3");
            return Str;
        }

        //释放事件数据
        public void DestroySelf()
        {

        }
    }
}
