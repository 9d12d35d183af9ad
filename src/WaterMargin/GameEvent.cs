/*
 * Wraps each decoded server packet in an event object that the EventCenter dispatches by its
 * EventType. A listener registers for one GameEventID and casts the event back to its class to
 * read data, as BigOrSmallControl does with GameBiBeiResultBack. Every class but SuperUpdateUI
 * pairs one payload struct with one ID, set once in the constructor. ToSring only formats the ID
 * name, and DestroySelf is empty in all of them, so no event owns anything to release.
 */
using System;
using EventHandleModel;

namespace WaterMargin
{
    /// <summary>
    /// 游戏开始
    /// </summary>
    public class GameBegin : Common.IDestroy, IEvent
    {
        /// <summary>
        /// Empty packet (51): the event only signals that a game began.
        /// </summary>
        public GameBegin_Data data;

        public GameBegin(GameBegin_Data _data)
        {
            data = _data;
        }

        /// <summary>
        /// The key the event center routes on; it must be the same ID the listener registered with,
        /// or the event reaches no listener.
        /// </summary>
        public Enum EventType
        {
            get { return GameEventID.Game_Begin; }
        }

        /// <summary>
        /// ToSring is its own virtual method, not an override of object.ToString, so ToString still
        /// returns the type name.
        /// </summary>
        public virtual string ToSring()
        {
            return string.Format("EventType:{0}", GameEventID.Game_Begin.ToString());
        }

        public void DestroySelf()
        {
        }
    }

    /// <summary>
    /// 滚动结果
    /// </summary>
    public class GameRollResultBack : Common.IDestroy, IEvent
    {
        /// <summary>
        /// Roll result (62); copying the struct into this field still shares its iTypeImgid array
        /// of 15 icon IDs by reference.
        /// </summary>
        public CMD_S_TypeScroll data;

        public GameRollResultBack(CMD_S_TypeScroll _data)
        {
            data = _data;
        }

        public Enum EventType
        {
            get { return GameEventID.Game_RollResultBack; }
        }

        public virtual string ToSring()
        {
            return string.Format("EventType:{0}", GameEventID.Game_RollResultBack.ToString());
        }

        public void DestroySelf()
        {
        }
    }

    /// <summary>
    /// 比倍结果
    /// </summary>
    public class GameBiBeiResultBack : Common.IDestroy, IEvent
    {
        /// <summary>
        /// Double-up result (66); BigOrSmallControl takes iCardRecord and iWinMoney from it, with a
        /// win of 0 meaning the guess lost.
        /// </summary>
        public CMD_S_DaXioRelult data;

        public GameBiBeiResultBack(CMD_S_DaXioRelult _data)
        {
            data = _data;
        }

        public Enum EventType
        {
            get { return GameEventID.Game_BiBeiResult; }
        }

        public virtual string ToSring()
        {
            return string.Format("EventType:{0}", GameEventID.Game_BiBeiResult.ToString());
        }

        public void DestroySelf()
        {
        }
    }

    /// <summary>
    /// 加减注结果
    /// </summary>
    public class GameAddScoreResult : Common.IDestroy, IEvent
    {
        /// <summary>
        /// Reuses CMD_S_AddScore, the same struct the client sends for a bet change (81), so bUp is
        /// present here as well.
        /// </summary>
        public CMD_S_AddScore data;

        public GameAddScoreResult(CMD_S_AddScore _data)
        {
            data = _data;
        }

        public Enum EventType
        {
            get { return GameEventID.Game_AddScoreResult; }
        }

        public virtual string ToSring()
        {
            return string.Format("EventType:{0}", GameEventID.Game_AddScoreResult.ToString());
        }

        public void DestroySelf()
        {
        }
    }

    /// <summary>
    /// 购买数量结果
    /// </summary>
    public class GameBuyCoinResult : Common.IDestroy, IEvent
    {
        /// <summary>
        /// CMD_S_BulletCount has no fields, so data carries nothing beyond the event ID.
        /// </summary>
        public CMD_S_BulletCount data;

        public GameBuyCoinResult(CMD_S_BulletCount _data)
        {
            data = _data;
        }

        public Enum EventType
        {
            get { return GameEventID.Game_BuyCoinResult; }
        }

        public virtual string ToSring()
        {
            return string.Format("EventType:{0}", GameEventID.Game_BuyCoinResult.ToString());
        }

        public void DestroySelf()
        {
        }
    }

