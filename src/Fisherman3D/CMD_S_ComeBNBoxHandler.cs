/*
 * Wraps decoded server messages for the fishing game in event objects that carry a payload and a
 * DataEventID tag. Each class implements IEvent by returning a fixed DataEventID from EventType,
 * and ToSring returns the name of that same ID, so the two must change together if a tag is
 * changed. Most classes store one message passed to the constructor. SUB_S_SCENE_EndEvent,
 * SUB_S_LOCK_TimeOutEvent and S_C_END_UPDATE_ONLINEUSER_INFO_SIG_EVENT carry no payload and signal
 * by their tag alone. DestroySelf, from IDestroy, releases FishTraceEvent's list and does nothing
 * in every other class.
 */
using System;
using System.Collections.Generic;
using EventHandleModel;
using Common;
using Tools;

namespace Fisherman3D
{
    /// <summary>
    /// Collects a batch of fish traces into a typed list. It is the only event here that owns a
    /// collection, so it is the only one whose DestroySelf does work.
    /// </summary>
    public class FishTraceEvent : IDestroy, IEvent
    {
        public List<FishTrace> data = new List<FishTrace>();
        /// <summary>
        /// The list is allocated by the field initializer, so data is never null until DestroySelf
        /// runs. A null t throws in the foreach.
        /// </summary>
        public FishTraceEvent(List<object> t)
        {
            foreach (var item in t)
            {
                // Casts each element in order. An element that is not a FishTrace makes the cast
                // throw, and the event is never returned.
                data.Add((FishTrace)item);
            }
        }

        /// <summary>
        /// A constant tag that listeners use to route the event. It does not depend on the payload.
        /// </summary>
        public Enum EventType
        {
            get
            {
                return DataEventID.FishTrace;
            }
        }
        /// <summary>
        /// Returns the enum member's name, for example "FishTrace", matching EventType.
        /// </summary>
        public string ToSring()
        {
            return DataEventID.FishTrace.ToString();
        }
        /// <summary>
        /// Empties the list and drops it. The null check makes a second call do nothing. Because
        /// data is null afterwards, readers must not touch the event after destroying it.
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
        /// <summary>
        /// Stored by the constructor without validation. DestroySelf leaves it in place.
        /// </summary>
        public CMD_S_UserFire data;
        public CMD_S_UserFireEvent(CMD_S_UserFire d)
        {
            data = d;
        }

