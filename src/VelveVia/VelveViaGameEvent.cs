/*
 * Wraps each decoded game message in an event object. The constructor stores the message in data,
 * and EventType returns a fixed GameEventID that names the event. ToSring formats that id for
 * logging, and DestroySelf does nothing. Where the payload is a struct, the event keeps its own
 * copy, so later changes to the sender's value do not reach handlers. Arrays inside such a struct
 * are still shared.
 */
using System;
using EventHandleModel;
using Common;

namespace VelveVia
{
    public class GameBegin : IDestroy, IEvent
    {
        public GameBeginStruct data;

        public GameBegin(GameBeginStruct _data)
        {
            data = _data;
        }

        public Enum EventType
        {
            get { return GameEventID.Game_Begin; }
        }

        /// <summary>
        /// ToSring is a separate virtual method, not an override of ToString, so formatting or
        /// logging the object itself still prints only the type name.
        /// </summary>
        public virtual string ToSring()
        {
            string log = string.Format("EventType:{0}", GameEventID.Game_Begin.ToString());
            return log;
        }

        public void DestroySelf()
        {

        }
    }

    /// <summary>
    /// GameHandoff is a struct holding one Int32, iNoteNum, so this event keeps its own copy of
    /// that value.
    /// </summary>
    public class GameChangeChipBack : IDestroy, IEvent
    {
        public GameHandoff data;

        public GameChangeChipBack(GameHandoff _data)
        {
            data = _data;
        }

        public Enum EventType
        {
            get { return GameEventID.Game_Handoff; }
        }

        public virtual string ToSring()
        {
            string log = string.Format("EventType:{0}", GameEventID.Game_Handoff.ToString());
            return log;
        }

        public void DestroySelf()
        {

        }
    }

    /// <summary>
    /// Uses the id Game_XiaZhuResultBack, which is not the Game_Xia_Zhu id of GameXiaZhu below, so
    /// the bet reply and the bet-phase message are told apart by id.
    /// </summary>
    public class GameXiaZhuResultBack : IDestroy, IEvent
    {
        public GameXiaZhuRsp data;

        public GameXiaZhuResultBack(GameXiaZhuRsp _data)
        {
            data = _data;
        }

        public Enum EventType
        {
            get { return GameEventID.Game_XiaZhuResultBack; }
        }

        public virtual string ToSring()
        {
            string log = string.Format("EventType:{0}", GameEventID.Game_XiaZhuResultBack.ToString());
            return log;
        }

        public void DestroySelf()
        {

        }
    }

    /// <summary>
    /// GameNote's itime is copied in with the struct, so this event keeps the value it had when the
    /// event was built.
    /// </summary>
    public class GameXiaZhu : IDestroy, IEvent
    {
        public GameNote data;

        public GameXiaZhu(GameNote _data)
        {
            data = _data;
        }

        public Enum EventType
        {
            get { return GameEventID.Game_Xia_Zhu; }
        }

        public virtual string ToSring()
        {
            string log = string.Format("EventType:{0}", GameEventID.Game_Xia_Zhu.ToString());
            return log;
        }

        public void DestroySelf()
        {

        }
    }

    /// <summary>
    /// GamePlay has no fields, so this event tells handlers nothing beyond its id.
    /// </summary>
    public class GameStartPlay : IDestroy, IEvent
    {
        public GamePlay data;

        public GameStartPlay(GamePlay _data)
        {
            data = _data;
        }

        public Enum EventType
        {
            get { return GameEventID.Game_Start_Play; }
        }

        public virtual string ToSring()
        {
            string log = string.Format("EventType:{0}", GameEventID.Game_Start_Play.ToString());
            return log;
        }

        public void DestroySelf()
        {

        }
    }

    /// <summary>
    /// GamePlayResult is also empty, so only the Game_Show_Result id carries meaning here.
    /// </summary>
    public class GameShowResult : IDestroy, IEvent
    {
        public GamePlayResult data;

        public GameShowResult(GamePlayResult _data)
        {
            data = _data;
        }

        public Enum EventType
        {
            get { return GameEventID.Game_Show_Result; }
        }

        public virtual string ToSring()
        {
            string log = string.Format("EventType:{0}", GameEventID.Game_Show_Result.ToString());
            return log;
        }

        public void DestroySelf()
        {

        }
    }

    public class GameEnd : IDestroy, IEvent
    {
        public GameEndMsg data;

        public GameEnd(GameEndMsg _data)
        {
            data = _data;
        }

        public Enum EventType
        {
            get { return GameEventID.Game_End_Msg; }
        }

        public virtual string ToSring()
        {
            string log = string.Format("EventType:{0}", GameEventID.Game_End_Msg.ToString());
            return log;
        }

        public void DestroySelf()
        {

        }
    }