    /// <summary>
    /// 得分结果
    /// </summary>
    public class GameWinScoreResult : Common.IDestroy, IEvent
    {
        /// <summary>
        /// Answer to the take-win request (85); both fields are long.
        /// </summary>
        public CMD_S_WinScore data;

        public GameWinScoreResult(CMD_S_WinScore _data)
        {
            data = _data;
        }

        public Enum EventType
        {
            get { return GameEventID.Game_WinScoreResult; }
        }

        public virtual string ToSring()
        {
            return string.Format("EventType:{0}", GameEventID.Game_WinScoreResult.ToString());
        }

        public void DestroySelf()
        {
        }
    }

    /// <summary>
    /// 开始比倍
    /// </summary>
    public class GameBiBeiStr : Common.IDestroy, IEvent
    {
        /// <summary>
        /// Sent when doubling is allowed (64); its ten-card array is shared by reference with any
        /// copy of the struct.
        /// </summary>
        public CMD_S_BiBeiData data;

        public GameBiBeiStr(CMD_S_BiBeiData _data)
        {
            data = _data;
        }

        public Enum EventType
        {
            get { return GameEventID.Game_Start_BiBei; }
        }

        public virtual string ToSring()
        {
            return string.Format("EventType:{0}", GameEventID.Game_Start_BiBei.ToString());
        }

        public void DestroySelf()
        {
        }
    }

    /// <summary>
    /// 玛丽
    /// </summary>
    public class GameMaryResult : Common.IDestroy, IEvent
    {
        /// <summary>
        /// The Mary packet (63) has no fields; the event only announces it.
        /// </summary>
        public CMD_S_MaLi data;

        public GameMaryResult(CMD_S_MaLi _data)
        {
            data = _data;
        }

        public Enum EventType
        {
            get { return GameEventID.Game_MaryResult; }
        }

        public virtual string ToSring()
        {
            return string.Format("EventType:{0}", GameEventID.Game_MaryResult.ToString());
        }

        public void DestroySelf()
        {
        }
    }

    /// <summary>
    /// 超端玩家信息
    /// </summary>
    public class SuperUpdateUserInfo : Common.IDestroy, IEvent
    {
        /// <summary>
        /// Super-user packets (90 here, 91 below) have no fields, so these events only carry their
        /// IDs.
        /// </summary>
        public S_C_SpuerUpdate data;

        public SuperUpdateUserInfo(S_C_SpuerUpdate _data)
        {
            data = _data;
        }

        public Enum EventType
        {
            get { return GameEventID.Game_S_UserInfo; }
        }

        public virtual string ToSring()
        {
            return string.Format("EventType:{0}", GameEventID.Game_S_UserInfo.ToString());
        }

        public void DestroySelf()
        {
        }
    }

    /// <summary>
    /// 超端控制参数
    /// </summary>
    public class SuperUpdateControlInfo : Common.IDestroy, IEvent
    {
        public S_C_SuperUadateControl data;

        public SuperUpdateControlInfo(S_C_SuperUadateControl _data)
        {
            data = _data;
        }

        public Enum EventType
        {
            get { return GameEventID.Game_S_ControlInfo; }
        }

        public virtual string ToSring()
        {
            return string.Format("EventType:{0}", GameEventID.Game_S_ControlInfo.ToString());
        }

        public void DestroySelf()
        {
        }
    }

    /// <summary>
    /// 场景
    /// </summary>
    public class GameStationArgee : Common.IDestroy, IEvent
    {
        /// <summary>
        /// Its payload is laid out sequentially with Pack = 1, so the byte flag is followed
        /// directly by the long with no padding.
        /// </summary>
        public GameStation_Base data;

        public GameStationArgee(GameStation_Base _data)
        {
            data = _data;
        }

        public Enum EventType
        {
            get { return GameEventID.Game_agree; }
        }

        public virtual string ToSring()
        {
            return string.Format("EventType:{0}", GameEventID.Game_agree.ToString());
        }

        public void DestroySelf()
        {
        }
    }

    /// <summary>
    /// 超端刷新界面; carries no data.
    /// </summary>
    public class SuperUpdateUI : Common.IDestroy, IEvent
    {
        /// <summary>
        /// Has no constructor or data; it is created with the default constructor and only its ID
        /// matters.
        /// </summary>
        public Enum EventType
        {
            get { return GameEventID.Game_S_UpdateUI; }
        }

        public virtual string ToSring()
        {
            return string.Format("EventType:{0}", GameEventID.Game_S_UpdateUI.ToString());
        }

        public void DestroySelf()
        {
        }
    }
}
