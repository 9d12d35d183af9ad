/*
 * Wraps the broadcast sent when any player catches a sweep fish. ProcessGameLogic size-checks the
 * packet, marshals it into CMD_S_CatchSweepFishResultEx and pushes this event, which reports
 * DataEventID.SweepFishEx so listeners can pick it out. DestroySelf holds nothing to release.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;
using EventHandleModel;
using Common;

namespace BelveNia
{
    /// <summary>
    /// 捕到扫射时的广播通知
    /// </summary>
    public class CMD_S_CatchSweepFishResultExEvent : IDestroy, EventHandleModel.IEvent
    {
        public CMD_S_CatchSweepFishResultEx data;
        public CMD_S_CatchSweepFishResultExEvent(CMD_S_CatchSweepFishResultEx d)
        {
            this.data = d;
        }

        #region IEvent 成员

        public Enum EventType
        {
            get
            {
                return DataEventID.SweepFishEx;
            }
        }

        #endregion
        /// <summary>
        /// 格式化为字符串
        /// </summary>
        public string ToSring()
        {
            return DataEventID.SweepFishEx.ToString();
        }

        #region IDestroy

        public void DestroySelf()
        {
        }
        #endregion
    }
}
