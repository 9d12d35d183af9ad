/*
 * Event object under GameEventID.ViewProperty_SingleBet carrying an int array of bets. The
 * constructor stores the caller's array itself, so later changes to that array show through data.
 * The string form uses the literals "1", "2" and "3", and DestroySelf does nothing.
 */
using EventHandleModel;
using Common;
using JMGame;
using Tools;

namespace JMGame
{
    public class ViewPropertySingleBetResult : IDestroy, IEvent
    {
        public int[] data;

        //构造函数
        public ViewPropertySingleBetResult(int[] _data)
        {
            data = _data;
        }

        //事件类型
        public System.Enum EventType
        {   
            get {return GameEventID.ViewProperty_SingleBet;}			
        }

        //事件类型转字符串
        public virtual string ToSring()
        {
            string Str = string.Format("EventType:{0},DeskNo:{1},LogicSeat:{2},UserID:{3}",  GameEventID.ViewProperty_SingleBet.ToString(), "1", "2", "3");
            return Str;
        }

        //释放事件数据
        public void DestroySelf()
        {

        }
    }
}
