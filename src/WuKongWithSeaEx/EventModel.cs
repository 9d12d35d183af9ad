/*
 * Defines the event objects passed through the event system, each wrapping a server message or
 * parsed data. Every class implements IEvent and IDestroy, holds at most one payload in a public
 * data field, and reports a fixed DataEventID member through EventType. ToSring returns the name
 * of the same enum member that EventType returns. Most constructors store the argument as passed,
 * and most DestroySelf bodies are empty. FishTraceEvent is the exception: it copies an untyped
 * list into a typed one and empties it on DestroySelf. SUB_S_SCENE_EndEvent,
 * SUB_S_LOCK_TimeOutEvent and S_C_END_UPDATE_ONLINEUSER_INFO_SIG_EVENT carry no payload and signal
 * only through their id.
 */
using System.Collections.Generic;
using Common;
using EventHandleModel;
using Tools;
namespace WuKongWithSeaEx
{
    /// <summary>
    /// Carries a batch of fish traces taken from an untyped list, typed once here so handlers can
    /// read FishTrace items directly.
    /// </summary>
    public class FishTraceEvent : IDestroy, IEvent
    {
        /// <summary>
        /// Starts as an empty list and is filled by the constructor. DestroySelf sets it to null,
        /// so code that keeps the event after destruction must check for null.
        /// </summary>
        public List<FishTrace> data = new List<FishTrace>();
        public FishTraceEvent(List<object> t)
        {
            // Copies in source order. A null t throws at the foreach, and an element that is not a
            // FishTrace makes the cast throw, so the constructor never finishes on mixed input.
            foreach(object o in t)
            {
                data.Add((FishTrace)o);
            }
        }
        /// <summary>
        /// Handlers are routed by this value, and ToSring below returns the same member's name.
        /// </summary>
        public System.Enum EventType { get { return DataEventID.FishTrace; } }

        public string ToSring()
        {
            return DataEventID.FishTrace.ToString();
        }

        /// <summary>
        /// Empties the list before dropping it; the null check makes a second call do nothing.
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
    /// Wraps a user-fire message and keeps the payload exactly as passed.
    /// </summary>
    public class CMD_S_UserFireEvent : IDestroy, IEvent
    {
        public CMD_S_UserFire data;
        public CMD_S_UserFireEvent(CMD_S_UserFire d)
        {
            data = d;
        }
        public System.Enum EventType { get { return DataEventID.UserFire; } }

        public string ToSring()
        {
            return DataEventID.UserFire.ToString();
        }

        /// <summary>
        /// No cleanup here: the payload is still in data after this call.
        /// </summary>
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
        public System.Enum EventType { get { return DataEventID.CatchFish; } }

        public string ToSring()
        {
            return DataEventID.CatchFish.ToString();
        }

        public void DestroySelf()
        {

        }
    }

    /// <summary>
    /// This scene-switch message is reported under DataEventID.FishArry, so handlers listening on
    /// FishArry receive it.
    /// </summary>
    public class CMD_S_SwitchSceneEvent : IDestroy, IEvent
    {
        public CMD_S_SwitchScene data;
        public CMD_S_SwitchSceneEvent(CMD_S_SwitchScene d)
        {
            data = d;
        }
        public System.Enum EventType { get { return DataEventID.FishArry; } }

        public string ToSring()
        {
            return DataEventID.FishArry.ToString();
        }

        public void DestroySelf()
        {

        }
    }

    /// <summary>
    /// Carries no data; only its EventType, FishArryEnd, tells handlers what happened.
    /// </summary>
    public class SUB_S_SCENE_EndEvent : IDestroy, IEvent
    {
        public SUB_S_SCENE_EndEvent()
        {

        }
        public System.Enum EventType { get { return DataEventID.FishArryEnd; } }

        public string ToSring()
        {
            return DataEventID.FishArryEnd.ToString();
        }

        public void DestroySelf()
        {

        }
    }

    /// <summary>
    /// This message, its result and the ResultEx variant (the classes below) each get their own id:
    /// SweepFish, SweepFishRes and SweepFishEx.
    /// </summary>
    public class CMD_S_CatchSweepFishEvent : IDestroy, IEvent
    {
        public CMD_S_CatchSweepFish data;
        public CMD_S_CatchSweepFishEvent(CMD_S_CatchSweepFish d)
        {
            data = d;
        }
        public System.Enum EventType { get { return DataEventID.SweepFish; } }

