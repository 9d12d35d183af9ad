/*
 * Wraps each incoming game message in a small event object that pairs the message with a fixed
 * enum tag, so code built on EventHandleModel.IEvent can route it by EventType alone. Every class
 * stores its payload in a public data field set once by its constructor. Each returns a constant
 * from GameStage, ServerBack or UserAction, keeps DestroySelf empty and returns the tag's name
 * from ToSring. Because EventType is typed as System.Enum, tags from the three different enums
 * travel through one interface, and a handler has to know which class a tag belongs to before
 * casting to reach data.
 */
using System;
using System.Collections.Generic;

namespace RALNEVO
{
    //===========================================================
    //游戏状态是空闲时
    public class RALNEVO_GAME_FREE : Common.IDestroy, EventHandleModel.IEvent
    {
        /// <summary>
        /// The message is kept exactly as passed in; nothing here checks it, so a null payload
        /// reaches handlers unchanged.
        /// </summary>
        public SC_MSG_GAME_FREE data;
        public RALNEVO_GAME_FREE(SC_MSG_GAME_FREE _data)
        {
            data = _data;
        }

        /// <summary>
        /// The tag is a constant of the class and does not depend on data: every instance of this
        /// type reports GameStage.RALNEVO_FREE whatever the message holds.
        /// </summary>
        public Enum EventType
        {
            get
            {
                return GameStage.RALNEVO_FREE;
            }
        }

        /// <summary>
        /// Releases nothing; the payload stays referenced for as long as the event object itself is
        /// held.
        /// </summary>
        public void DestroySelf()
        {
        }
        /// <summary>
        /// Because it is spelled ToSring, it is a separate method from object.ToString. Only
        /// callers using this exact name get the tag's name, while ToString still yields the type
        /// name.
        /// </summary>
        public string ToSring()
        {
            return EventType.ToString();
        }
    }

    //游戏状态是下注阶段
    public class RALNEVO_GAME_BET : Common.IDestroy, EventHandleModel.IEvent
    {
        /// <summary>
        /// Same pattern as RALNEVO_GAME_FREE; only the payload type and the GameStage tag differ.
        /// </summary>
        public SC_MSG_GAME_BET data;
        public RALNEVO_GAME_BET(SC_MSG_GAME_BET _data)
        {
            data = _data;
        }

        public Enum EventType
        {
            get
            {
                return GameStage.RALNEVO_BET;
            }
        }

        public void DestroySelf()
        {
        }
        public string ToSring()
        {
            return EventType.ToString();
        }
    }

    //游戏状态是发牌阶段
    public class RALNEVO_GAME_CARD : Common.IDestroy, EventHandleModel.IEvent
    {
        /// <summary>
        /// SC_MSG_GAME_CARD travels under GameStage.RALNEVO_CARD, so handlers must subscribe to
        /// that tag to receive it.
        /// </summary>
        public SC_MSG_GAME_CARD data;
        public RALNEVO_GAME_CARD(SC_MSG_GAME_CARD _data)
        {
            data = _data;
        }

        public Enum EventType
        {
            get
            {
                return GameStage.RALNEVO_CARD;
            }
        }

        public void DestroySelf()
        {
        }
        public string ToSring()
        {
            return EventType.ToString();
        }
    }

    //游戏结算阶段
    public class RALNEVO_GAME_SETTLE : Common.IDestroy, EventHandleModel.IEvent
    {
        /// <summary>
        /// The payload type is SC_MSG_GAME_RESULT, but the tag is GameStage.RALNEVO_SETTLE, so a
        /// handler finds this class by the settle tag, not by a result tag.
        /// </summary>
        public SC_MSG_GAME_RESULT data;
        public RALNEVO_GAME_SETTLE(SC_MSG_GAME_RESULT _data)
        {
            data = _data;
        }

        public Enum EventType
        {
            get
            {
                return GameStage.RALNEVO_SETTLE;
            }
        }

        public void DestroySelf()
        {
        }
        public string ToSring()
        {
            return EventType.ToString();
        }
    }

