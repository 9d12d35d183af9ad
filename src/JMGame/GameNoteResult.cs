/*
 * Event object carrying a decoded C_S_Game_Note bet reply under GameEventID.Game_NoteResult;
 * GameLogicTable creates it and BetPanelContent reads its data field. The string form uses the
 * literals "1", "2" and "3", and DestroySelf does nothing.
 */
using EventHandleModel;
using Common;
using JMGame;
using Tools;

namespace JMGame
{
    public class GameNoteResult :IDestroy, IEvent
    {
        public C_S_Game_Note data;

        //构造函数
        public GameNoteResult(C_S_Game_Note _data)
        {
            //赋值内存
            data = _data;
        }

        //事件类型
        public System.Enum EventType
        {   
            get {return GameEventID.Game_NoteResult;}			
        }

        //事件类型转字符串
        public virtual string ToSring()
        {
            string Str = string.Format("EventType:{0},DeskNo:{1},LogicSeat:{2},UserID:{3}",  GameEventID.Game_NoteResult.ToString(), "1", "2", "3");
            return Str;
        }

        //释放事件数据
        public void DestroySelf()
        {

        }
    }
}
