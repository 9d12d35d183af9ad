/*
 * Event object under GameEventID.viewproperty_WinMoney, spelled in lower case as it stands,
 * carrying one long value set once in the constructor. The string form uses the literals "1", "2"
 * and "3", and DestroySelf does nothing.
 */
using EventHandleModel;
using Common;
using JMGame;
using Tools;

namespace JMGame
{
    public class ViewPropertyWinMoneyResult : IDestroy, IEvent
    {
        public long data;

        //构造函数
        public ViewPropertyWinMoneyResult(long _data)
        {
            data = _data;
        }

        //事件类型
        public System.Enum EventType
        {   
            get {return GameEventID.viewproperty_WinMoney;}			
        }

        //事件类型转字符串
        public virtual string ToSring()
        {
            string Str = string.Format("EventType:{0},DeskNo:{1},LogicSeat:{2},UserID:{3}",  GameEventID.viewproperty_WinMoney.ToString(), "1", "2", "3");
            return Str;
        }

        //释放事件数据
        public void DestroySelf()
        {

        }
    }
}