    //===========================================================
    //游戏状态是等待开始
    public class RALNEVO_GS_FREE : Common.IDestroy, EventHandleModel.IEvent
    {
        /// <summary>
        /// Carries the same SC_MSG_GS_BASE payload type as RALNEVO_GS_WAIT; the two classes are
        /// told apart only by EventType.
        /// </summary>
        public SC_MSG_GS_BASE data;
        public RALNEVO_GS_FREE(SC_MSG_GS_BASE _data)
        {
            data = _data;
        }

        public Enum EventType
        {
            get
            {
                return GameStage.RALNEVO_GS_FREE;
            }
        }

        public void DestroySelf()
        {
        }
        public string ToSring()
        {
            return EventType.ToString();
        }
    }
    //游戏状态是等待状态
    public class RALNEVO_GS_WAIT : Common.IDestroy, EventHandleModel.IEvent
    {
        public SC_MSG_GS_BASE data;
        public RALNEVO_GS_WAIT(SC_MSG_GS_BASE _data)
        {
            data = _data;
        }

        public Enum EventType
        {
            get
            {
                // Returns GameStage.RALNEVO_WAIT, which is the value handlers must listen for to
                // receive this class.
                return GameStage.RALNEVO_WAIT;
            }
        }

        public void DestroySelf()
        {
        }
        public string ToSring()
        {
            return EventType.ToString();
        }
    }
    //游戏状态是下注阶段
    public class RALNEVO_GS_BET : Common.IDestroy, EventHandleModel.IEvent
    {
        /// <summary>
        /// SC_MSG_GS_BET differs from the SC_MSG_GAME_BET carried by RALNEVO_GAME_BET, and its tag
        /// is RALNEVO_GS_BET, so the two bet events reach different handlers.
        /// </summary>
        public SC_MSG_GS_BET data;
        public RALNEVO_GS_BET(SC_MSG_GS_BET _data)
        {
            data = _data;
        }

        public Enum EventType
        {
            get
            {
                return GameStage.RALNEVO_GS_BET;
            }
        }

        public void DestroySelf()
        {
        }
        public string ToSring()
        {
            return EventType.ToString();
        }
    }
    //游戏状态是发牌阶段
    public class RALNEVO_GS_CARD : Common.IDestroy, EventHandleModel.IEvent
    {
        /// <summary>
        /// Pairs SC_MSG_GS_CARD with its own tag, RALNEVO_GS_CARD, kept apart from the RALNEVO_CARD
        /// tag of RALNEVO_GAME_CARD.
        /// </summary>
        public SC_MSG_GS_CARD data;
        public RALNEVO_GS_CARD(SC_MSG_GS_CARD _data)
        {
            data = _data;
        }

        public Enum EventType
        {
            get
            {
                return GameStage.RALNEVO_GS_CARD;
            }
        }

        public void DestroySelf()
        {
        }
        public string ToSring()
        {
            return EventType.ToString();
        }
    }
    //游戏状态是结算阶段
    public class RALNEVO_GS_SETTLE : Common.IDestroy, EventHandleModel.IEvent
    {
        /// <summary>
        /// SC_MSG_GS_RESULT here versus SC_MSG_GAME_RESULT in RALNEVO_GAME_SETTLE; each has its own
        /// GameStage tag.
        /// </summary>
        public SC_MSG_GS_RESULT data;
        public RALNEVO_GS_SETTLE(SC_MSG_GS_RESULT _data)
        {
            data = _data;
        }

        public Enum EventType
        {
            get
            {
                return GameStage.RALNEVO_GS_SETTLE;
            }
        }

        public void DestroySelf()
        {
        }
        public string ToSring()
        {
            return EventType.ToString();
        }
    }
    //=======================================================================
    //=======================================================================
    public class RALNEVO_BET_BACK : Common.IDestroy, EventHandleModel.IEvent
    {
        /// <summary>
        /// From this class on, tags come from ServerBack instead of GameStage, so a handler that
        /// only switches over GameStage values never sees these events.
        /// </summary>
        public SC_MSG_BET_RESULT data;
        public RALNEVO_BET_BACK(SC_MSG_BET_RESULT _data)
        {
            data = _data;
        }

        public Enum EventType
        {
            get
            {
                return ServerBack.BET_BACK;
            }
        }

        public void DestroySelf()
        {
        }
        public string ToSring()
        {
            return EventType.ToString();
        }
    }

