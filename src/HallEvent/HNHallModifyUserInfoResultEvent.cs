/*
 * Carries the result of a user-info change: which kind of field was changed and a handle code.
 * EventType and enumType both give the modify-result hall id, once as an enum and once as its
 * name.
 */
using System;
using Common;
using EventHandleModel;

namespace HallEvent
{
    /// <summary>
    /// 修改用户信息结果事件
    /// </summary>
    public class HNHallModifyUserInfoResultEvent : HNTipEvent
    {
        public ClientPlat.ModifyType MotifyType;
        public int handleCode;

        #region IEvent implementation
        public override Enum EventType
        {
            get
            {
                return HNHallEventID.Hall_ModifyUserInfoResult_Event;
            }
        }

        public override string enumType
        {
            get
            {
                return HNHallEventID.Hall_ModifyUserInfoResult_Event.ToString();
            }
        }
        #endregion
    }
}