        public Enum EventType
        {
            get
            {
                return DataEventID.UserFire;
            }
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
        public CMD_S_CatchFishEvent(CMD_S_CatchFish d)
        {
            data = d;
        }

        public Enum EventType
        {
            get
            {
                return DataEventID.CatchFish;
            }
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
    /// The tag is DataEventID.FishArry, so listeners must subscribe under FishArry to receive this
    /// message.
    /// </summary>
    public class CMD_S_SwitchSceneEvent : IDestroy, IEvent
    {
        public CMD_S_SwitchScene data;
        public CMD_S_SwitchSceneEvent(CMD_S_SwitchScene d)
        {
            data = d;
        }
        public Enum EventType
        {
            get
            {
                return DataEventID.FishArry;
            }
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
    /// Has no payload. Its arrival, tagged FishArryEnd, is the whole signal.
    /// </summary>
    public class SUB_S_SCENE_EndEvent : IDestroy, IEvent
    {
        public SUB_S_SCENE_EndEvent()
        { }
        public Enum EventType
        {
            get
            {
                return DataEventID.FishArryEnd;
            }
        }
        public string ToSring()
        {
            return DataEventID.FishArryEnd.ToString();
        }
        public void DestroySelf()
        {

        }
    }

    /// <summary>
    /// Tagged SweepFish. The result of the sweep arrives as a separate SweepFishRes event.
    /// </summary>
    public class CMD_S_CatchSweepFishEvent : IDestroy, IEvent
    {
        public CMD_S_CatchSweepFish data;
        public CMD_S_CatchSweepFishEvent(CMD_S_CatchSweepFish d)
        {
            data = d;
        }

        public Enum EventType
        {
            get
            {
                return DataEventID.SweepFish;
            }
        }
        public string ToSring()
        {
            return DataEventID.SweepFish.ToString();
        }
        public void DestroySelf()
        {

        }
    }

    /// <summary>
    /// Tagged FishGroupTrace, apart from the FishTrace tag used for the per-fish list.
    /// </summary>
    public class CMD_S_GroupFishTraceEvent : IDestroy, IEvent
    {
        public CMD_S_GroupFishTrace data;
        public CMD_S_GroupFishTraceEvent(CMD_S_GroupFishTrace d)
        {
            data = d;
        }

        public Enum EventType
        {
            get
            {
                return DataEventID.FishGroupTrace;
            }
        }
        public string ToSring()
        {
            return DataEventID.FishGroupTrace.ToString();
        }
        public void DestroySelf()
        {

        }
    }

    public class CMD_S_CatchSweepFishResultEvent : IDestroy, IEvent
    {
        public CMD_S_CatchSweepFishResult data;
        public CMD_S_CatchSweepFishResultEvent(CMD_S_CatchSweepFishResult d)
        {
            data = d;
        }

        public Enum EventType
        {
            get
            {
                return DataEventID.SweepFishRes;
            }
        }
        public string ToSring()
        {
            return DataEventID.SweepFishRes.ToString();
        }
        public void DestroySelf()
        {

        }
    }

    /// <summary>
    /// Has no payload and is tagged UnLockFish.
    /// </summary>
    public class SUB_S_LOCK_TimeOutEvent : IDestroy, IEvent
    {
        public SUB_S_LOCK_TimeOutEvent() { }
        public Enum EventType
        {
            get
            {
                return DataEventID.UnLockFish;
            }
        }
        public string ToSring()
        {
            return DataEventID.UnLockFish.ToString();
        }
        public void DestroySelf()
        {

        }
    }

    /// <summary>
    /// Tagged SuperConfig. The constructor parameter name differs from the type but simply holds
    /// the message.
    /// </summary>
    public class S_C_Super_ConfigEvent : IDestroy, IEvent
    {
        public S_C_SUPER_CONFIG data;
        public S_C_Super_ConfigEvent(S_C_SUPER_CONFIG config)
        {
            data = config;
        }
        public Enum EventType
        {
            get
            {
                return DataEventID.SuperConfig;
            }
        }
        public string ToSring()
        {
            return DataEventID.SuperConfig.ToString();
        }
        public void DestroySelf()
        {
        }
    }

    /// <summary>
    /// Tagged UpdateOnLineUserInfo, which is not derived from the class name.
    /// </summary>
    public class S_C_ON_LINE_UserEvent : IDestroy, IEvent
    {
        public S_C_ON_LINE_USER data;
        public S_C_ON_LINE_UserEvent(S_C_ON_LINE_USER config)
        {
            data = config;
        }
        public Enum EventType
        {
            get
            {
                return DataEventID.UpdateOnLineUserInfo;
            }
        }
        public string ToSring()
        {
            return DataEventID.UpdateOnLineUserInfo.ToString();
        }
        public void DestroySelf()
        {
        }
    }

    public class S_C_SWITCH_INFO_EVENT : IDestroy, IEvent
    {
        public S_C_SWITCH_INFO data;
        public S_C_SWITCH_INFO_EVENT(S_C_SWITCH_INFO config)
        {
            data = config;
        }
        public Enum EventType
        {
            get
            {
                return DataEventID.S_C_SWITCH_INFO_EVENT;
            }
        }
        public string ToSring()
        {
            return DataEventID.S_C_SWITCH_INFO_EVENT.ToString();
        }
        public void DestroySelf()
        {
        }
    }

    public class S_C_FISH_NAME_EVENT : IDestroy, IEvent
    {
        public S_C_FISH_NAME data;
        public S_C_FISH_NAME_EVENT(S_C_FISH_NAME config)
        {
            data = config;
        }
        public Enum EventType
        {
            get
            {
                return DataEventID.S_C_FISH_NAME_EVENT;
            }
        }
        public string ToSring()
        {
            return DataEventID.S_C_FISH_NAME_EVENT.ToString();
        }
        public void DestroySelf()
        {
        }
    }

    public class S_C_UPDATE_SPECIAL_INFO_SIG_EVENT : IDestroy, IEvent
    {
        public S_C_UPDATE_SPECIAL_INFO data;
        public S_C_UPDATE_SPECIAL_INFO_SIG_EVENT(S_C_UPDATE_SPECIAL_INFO config)
        {
            data = config;
        }
        public Enum EventType
        {
            get
            {
                return DataEventID.S_C_UPDATE_SPECIAL_INFO_SIG_EVENT;
            }
        }
        public string ToSring()
        {
            return DataEventID.S_C_UPDATE_SPECIAL_INFO_SIG_EVENT.ToString();
        }
        public void DestroySelf()
        {
        }
    }

    /// <summary>
    /// Has no payload. It is distinguished only by its tag.
    /// </summary>
    public class S_C_END_UPDATE_ONLINEUSER_INFO_SIG_EVENT : IDestroy, IEvent
    {
        public S_C_END_UPDATE_ONLINEUSER_INFO_SIG_EVENT()
        {
        }
        public Enum EventType
        {
            get
            {
                return DataEventID.S_C_END_UPDATE_ONLINEUSER_INFO_SIG_EVENT;
            }
        }
        public string ToSring()
        {
            return DataEventID.S_C_END_UPDATE_ONLINEUSER_INFO_SIG_EVENT.ToString();
        }
        public void DestroySelf()
        {
        }
    }

    /// <summary>
    /// Tagged UpdateStock. The class name, payload type and tag all differ, so trace listeners by
    /// the DataEventID value.
    /// </summary>
    public class SUB_S_STOCK_OPERATE_resultEvent : IDestroy, IEvent
    {
        public CMD_S_StockOperateResult data;
        public SUB_S_STOCK_OPERATE_resultEvent(CMD_S_StockOperateResult config)
        {
            data = config;
        }
        public Enum EventType
        {
            get
            {
                return DataEventID.UpdateStock;
            }
        }
        public string ToSring()
        {
            return DataEventID.UpdateStock.ToString();
        }
        public void DestroySelf()
        {
        }
    }

    public class S_C_UPDATE_CONTROL_INFO_EVENT : IDestroy, IEvent
    {
        public S_C_UPDATE_CONTROL_INFO data;
        public S_C_UPDATE_CONTROL_INFO_EVENT(S_C_UPDATE_CONTROL_INFO config)
        {
            data = config;
        }
        public Enum EventType
        {
            get
            {
                return DataEventID.S_C_UPDATE_CONTROL_INFO_EVENT;
            }
        }
        public string ToSring()
        {
            return DataEventID.S_C_UPDATE_CONTROL_INFO_EVENT.ToString();
        }
        public void DestroySelf()
        {
        }
    }
}
