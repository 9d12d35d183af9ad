using System;
using Common;

namespace FourBeef
{
#if !SDK 
    #region 触发事件
    public class USER_READY_EVENT : Common.IDestroy, EventHandleModel.IEvent
    {
        public S_C_UserAskReady data;

        public USER_READY_EVENT(S_C_UserAskReady _data)
        {
            data = _data;
        }

        public Enum EventType
        {
            get { return DataEventID.UserReady; }
        }

        public virtual string ToSring()
        {
            string str = string.Format("EventType:{0}", DataEventID.UserReady.ToString());
            return str;
        }

        public void DestroySelf()
        {

        }

    }

    public class USER_ASK_ZHUANG_EVENT : Common.IDestroy, EventHandleModel.IEvent
    {
        public S_C_UserAskZhuangs data;

        public USER_ASK_ZHUANG_EVENT(S_C_UserAskZhuangs _data)
        {
            data = _data;
        }

        public Enum EventType
        {
            get { return DataEventID.UserAskZhuang; }
        }

        public virtual string ToSring()
        {
            string str = string.Format("EventType:{0}", DataEventID.UserAskZhuang.ToString());
            return str;
        }

        public void DestroySelf()
        {

        }

    }

    public class USER_TAN_PAI_EVENT : Common.IDestroy, EventHandleModel.IEvent
    {
        public S_C_UserTanPai data;

        public USER_TAN_PAI_EVENT(S_C_UserTanPai _data)
        {
            data = _data;
        }

        public Enum EventType
        {
            get { return DataEventID.UserTanPai; }
        }

        public virtual string ToSring()
        {
            string str = string.Format("EventType:{0}", DataEventID.UserTanPai.ToString());
            return str;
        }

        public void DestroySelf()
        {

        }

    }

    public class GAME_WAIT_PLAER : Common.IDestroy, EventHandleModel.IEvent
    {
        public TagGameStation_Free data;

        public GAME_WAIT_PLAER(TagGameStation_Free _data)
        {
            data = _data;
        }

        public Enum EventType
        {
            get { return DataEventID.GameWaitPlayer; }
        }

        public virtual string ToSring()
        {
            string str = string.Format("EventType:{0}", DataEventID.GameWaitPlayer.ToString());
            return str;
        }

        public void DestroySelf()
        {

        }

    }

    public class GAME_FREE_EVENT : Common.IDestroy, EventHandleModel.IEvent
    {
        public tagFree data;

        public GAME_FREE_EVENT(tagFree _data)
        {
            data = _data;
        }

        public Enum EventType
        {
            get { return DataEventID.GameFree; }
        }

        public virtual string ToSring()
        {
            string str = string.Format("EventType:{0}", DataEventID.GameFree.ToString());
            return str;
        }

        public void DestroySelf()
        {

        }

    }

    public class GAME_READY_EVENT : Common.IDestroy, EventHandleModel.IEvent
    {
        public tagReadyData data;

        public GAME_READY_EVENT(tagReadyData _data)
        {
            data = _data;
        }

        public Enum EventType
        {
            get { return DataEventID.GameReady; }
        }

        public virtual string ToSring()
        {
            string str = string.Format("EventType:{0}", DataEventID.GameReady.ToString());
            return str;
        }

        public void DestroySelf()
        {

        }

    }

    public class GAME_ZHUANG_EVENT : Common.IDestroy, EventHandleModel.IEvent
    {
        public S_C_GameStart data;

        public GAME_ZHUANG_EVENT(S_C_GameStart _data)
        {
            data = _data;
        }

        public Enum EventType
        {
            get { return DataEventID.GameZhuang; }
        }

        public virtual string ToSring()
        {
            string str = string.Format("EventType:{0}", DataEventID.GameZhuang.ToString());
            return str;
        }

        public void DestroySelf()
        {

        }

    }

    public class GAME_CARD_EVENT : Common.IDestroy, EventHandleModel.IEvent
    {
        public tagKaiPai data;

        public GAME_CARD_EVENT(tagKaiPai _data)
        {
            data = _data;
        }

        public Enum EventType
        {
            get { return DataEventID.GameOpenCard; }
        }

        public virtual string ToSring()
        {
            string str = string.Format("EventType:{0}", DataEventID.GameOpenCard.ToString());
            return str;
        }

        public void DestroySelf()
        {

        }

    }

    public class GAME_RESULT_EVENT : Common.IDestroy, EventHandleModel.IEvent
    {
        public tagResult data;

        public GAME_RESULT_EVENT(tagResult _data)
        {
            data = _data;
        }

        public Enum EventType
        {
            get { return DataEventID.GameResult; }
        }

        public virtual string ToSring()
        {
            string str = string.Format("EventType:{0}", DataEventID.GameResult.ToString());
            return str;
        }

        public void DestroySelf()
        {

        }

    }

    public class GAMESTATION_FREE_EVENT : Common.IDestroy, EventHandleModel.IEvent
    {
        public TagGameStation_Free data;

        public GAMESTATION_FREE_EVENT(TagGameStation_Free _data)
        {
            data = _data;
        }

        public Enum EventType
        {
            get { return DataEventID.GameStation_Free; }
        }

        public virtual string ToSring()
        {
            string str = string.Format("EventType:{0}", DataEventID.GameStation_Free.ToString());
            return str;
        }

        public void DestroySelf()
        {

        }

    }

    public class GAMESTATION_READY_EVENT : Common.IDestroy, EventHandleModel.IEvent
    {
        public TagGameStation_Ready data;

        public GAMESTATION_READY_EVENT(TagGameStation_Ready _data)
        {
            data = _data;
        }

        public Enum EventType
        {
            get { return DataEventID.GameStation_Ready; }
        }

        public virtual string ToSring()
        {
            string str = string.Format("EventType:{0}", DataEventID.GameStation_Ready.ToString());
            return str;
        }

        public void DestroySelf()
        {

        }

    }

    public class GAMESTATION_ZHUANG_EVENT : Common.IDestroy, EventHandleModel.IEvent
    {
        public TagGameStation_Zhuang data;

        public GAMESTATION_ZHUANG_EVENT(TagGameStation_Zhuang _data)
        {
            data = _data;
        }

        public Enum EventType
        {
            get { return DataEventID.GameStation_Zhuang; }
        }

        public virtual string ToSring()
        {
            string str = string.Format("EventType:{0}", DataEventID.GameStation_Zhuang.ToString());
            return str;
        }

        public void DestroySelf()
        {

        }

    }

    public class GAMESTATION_CARD_EVENT : Common.IDestroy, EventHandleModel.IEvent
    {
        public TagGameStation_Card data;

        public GAMESTATION_CARD_EVENT(TagGameStation_Card _data)
        {
            data = _data;
        }

        public Enum EventType
        {
            get { return DataEventID.GameStation_Card; }
        }

        public virtual string ToSring()
        {
            string str = string.Format("EventType:{0}", DataEventID.GameStation_Card.ToString());
            return str;
        }

        public void DestroySelf()
        {

        }

    }

    public class GAMESTATION_RESULT_EVENT : Common.IDestroy, EventHandleModel.IEvent
    {
        public TagGameStation_Result data;

        public GAMESTATION_RESULT_EVENT(TagGameStation_Result _data)
        {
            data = _data;
        }

        public Enum EventType
        {
            get { return DataEventID.GameStation_Result; }
        }

        public virtual string ToSring()
        {
            string str = string.Format("EventType:{0}", DataEventID.GameStation_Result.ToString());
            return str;
        }

        public void DestroySelf()
        {

        }

    }

    #endregion

#endif
}
