/*
 * Data-less event object whose EventType is GameEventID.ContentToView_GamePlay. Its string form
 * fills desk, seat and user with the literals "1", "2" and "3", and DestroySelf does nothing.
 */
using EventHandleModel;
using Common;
using JMGame;
using Tools;

namespace JMGame
{
    public class ContentToViewGamePlayResult : IDestroy, IEvent
    {
        //构造函数
        public ContentToViewGamePlayResult()
        {

        }

        //事件类型
        public System.Enum EventType
        {   
            get {return GameEventID.ContentToView_GamePlay;}			
        }

        //事件类型转字符串
        public virtual string ToSring()
        {
            string Str = string.Format("EventType:{0},DeskNo:{1},LogicSeat:{2},UserID:{3}",  GameEventID.ContentToView_GamePlay.ToString(), "1", "2", "3");
            return Str;
        }

        //释放事件数据
        public void DestroySelf()
        {

        }
    }
}