        public string ToSring()
        {
            return DataEventID.SweepFish.ToString();
        }

        public void DestroySelf()
        {

        }
    }

    /// <summary>
    /// Routed under FishGroupTrace, separately from FishTraceEvent, and keeps the message object
    /// unconverted.
    /// </summary>
    public class CMD_S_GroupFishTraceEvent : IDestroy, IEvent
    {
        public CMD_S_GroupFishTrace data;
        public CMD_S_GroupFishTraceEvent(CMD_S_GroupFishTrace d)
        {
            data = d;
        }
        public System.Enum EventType { get { return DataEventID.FishGroupTrace; } }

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
        public System.Enum EventType { get { return DataEventID.SweepFishRes; } }

        public string ToSring()
        {
            return DataEventID.SweepFishRes.ToString();
        }

        public void DestroySelf()
        {

        }
    }

    public class CMD_S_CatchSweepFishResultExEvent : IDestroy, IEvent
    {
        public CMD_S_CatchSweepFishResultEx data;
        public CMD_S_CatchSweepFishResultExEvent(CMD_S_CatchSweepFishResultEx d)
        {
            data = d;
        }
        public System.Enum EventType { get { return DataEventID.SweepFishEx; } }

        public string ToSring()
        {
            return DataEventID.SweepFishEx.ToString();
        }

        public void DestroySelf()
        {

        }
    }

    /// <summary>
    /// Payload-free event reported as UnLockFish.
    /// </summary>
    public class SUB_S_LOCK_TimeOutEvent : IDestroy, IEvent
    {
        public SUB_S_LOCK_TimeOutEvent()
        {

        }
        public System.Enum EventType { get { return DataEventID.UnLockFish; } }

        public string ToSring()
        {
            return DataEventID.UnLockFish.ToString();
        }

        public void DestroySelf()
        {

        }
    }

    public class S_C_Super_ConfigEvent : IDestroy, IEvent
    {
        public S_C_SUPER_CONFIG data;
        public S_C_Super_ConfigEvent(S_C_SUPER_CONFIG config)
        {
            data = config;
        }
        public System.Enum EventType { get { return DataEventID.SuperConfig; } }

        public string ToSring()
        {
            return DataEventID.SuperConfig.ToString();
        }

        public void DestroySelf()
        {

        }
    }

    /// <summary>
    /// Carries one OnLineUserInfo record per event, while S_C_END_UPDATE_ONLINEUSER_INFO_SIG_EVENT
    /// below carries none.
    /// </summary>
    public class S_C_ON_LINE_UserEvent : IDestroy, IEvent
    {
        public OnLineUserInfo data;
        public S_C_ON_LINE_UserEvent(OnLineUserInfo config)
        {
            data = config;
        }
        public System.Enum EventType { get { return DataEventID.UpdateOnLineUserInfo; } }

        public string ToSring()
        {
            return DataEventID.UpdateOnLineUserInfo.ToString();
        }

        public void DestroySelf()
        {

        }
    }

    /// <summary>
    /// Its DataEventID member has the same name as the class, so ToSring returns the class name;
    /// S_C_FISH_NAME_EVENT follows the same pattern.
    /// </summary>
    public class S_C_SWITCH_INFO_EVENT : IDestroy, IEvent
    {
        public S_C_SWITCH_INFO data;
        public S_C_SWITCH_INFO_EVENT(S_C_SWITCH_INFO config)
        {
            data = config;
        }
        public System.Enum EventType { get { return DataEventID.S_C_SWITCH_INFO_EVENT; } }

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
        public System.Enum EventType { get { return DataEventID.S_C_FISH_NAME_EVENT; } }

        public string ToSring()
        {
            return DataEventID.S_C_FISH_NAME_EVENT.ToString();
        }

        public void DestroySelf()
        {

        }
    }