    public class RALNEVO_ZHUANG_BACK : Common.IDestroy, EventHandleModel.IEvent
    {
        /// <summary>
        /// Handlers must subscribe to ServerBack.ASK_ZHUANG_BACK to receive this payload.
        /// </summary>
        public BH_MSG_SHANG_ZHUANG data;
        public RALNEVO_ZHUANG_BACK( BH_MSG_SHANG_ZHUANG _data)
        {
            data = _data;
        }

        public Enum EventType
        {
            get
            {
                return ServerBack.ASK_ZHUANG_BACK;
            }
        }

        public void DestroySelf()
        {
        }
        public string ToSring()
        {
            return EventType.ToString();
        }
    }

    public class RALNEVO_BET_ERROR : Common.IDestroy, EventHandleModel.IEvent
    {
        /// <summary>
        /// Carries SC_MSG_BET_ERROR under ServerBack.BET_ERROR, separate from the BET_BACK tag, so
        /// a handler for one does not see the other.
        /// </summary>
        public SC_MSG_BET_ERROR data;
        public RALNEVO_BET_ERROR(SC_MSG_BET_ERROR _data)
        {
            data = _data;
        }

        public Enum EventType
        {
            get
            {
                return ServerBack.BET_ERROR;
            }
        }

        public void DestroySelf()
        {
        }
        public string ToSring()
        {
            return EventType.ToString();
        }
    }

    public class RALNEVO_NO_ZHUANG : Common.IDestroy, EventHandleModel.IEvent
    {
        /// <summary>
        /// There is no data field: the ServerBack.NO_ZHUANG tag is the whole message, so handlers
        /// have nothing to read beyond EventType.
        /// </summary>
        public RALNEVO_NO_ZHUANG()
        {
        }

        public Enum EventType
        {
            get
            {
                return ServerBack.NO_ZHUANG;
            }
        }

        public void DestroySelf()
        {
        }
        public string ToSring()
        {
            return EventType.ToString();
        }
    }

    public class RALNEVO_ZHUANG_CHANGE : Common.IDestroy, EventHandleModel.IEvent
    {
        /// <summary>
        /// The change message is stored as given and travels under ServerBack.ZHUANG_CHANGE.
        /// </summary>
        public SC_MSG_ZHUANG_CHANGE data;
        public RALNEVO_ZHUANG_CHANGE(SC_MSG_ZHUANG_CHANGE _data)
        {
            data = _data;
        }

        public Enum EventType
        {
            get
            {
                return ServerBack.ZHUANG_CHANGE;
            }
        }

        public void DestroySelf()
        {
        }
        public string ToSring()
        {
            return EventType.ToString();
        }
    }
    //======================================================================================
    public class USER_LIST_CHANGE : Common.IDestroy, EventHandleModel.IEvent
    {
        /// <summary>
        /// The empty list created by the initializer is replaced by the constructor argument. data
        /// is therefore the caller's own list, shared and not copied, so later changes by the
        /// caller show up in the event, and passing null leaves data null.
        /// </summary>
        public List<RoomInterface.RoomPlayer> data = new List<RoomInterface.RoomPlayer>();
        public USER_LIST_CHANGE(List<RoomInterface.RoomPlayer> _data)
        {
            data = _data;
        }

        /// <summary>
        /// USER_LIST_CHANGE, DESK_USER_CHANGE, RALNEVO_USER_IN, PLAYER_OUT and PLAYER_MONEY_UPDATE
        /// take their tags from UserAction.
        /// </summary>
        public System.Enum EventType
        {
            get
            {
                return UserAction.USER_LIST_CHANGE;
            }
        }

        public void DestroySelf()
        {
        }
        public string ToSring()
        {
            return EventType.ToString();
        }
    }

    public class DESK_USER_CHANGE : Common.IDestroy, EventHandleModel.IEvent
    {
        /// <summary>
        /// The eight-slot array from the initializer is discarded when the constructor assigns the
        /// caller's array. Its length is whatever the caller's array has, not necessarily eight,
        /// and it is shared with the caller.
        /// </summary>
        public RoomInterface.RoomPlayer[] data = new RoomInterface.RoomPlayer[8];
        public DESK_USER_CHANGE(RoomInterface.RoomPlayer[] _data)
        {
            data = _data;
        }

