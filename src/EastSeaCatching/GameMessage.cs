/*
 * Event wrappers that GameLogicTable pushes after unmarshalling server packets. Each class keeps
 * the payload struct it was given, or none, in a public field, and reports one fixed DataEventID
 * constant as its EventType. ToSring returns that constant's name, and DestroySelf has nothing to
 * release. Handlers pick an event by EventType and then read its data field.
 */
using Common;
using EventHandleModel;
using Tools;

namespace EastSeaCatching
{

    /// <summary>
    /// Pushed for SUB_S_FISH_GROUP_TRACE once the payload passes its size check.
    /// </summary>
    public class CMD_S_GroupFishTraceEvent : IDestroy, IEvent
    {
        public CMD_S_GroupFishTrace data;
        public CMD_S_GroupFishTraceEvent(CMD_S_GroupFishTrace d)
        {
            data = d;
        }
        #region IEvent Impl
        /// <summary>
        /// Subscribers match on this value, so it must stay FishGroupTrace for this class's
        /// handlers to receive it.
        /// </summary>
        public System.Enum EventType
        {
            get { return DataEventID.FishGroupTrace; }
        }

        /// <summary>
        /// Returns the name of the same enum constant, so log text agrees with EventType.
        /// </summary>
        public string ToSring()
        {
            return DataEventID.FishGroupTrace.ToString();
        }
        #endregion
        #region IDestroy

        /// <summary>
        /// Has an empty body because the event only holds a struct field.
        /// </summary>
        public void DestroySelf()
        {
        }
        #endregion
    }
    /// <summary>
    /// Pushed for SUB_S_CATCH_SWEEP_FISH_RESULT, reported as SweepFishRes.
    /// </summary>
    public class CMD_S_CatchSweepFishResultEvent : IDestroy, IEvent
    {
        public CMD_S_CatchSweepFishResult data;
        public CMD_S_CatchSweepFishResultEvent(CMD_S_CatchSweepFishResult d)
        {
            data = d;
        }
        #region IEvent Impl
        public System.Enum EventType
        {
            get { return DataEventID.SweepFishRes; }
        }

        public string ToSring()
        {
            return DataEventID.SweepFishRes.ToString();
        }

        #endregion

        #region IDestroy

        public void DestroySelf()
        {

        }
        #endregion
    }
    /// <summary>
    /// Pushed for SUB_S_CATCH_SWEEP_FISH_RESULT_EX, reported as SweepFishEx.
    /// </summary>
    public class CMD_S_CatchSweepFishResultExEvent : IDestroy, IEvent
    {
        public CMD_S_CatchSweepFishResultEx data;
        public CMD_S_CatchSweepFishResultExEvent(CMD_S_CatchSweepFishResultEx d)
        {
            data = d;
        }
        #region IEvent Impl
        public System.Enum EventType
        {
            get { return DataEventID.SweepFishEx; }
        }

        public string ToSring()
        {
            return DataEventID.SweepFishEx.ToString();
        }

        #endregion

        #region IDestroy

        public void DestroySelf()
        {

        }
        #endregion
    }
    //锁定定屏信息
    public class SUB_S_LOCK_TimeOutEvent : IDestroy, IEvent
    {

        /// <summary>
        /// Built with no payload for SUB_S_LOCK_TIMEOUT. Its EventType is UnLockFish.
        /// </summary>
        public SUB_S_LOCK_TimeOutEvent()
        {

        }

        #region IEvent Impl
        public System.Enum EventType
        {
            get { return DataEventID.UnLockFish; }
        }

        public string ToSring()
        {
            return DataEventID.UnLockFish.ToString();
        }
        #endregion

        #region IDestroy

        public void DestroySelf()
        { }
        #endregion
    }
    //超端配置事件
    public class S_C_Super_ConfigEvent : IDestroy, IEvent
    {


        /// <summary>
        /// By the time this event is built, GameLogicTable has already copied bSuperUser into
        /// FishGameManager.instance.admin.
        /// </summary>
        public S_C_SUPER_CONFIG data;
         
        public S_C_Super_ConfigEvent(S_C_SUPER_CONFIG config)
        {
            data = config;

        }

        #region IEvent Impl
        public System.Enum EventType
        {
            get { return DataEventID.SuperConfig; }
        }

        public string ToSring()
        {
            return DataEventID.SuperConfig.ToString();
        }
        #endregion

        #region IDestroy

        public void DestroySelf()
        { }
        #endregion

    }

    //当前在线列表信息
    public class S_C_ON_LINE_UserEvent : IDestroy, IEvent
    {


        /// <summary>
        /// Holds one online user record. One event is pushed per record, and the end of the list
        /// arrives as a separate S_C_END_UPDATE_ONLINEUSER_INFO_SIG_EVENT.
        /// </summary>
        public OnLineUserInfo data;

        public S_C_ON_LINE_UserEvent(OnLineUserInfo config)
        {
            data = config;
        }

        #region IEvent Impl
        public System.Enum EventType
        {
            get { return DataEventID.UpdateOnLineUserInfo; }
        }

        public string ToSring()
        {
            return DataEventID.UpdateOnLineUserInfo.ToString();
        }
        #endregion

        #region IDestroy

        public void DestroySelf()
        { }
        #endregion

    }


    //开关信息
    public class S_C_SWITCH_INFO_EVENT : IDestroy, IEvent
    {



        /// <summary>
        /// Holds the single switch info struct from S_C_SWITCH_INFO_SIG.
        /// </summary>
        public S_C_SWITCH_INFO data;

        public S_C_SWITCH_INFO_EVENT(S_C_SWITCH_INFO config)
        {
            data = config;
        }

