/*
 * Wraps server messages as events for the event system. Each class implements IEvent, returning a
 * fixed DataEventID as EventType, and IDestroy. Most classes hold one message value received in
 * the constructor and have an empty DestroySelf. FishTraceEvent instead copies a list of traces
 * and releases it in DestroySelf. ToSring returns the name of the same id that EventType reports.
 */
using UnityEngine;
using Common;
using System.Collections.Generic;
using EventHandleModel;
namespace EastSeaCatching
{
    public class FishTraceEvent : IDestroy,IEvent
    {
        public List<FishTrace> data = new List<FishTrace>();
        /// <summary>
        /// Listeners match on this fixed id to receive fish-trace batches.
        /// </summary>
        public System.Enum EventType
        {
            get
            {
                return DataEventID.FishTrace;
            }
        }

        /// <summary>
        /// Each element is cast to FishTrace, so a non-FishTrace element throws
        /// InvalidCastException. The items are copied into this event's own list rather than
        /// keeping the caller's list.
        /// </summary>
        public FishTraceEvent(List<object> t)
        {
            foreach (object a in t)
            {
                data.Add((FishTrace)a);
            }
        }

        public string ToSring()
        {
            return DataEventID.FishTrace.ToString();
        }

        /// <summary>
        /// After this runs, data is null, so readers must check it. A second call does nothing.
        /// </summary>
        public void DestroySelf()
        {
            if (data != null)
            {
                data.Clear();
                data = null;
            }
        }
    }

    public class CMD_S_UserFireEvent : IDestroy, IEvent
    {
        public CMD_S_UserFire data;
        public System.Enum EventType
        {
            get
            {
                return DataEventID.UserFire;
            }
        }

        public CMD_S_UserFireEvent(CMD_S_UserFire d)
        {
            data = d;
        }

        public string ToSring()
        {
            return DataEventID.UserFire.ToString();
        }

        public void DestroySelf()
        {
            
        }
    }

    public class CMD_S_CatchFishEvent : IDestroy, IEvent
    {
        public CMD_S_CatchFish data;
        public System.Enum EventType
        {
            get
            {
                return DataEventID.CatchFish;
            }
        }

        public CMD_S_CatchFishEvent(CMD_S_CatchFish d)
        {
            data = d;
        }

        public string ToSring()
        {
            return DataEventID.CatchFish.ToString();
        }

        public void DestroySelf()
        {

        }
    }

    /// <summary>
    /// This event reports DataEventID.FishArry, so scene-switch handlers must listen on that id.
    /// </summary>
    public class CMD_S_SwitchSceneEvent : IDestroy, IEvent
    {
        public CMD_S_SwitchScene data;
        public System.Enum EventType
        {
            get
            {
                return DataEventID.FishArry;
            }
        }

        public CMD_S_SwitchSceneEvent(CMD_S_SwitchScene d)
        {
            data = d;
        }

        public string ToSring()
        {
            return DataEventID.FishArry.ToString();
        }

        public void DestroySelf()
        {

        }
    }
    /// <summary>
    /// Carries no payload; the FishArryEnd id alone signals the end.
    /// </summary>
    public class SUB_S_SCENE_EndEvent : IDestroy, IEvent
    {

        public System.Enum EventType
        {
            get
            {
                return DataEventID.FishArryEnd;
            }
        }

        public SUB_S_SCENE_EndEvent()
        {
        }

        public string ToSring()
        {
            return DataEventID.FishArryEnd.ToString();
        }

        public void DestroySelf()
        {

        }
    }

    public class CMD_S_CatchSweepFishEvent : IDestroy, IEvent
    {
        public CMD_S_CatchSweepFish data;
        public System.Enum EventType
        {
            get
            {
                return DataEventID.SweepFish;
            }
        }

        public CMD_S_CatchSweepFishEvent(CMD_S_CatchSweepFish d)
        {
            data = d;
        }

        public string ToSring()
        {
            return DataEventID.SweepFish.ToString();
        }

        public void DestroySelf()
        {

        }
    }
}
