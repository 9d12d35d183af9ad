/*
 * Carries a registration result together with the entered user name, password and a tip message.
 * ToSring masks the password in the log, and DestroySelf drops the string references.
 */
using System;
using Common;
using EventHandleModel;

namespace HallEvent
{
    /// <summary>
    /// 游戏大厅，注册事件类
    /// </summary>
    public class HNRegisterHallNoticeEvent:IEvent,IDestroy
    {
        public bool IsSuccess;
        public string UserName;
        public string PassWord;
        public string tip;
        public HNRegisterHallNoticeEvent()
        {
        }

        #region IEvent implementation

        public Enum EventType
        {
            get 
            {
                return HNHallEventID.Hall_Register_Event;
            }
        }

        public string ToSring()
        {
            // A literal "******" takes the place of PassWord, so the password never reaches the
            // log text.
            string  format = string.Format("EventType:{0},IsSuccess:{1},UserName:{2},password:{3},tip:{4}",
                  HNHallEventID.Hall_Register_Event.ToString(),
                  IsSuccess,UserName,"******",tip);
            return format;

        }

        #endregion





        #region IDestroy implementation

        /// <summary>
        /// Clears every string field; IsSuccess keeps its value.
        /// </summary>
        public void DestroySelf()
        {
            UserName = null;
            PassWord = null;
            tip = null;
        }

        #endregion
    }
}