    /// <summary>
    /// SuperState's bEnable arrives as a byte, not a bool, so handlers test it as a number.
    /// </summary>
    public class GameSuperState : IDestroy, IEvent
    {
        public SuperState data;

        public GameSuperState(SuperState _data)
        {
            data = _data;
        }

        public Enum EventType
        {
            get { return GameEventID.Game_SuperState; }
        }

        public virtual string ToSring()
        {
            string log = string.Format("EventType:{0}", GameEventID.Game_SuperState.ToString());
            return log;
        }

        public void DestroySelf()
        {

        }
    }

    public class GameSuperSetting : IDestroy, IEvent
    {
        public SuperSetting data;

        public GameSuperSetting(SuperSetting _data)
        {
            data = _data;
        }

        public Enum EventType
        {
            get { return GameEventID.Game_SuperState; }
        }

        public virtual string ToSring()
        {
            string log = string.Format("EventType:{0}", GameEventID.Game_SuperState.ToString());
            return log;
        }

        public void DestroySelf()
        {

        }
    }

    /// <summary>
    /// CMD_S_Pond holds a single Int64, i64Pond, which is copied in with the struct.
    /// </summary>
    public class GameUpdatePondResult : IDestroy, IEvent
    {
        public CMD_S_Pond data;

        public GameUpdatePondResult(CMD_S_Pond _data)
        {
            data = _data;
        }

        public Enum EventType
        {
            get { return GameEventID.Game_PondResult; }
        }

        public virtual string ToSring()
        {
            string log = string.Format("EventType:{0}", GameEventID.Game_PondResult.ToString());
            return log;
        }

        public void DestroySelf()
        {

        }
    }

    /// <summary>
    /// The copied CMD_S_PondRankList still shares its szName array with the sender, because only
    /// the array reference is copied.
    /// </summary>
    public class GamePondRankListResult : IDestroy, IEvent
    {
        public CMD_S_PondRankList data;

        public GamePondRankListResult(CMD_S_PondRankList _data)
        {
            data = _data;
        }

        public Enum EventType
        {
            get { return GameEventID.Game_PondRankListResult; }
        }

        public virtual string ToSring()
        {
            string log = string.Format("EventType:{0}", GameEventID.Game_PondRankListResult.ToString());
            return log;
        }

        public void DestroySelf()
        {

        }
    }

    /// <summary>
    /// Player entry reuses the CMD_S_PondRankList layout, so the user id, money, logo id and
    /// 64-element name arrive the same way as in a rank entry.
    /// </summary>
    public class GameUserJionResult : IDestroy, IEvent
    {
        public CMD_S_PondRankList data;

        public GameUserJionResult(CMD_S_PondRankList _data)
        {
            data = _data;
        }

        public Enum EventType
        {
            get { return GameEventID.Game_UserJion; }
        }

        public virtual string ToSring()
        {
            string log = string.Format("EventType:{0}", GameEventID.Game_UserJion.ToString());
            return log;
        }

        public void DestroySelf()
        {

        }
    }

    /// <summary>
    /// GameStation_Waite embeds GameStation_0 by value, so the copy kept here includes that nested
    /// struct as well as iMyMoney.
    /// </summary>
    public class GameStationWait : IDestroy, IEvent
    {
        public GameStation_Waite data;

        public GameStationWait(GameStation_Waite _data)
        {
            data = _data;
        }

        public Enum EventType
        {
            get { return GameEventID.Game_wait; }
        }

        public virtual string ToSring()
        {
            string log = string.Format("EventType:{0}", GameEventID.Game_wait.ToString());
            return log;
        }

        public void DestroySelf()
        {

        }
    }

    /// <summary>
    /// GameStation_KaiJiang has no fields, so this state event carries only its id.
    /// </summary>
    public class GameKaijiangIngState : IDestroy, IEvent
    {
        public GameStation_KaiJiang data;

        public GameKaijiangIngState(GameStation_KaiJiang _data)
        {
            data = _data;
        }

        public Enum EventType
        {
            get { return GameEventID.Game_kaijiang; }
        }

        public virtual string ToSring()
        {
            string log = string.Format("EventType:{0}", GameEventID.Game_kaijiang.ToString());
            return log;
        }

        public void DestroySelf()
        {

        }
    }

    /// <summary>
    /// Holds a copy of GameStation_GameFinish: the nested GameStation_0 and the Int64 iRealMoney.
    /// </summary>
    public class GameFinishState : IDestroy, IEvent
    {
        public GameStation_GameFinish data;

        public GameFinishState(GameStation_GameFinish _data)
        {
            data = _data;
        }

        public Enum EventType
        {
            get { return GameEventID.Game_finish; }
        }

        public virtual string ToSring()
        {
            string log = string.Format("EventType:{0}", GameEventID.Game_finish.ToString());
            return log;
        }

        public void DestroySelf()
        {

        }
    }
}
