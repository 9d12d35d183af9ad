/*
 * Event object under GameEventID.ViewToView_ShowWinScore carrying two ints, _type and _money,
 * copied from the constructor arguments in that order. The string form uses the literals "1", "2"
 * and "3", and DestroySelf does nothing.
 */
using EventHandleModel;
using Common;
using JMGame;
using Tools;

namespace JMGame
{
    public class ViewToViewShowWinScoreResult : IDestroy, IEvent
    {
        public int _type;
        public int _money;

        //构造函数
        public ViewToViewShowWinScoreResult(int type, int money)
        {
            _type = type;
            _money = money;
        }

        //事件类型
        public System.Enum EventType
        {   
            get {return GameEventID.ViewToView_ShowWinScore;}			
        }

        //事件类型转字符串
        public virtual string ToSring()
        {
            string Str = string.Format("EventType:{0},DeskNo:{1},LogicSeat:{2},UserID:{3}",  GameEventID.ViewToView_ShowWinScore.ToString(), "1", "2", "3");
            return Str;
        }

        //释放事件数据
        public void DestroySelf()
        {

        }
    }
}