    /// <summary>
    /// Reported as UpdateStock rather than under an id named after the message.
    /// </summary>
    public class SUB_S_STOCK_OPERATE_resultEvent : IDestroy, IEvent
    {
        public CMD_S_StockOperateResult data;
        public SUB_S_STOCK_OPERATE_resultEvent(CMD_S_StockOperateResult config)
        {
            data = config;
        }
        public System.Enum EventType { get { return DataEventID.UpdateStock; } }

        public string ToSring()
        {
            return DataEventID.UpdateStock.ToString();
        }

        public void DestroySelf()
        {

        }
    }

    /// <summary>
    /// Holds a single SpecialUser, while S_C_UPDATE_SPECIAL_INFO_SIG_END below carries only an int.
    /// </summary>
    public class S_C_UPDATE_SPECIAL_INFO_SIG_EVENT : IDestroy, IEvent
    {
        public SpecialUser data;
        public S_C_UPDATE_SPECIAL_INFO_SIG_EVENT(SpecialUser config)
        {
            data = config;
        }
        public System.Enum EventType { get { return DataEventID.S_C_UPDATE_SPECIAL_INFO_SIG_EVENT; } }

        public string ToSring()
        {
            return DataEventID.S_C_UPDATE_SPECIAL_INFO_SIG_EVENT.ToString();
        }

        public void DestroySelf()
        {

        }
    }

    public class S_C_UPDATE_SPECIAL_INFO_SIG_END : IDestroy, IEvent
    {
        /// <summary>
        /// The initial 0 is always overwritten by the constructor argument.
        /// </summary>
        public int data = 0;
        public S_C_UPDATE_SPECIAL_INFO_SIG_END(int config)
        {
            data = config;
        }
        public System.Enum EventType { get { return DataEventID.S_C_UPDATE_SPECIAL_INFO_SIG_END; } }

        public string ToSring()
        {
            return DataEventID.S_C_UPDATE_SPECIAL_INFO_SIG_END.ToString();
        }

        public void DestroySelf()
        {

        }
    }

    

    public class S_C_END_UPDATE_ONLINEUSER_INFO_SIG_EVENT : IDestroy, IEvent
    {
        public S_C_END_UPDATE_ONLINEUSER_INFO_SIG_EVENT()
        {
        }
        public System.Enum EventType { get { return DataEventID.S_C_END_UPDATE_ONLINEUSER_INFO_SIG_EVENT; } }

        public string ToSring()
        {
            return DataEventID.S_C_END_UPDATE_ONLINEUSER_INFO_SIG_EVENT.ToString();
        }

        public void DestroySelf()
        {

        }
    }


    public class S_C_UPDATE_CONTROL_INFO_EVENT : IDestroy, IEvent
    {
        /// <summary>
        /// Starts null and is set to whatever the constructor receives, null included.
        /// </summary>
        public ControlInfo data = null;
        public S_C_UPDATE_CONTROL_INFO_EVENT(ControlInfo config)
        {
            data = config;
        }
        public System.Enum EventType { get { return DataEventID.S_C_UPDATE_CONTROL_INFO_EVENT; } }

        public string ToSring()
        {
            return DataEventID.S_C_UPDATE_CONTROL_INFO_EVENT.ToString();
        }

        public void DestroySelf()
        {

        }
    }

    public class CMD_S_BulletIonTimeoutEvent : IDestroy, IEvent
    {
        public CMD_S_BulletIonTimeout data;
        public CMD_S_BulletIonTimeoutEvent(CMD_S_BulletIonTimeout d)
        {
            data = d;
        }
        public System.Enum EventType { get { return DataEventID.BulletIonTimeout; } }

        public string ToSring()
        {
            return DataEventID.BulletIonTimeout.ToString();
        }

        public void DestroySelf()
        {

        }
    }

    public class FishLittleArrayTraceEvent : IDestroy, IEvent
    {
        /// <summary>
        /// The instance created here is replaced by the constructor argument, so data is exactly
        /// what the caller passed, null included.
        /// </summary>
        public CMD_S_LittleFishArray data = new CMD_S_LittleFishArray();
        public FishLittleArrayTraceEvent(CMD_S_LittleFishArray _data)
        {
            data = _data;
        }
        public System.Enum EventType { get { return DataEventID.LittleFishArray; } }

        public string ToSring()
        {
            return DataEventID.LittleFishArray.ToString();
        }

        public void DestroySelf()
        {

        }
    }
}