        public System.Enum EventType
        {
            get
            {
                return UserAction.DESK_USER_CHANGE;
            }
        }

        public void DestroySelf()
        {
        }
        public string ToSring()
        {
            return EventType.ToString();
        }
    }

    public class RALNEVO_USER_IN : Common.IDestroy, EventHandleModel.IEvent
    {
        /// <summary>
        /// Travels under UserAction.DESK_USER_IN; handlers subscribe by that tag, not by the class
        /// name.
        /// </summary>
        public SC_MSG_PlayerIn data;
        public RALNEVO_USER_IN(SC_MSG_PlayerIn _data)
        {
            data = _data;
        }

        public System.Enum EventType
        {
            get
            {
                return UserAction.DESK_USER_IN;
            }
        }

        public void DestroySelf()
        {
        }
        public string ToSring()
        {
            return EventType.ToString();
        }
    }

    public class PLAYER_OUT : Common.IDestroy, EventHandleModel.IEvent
    {
        /// <summary>
        /// A single byte is the whole payload; its meaning is left to whoever handles
        /// UserAction.DESK_USER_OUT.
        /// </summary>
        public byte data;
        public PLAYER_OUT(byte _data)
        {
            data = _data;
        }

        public System.Enum EventType
        {
            get
            {
                return UserAction.DESK_USER_OUT;
            }
        }

        public void DestroySelf()
        {
        }
        public string ToSring()
        {
            return EventType.ToString();
        }
    }

    public class PLAYER_MONEY_UPDATE : Common.IDestroy, EventHandleModel.IEvent
    {
        /// <summary>
        /// Stored as given and tagged UserAction.DESK_USER_MONEY_UPDATE.
        /// </summary>
        public SC_MSG_UpdateListMoney data;
        public PLAYER_MONEY_UPDATE(SC_MSG_UpdateListMoney _data)
        {
            data = _data;
        }

        public System.Enum EventType
        {
            get
            {
                return UserAction.DESK_USER_MONEY_UPDATE;
            }
        }

        public void DestroySelf()
        {
        }
        public string ToSring()
        {
            return EventType.ToString();
        }
    }

    public class USER_AUTO_BET : Common.IDestroy, EventHandleModel.IEvent
    {
        public BH_MSG_AUTOBET data;
        public USER_AUTO_BET(BH_MSG_AUTOBET _data)
        {
            data = _data;
        }

        public System.Enum EventType
        {
            get
            {
                // Returns ServerBack.USER_AUOT_BET, spelled as it is in that enum, so subscribers
                // must use that exact member.
                return ServerBack.USER_AUOT_BET;
            }
        }

        public void DestroySelf()
        {
        }
        public string ToSring()
        {
            return EventType.ToString();
        }
    }

    public class ROBOT_ZHUANG : Common.IDestroy, EventHandleModel.IEvent
    {
        /// <summary>
        /// Shares the SC_MSG_ROBOT_ZHUANG payload type with ROBOT_ZHUANG_UPDATE_MONEY, so the same
        /// kind of message can reach two different handlers, chosen only by tag.
        /// </summary>
        public SC_MSG_ROBOT_ZHUANG data;
        public ROBOT_ZHUANG(SC_MSG_ROBOT_ZHUANG _data)
        {
            data = _data;
        }

        public System.Enum EventType
        {
            get
            {
                return ServerBack.ROBOT_ZHUANG;
            }
        }

        public void DestroySelf()
        {
        }
        public string ToSring()
        {
            return EventType.ToString();
        }
    }

    public class ROBOT_ZHUANG_UPDATE_MONEY : Common.IDestroy, EventHandleModel.IEvent
    {
        public SC_MSG_ROBOT_ZHUANG data;
        public ROBOT_ZHUANG_UPDATE_MONEY(SC_MSG_ROBOT_ZHUANG _data)
        {
            data = _data;
        }

        public System.Enum EventType
        {
            get
            {
                // ServerBack.ROBOT_ZHUANG_PUDATE_MONEY, spelled as it is in that enum, is the tag
                // to subscribe to for this class.
                return ServerBack.ROBOT_ZHUANG_PUDATE_MONEY;
            }
        }

        public void DestroySelf()
        {
        }
        public string ToSring()
        {
            return EventType.ToString();
        }
    }
}
