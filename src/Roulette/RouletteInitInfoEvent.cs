/*
 * Carries the initial roulette information message in a single field. EventType is fixed to
 * Roulette_InitInfo, and ToSring returns just that name, without the payload.
 */
using System;
using Common;
using EventHandleModel;
using ClientPlat;
using HallEvent;

namespace Roulette
{
    /// <summary>
    /// 转盘初始化信息事件
    /// </summary>
    public class RouletteInitInfoEvent : IEvent, IDestroy
    {
        public MSG_G_S_GET_SUPER_ZHUANPAN initInfo;

        public RouletteInitInfoEvent()
        {

        }

        #region IEvent implementation
        public Enum EventType
        {
            get
            {
                return HNHallEventID.Roulette_InitInfo;
            }
        }
        #endregion

        #region IDestroy implementation
        public void DestroySelf()
        {
        }
        #endregion

        public string ToSring()
        {
            return HNHallEventID.Roulette_InitInfo.ToString();
        }
    }
}
