/*
 * Event object carrying the decoded S_C_Game_Config under GameEventID.Game_agree.
 * GameLogicTable.InitGameState raises it only when the station state is GS_WAIT_ARGEE. The string
 * form uses the literals "1", "2" and "3", and DestroySelf does nothing.
 */
using EventHandleModel;
using Common;
using JMGame;
using Tools;

namespace JMGame
{
    public class GameStationArgee :IDestroy, IEvent
    {
        public S_C_Game_Config data;

        //构造函数
        public GameStationArgee(S_C_Game_Config _data)
        {
            //赋值内存
            data = _data;
        }

        //事件类型
        public System.Enum EventType
        {   
            get {return GameEventID.Game_agree;}			
        }

        //事件类型转字符串
        public virtual string ToSring()
        {
            string Str = string.Format("EventType:{0},DeskNo:{1},LogicSeat:{2},UserID:{3}",  GameEventID.Game_agree.ToString(), "1", "2", "3");
            return Str;
        }

        //释放事件数据
        public void DestroySelf()
        {

        }
    }
}