        #region IEvent Impl
        public System.Enum EventType
        {
            get { return DataEventID.S_C_SWITCH_INFO_EVENT; }
        }

        public string ToSring()
        {
            return DataEventID.S_C_SWITCH_INFO_EVENT.ToString();
        }
        #endregion

        #region IDestroy

        public void DestroySelf()
        { }
        #endregion


    }
    //鱼名
    public class S_C_FISH_NAME_EVENT : IDestroy, IEvent
    {



        /// <summary>
        /// Holds the single fish name struct from S_C_UPDATE_FISH_NAME_SIG.
        /// </summary>
        public S_C_FISH_NAME data;

        public S_C_FISH_NAME_EVENT(S_C_FISH_NAME config)
        {
            data = config;
        }

        #region IEvent Impl
        public System.Enum EventType
        {
            get { return DataEventID.S_C_FISH_NAME_EVENT; }
        }

        public string ToSring()
        {
            return DataEventID.S_C_FISH_NAME_EVENT.ToString();
        }
        #endregion

        #region IDestroy

        public void DestroySelf()
        { }
        #endregion




    }
    //库存操作结果
    public class SUB_S_STOCK_OPERATE_resultEvent : IDestroy, IEvent
    {


        /// <summary>
        /// Holds the stock operation result from SUB_S_STOCK_OPERATE_RESULT, reported as
        /// UpdateStock.
        /// </summary>
        public CMD_S_StockOperateResult data;

        public SUB_S_STOCK_OPERATE_resultEvent(CMD_S_StockOperateResult config)
        {
            data = config;
        }

        #region IEvent Impl
        public System.Enum EventType
        {
            get { return DataEventID.UpdateStock; }
        }

        public string ToSring()
        {
            return DataEventID.UpdateStock.ToString();
        }
        #endregion

        #region IDestroy

        public void DestroySelf()
        { }
        #endregion



    }

    //特殊概率信息
    public class S_C_UPDATE_SPECIAL_INFO_SIG_EVENT : IDestroy, IEvent
    {



        /// <summary>
        /// Holds one SpecialUser record. A packet with N records yields N of these events.
        /// </summary>
        public SpecialUser data;

        public S_C_UPDATE_SPECIAL_INFO_SIG_EVENT(SpecialUser config)
        {
            data = config;
        }

        #region IEvent Impl
        public System.Enum EventType
        {
            get { return DataEventID.S_C_UPDATE_SPECIAL_INFO_SIG_EVENT; }
        }

        public string ToSring()
        {
            return DataEventID.S_C_UPDATE_SPECIAL_INFO_SIG_EVENT.ToString();
        }
        #endregion

        #region IDestroy

        public void DestroySelf()
        { }
        #endregion




    }
    /// <summary>
    /// Pushed once after a packet's SpecialUser events. The only caller shown passes 1.
    /// </summary>
    public class S_C_UPDATE_SPECIAL_INFO_SIG_END : IDestroy, IEvent
    {

        public int data;

        public S_C_UPDATE_SPECIAL_INFO_SIG_END(int config)
        {
            data = config;
        }

        #region IEvent Impl
        public System.Enum EventType
        {
            get { return DataEventID.S_C_UPDATE_SPECIAL_INFO_SIG_END; }
        }

        public string ToSring()
        {
            return DataEventID.S_C_UPDATE_SPECIAL_INFO_SIG_END.ToString();
        }
        #endregion

        #region IDestroy

        public void DestroySelf()
        { }
        #endregion

    }


    //结束用户列表
    public class S_C_END_UPDATE_ONLINEUSER_INFO_SIG_EVENT : IDestroy, IEvent
    {



        /// <summary>
        /// Marks the end of the online user list and has no payload.
        /// </summary>
        public S_C_END_UPDATE_ONLINEUSER_INFO_SIG_EVENT()
        {

        }

        #region IEvent Impl
        public System.Enum EventType
        {
            get { return DataEventID.S_C_END_UPDATE_ONLINEUSER_INFO_SIG_EVENT; }
        }

        public string ToSring()
        {
            return DataEventID.S_C_END_UPDATE_ONLINEUSER_INFO_SIG_EVENT.ToString();
        }
        #endregion

        #region IDestroy

        public void DestroySelf()
        { }
        #endregion




    }
    //小控制
    public class S_C_UPDATE_CONTROL_INFO_EVENT : IDestroy, IEvent
    {



        /// <summary>
        /// Holds one ControlInfo record per event. Unlike the special list, no end marker follows
        /// the batch.
        /// </summary>
        public ControlInfo data;

        public S_C_UPDATE_CONTROL_INFO_EVENT(ControlInfo config)
        {
            data = config;
        }

        #region IEvent Impl
        public System.Enum EventType
        {
            get { return DataEventID.S_C_UPDATE_CONTROL_INFO_EVENT; }
        }

        public string ToSring()
        {
            return DataEventID.S_C_UPDATE_CONTROL_INFO_EVENT.ToString();
        }
        #endregion

        #region IDestroy

        public void DestroySelf()
        { }
        #endregion




    }

    /// <summary>
    /// Pushed for SUB_S_BULLET_ION_TIMEOUT after its size check.
    /// </summary>
    public class CMD_S_BulletIonTimeoutEvent : IDestroy, IEvent
    {
        public CMD_S_BulletIonTimeout data;
        public CMD_S_BulletIonTimeoutEvent(CMD_S_BulletIonTimeout d)
        {
            data = d;
        }
        #region IEvent Impl
        public System.Enum EventType
        {
            get { return DataEventID.BulletIonTimeout; }
        }

        public string ToSring()
        {
            return DataEventID.BulletIonTimeout.ToString();
        }

        #endregion

        #region IDestroy

        public void DestroySelf()
        {

        }
        #endregion
    }



}
