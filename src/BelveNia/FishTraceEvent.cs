/*
 * Event wrappers that each pair a DataEventID with a server payload, so the event system can route
 * them by EventType. ToSring returns the id's name. FishTraceEvent owns a list, which its
 * DestroySelf releases. The other wrappers hold one payload as given, except SUB_S_SCENE_EndEvent,
 * which holds none, and their DestroySelf does nothing.
 */
using System.Collections.Generic;

namespace BelveNia {
    public class FishTraceEvent : Common.IDestroy, EventHandleModel.IEvent
    {
        /// <summary>
        /// Filled once by the constructor and set to null by DestroySelf.
        /// </summary>
        public List<FishTrace> data = new List<FishTrace>();

        public System.Enum EventType { get { return DataEventID.FishTrace; } }

        public FishTraceEvent(List<object> t)
        {
            // Each item is cast to FishTrace, so a list holding any other type throws
            // InvalidCastException and no event is built.
            foreach(var item in t)
            {
                data.Add((FishTrace)item);
            }
        }
        public string ToSring()
        {
            return DataEventID.FishTrace.ToString();
        }

        /// <summary>
        /// Clears and nulls the list. A second call finds null and does nothing.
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

    /// <summary>
    /// Fire, catch, sweep and group-trace wrappers below follow the same shape: data is stored as
    /// passed in, and EventType selects the handler.
    /// </summary>
    public class CMD_S_UserFireEvent : Common.IDestroy, EventHandleModel.IEvent
    {
        public CMD_S_UserFire data;

        public System.Enum EventType { get { return DataEventID.UserFire; } }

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

    public class CMD_S_CatchFishEvent : Common.IDestroy, EventHandleModel.IEvent
    {
        public CMD_S_CatchFish data;

        public System.Enum EventType { get { return DataEventID.CatchFish; } }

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

    public class CMD_S_SwitchSceneEvent : Common.IDestroy, EventHandleModel.IEvent
    {
        public CMD_S_SwitchScene data;

        /// <summary>
        /// Scene switches are routed under the FishArry id.
        /// </summary>
        public System.Enum EventType { get { return DataEventID.FishArry; } }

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
    /// Carries no payload; only the FishArryEnd id matters to the receiver.
    /// </summary>
    public class SUB_S_SCENE_EndEvent : Common.IDestroy, EventHandleModel.IEvent
    {


        public System.Enum EventType { get { return DataEventID.FishArryEnd; } }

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

    public class CMD_S_CatchSweepFishEvent : Common.IDestroy, EventHandleModel.IEvent
    {
        public CMD_S_CatchSweepFish data;

        public System.Enum EventType { get { return DataEventID.SweepFish; } }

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

    public class CMD_S_GroupFishTraceEvent : Common.IDestroy, EventHandleModel.IEvent
    {
        public CMD_S_GroupFishTrace data;

        public System.Enum EventType { get { return DataEventID.FishGroupTrace; } }

        public CMD_S_GroupFishTraceEvent(CMD_S_GroupFishTrace d)
        {
            data = d;
        }
        public string ToSring()
        {
            return DataEventID.FishGroupTrace.ToString();
        }

        public void DestroySelf()
        {

        }
    }

    public class CMD_S_CatchSweepFishResultEvent : Common.IDestroy, EventHandleModel.IEvent
    {
        public CMD_S_CatchSweepFishResult data;

        public System.Enum EventType { get { return DataEventID.SweepFishRes; } }

        public CMD_S_CatchSweepFishResultEvent(CMD_S_CatchSweepFishResult d)
        {
            data = d;
        }
        public string ToSring()
        {
            return DataEventID.SweepFishRes.ToString();
        }

        public void DestroySelf()
        {

        }
    }
}
