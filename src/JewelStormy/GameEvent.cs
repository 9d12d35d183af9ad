/*
 * Defines the payload classes sent through EventCenter from GameLogicTable to the UI. Each class
 * returns a fixed GameEventID constant from EventType and implements Common.IDestroy with an empty
 * DestroySelf, so an event needs no cleanup. The sender fills the public fields from a decoded
 * message before TriggerEvent. ToSring reports only the event id, never the field values.
 */
using System;
using System.Collections.Generic;
using EventHandleModel;

namespace JewelStormy
{
    /// <summary>
    /// BetMin and BetMax are the smallest and largest bet per line, and once is the step for each
    /// raise or lower.
    /// </summary>
    public class GameConfigEvent : Common.IDestroy, IEvent
    {
        public int BetMin;
        public int BetMax;
        public int once;

        public Enum EventType
        {
            // The id is a constant, so every instance of a class reports the same event type; each
            // class below follows this pattern.
            get { return GameEventID.GameConfig; }
        }

        public virtual string ToSring()
        {
            return string.Format("EventType:{0}", GameEventID.GameConfig.ToString());
        }

        /// <summary>
        /// Nothing is released here; the empty body only satisfies Common.IDestroy, and the same
        /// holds in every class below.
        /// </summary>
        public void DestroySelf()
        {
        }
    }

    /// <summary>
    /// Opening balances and line settings from the station message; LineCont carries the line
    /// count.
    /// </summary>
    public class GameInitEvent : Common.IDestroy, IEvent
    {
        public long GameMoney;
        public long UserMoney;
        public int LineMoney;
        public int LineCont;

        public Enum EventType
        {
            get { return GameEventID.GameInit; }
        }

        public virtual string ToSring()
        {
            return string.Format("EventType:{0}", GameEventID.GameInit.ToString());
        }

        public void DestroySelf()
        {
        }
    }

    /// <summary>
    /// After GameLogicTable.ToGrid, GemArrayData is a 6x6 board and FillGemArrayData a 7x6 grid of
    /// fill gems, both indexed [row, col].
    /// </summary>
    public class GameBeginEvent : Common.IDestroy, IEvent
    {
        public int GameLevel;
        public long GameMoney;
        public long UserMoney;
        public int[,] GemArrayData;
        public int[,] FillGemArrayData;

        public Enum EventType
        {
            get { return GameEventID.GameBegin; }
        }

        public virtual string ToSring()
        {
            return string.Format("EventType:{0}", GameEventID.GameBegin.ToString());
        }

        public void DestroySelf()
        {
        }
    }

    /// <summary>
    /// DrillPosition is a flat index, row*6+col, so 14 means row 2, column 2. byWallInfoData holds
    /// six wall flags, where non-zero means the wall stands.
    /// </summary>
    public class ClearDrillEvent : Common.IDestroy, IEvent
    {
        public int DrillPosition;
        public byte[] byWallInfoData;

        public Enum EventType
        {
            get { return GameEventID.ClearDrill; }
        }

        public virtual string ToSring()
        {
            return string.Format("EventType:{0}", GameEventID.ClearDrill.ToString());
        }

        public void DestroySelf()
        {
        }
    }

    /// <summary>
    /// ClearIndex holds only the first iClearCount flat indices from the message. LineMoney is the
    /// win for this cleared group.
    /// </summary>
    public class ClearConnectedJewelEvent : Common.IDestroy, IEvent
    {
        public List<int> ClearIndex;
        public JewelType GemKind;
        public int LineMoney;

        public Enum EventType
        {
            get { return GameEventID.ClearConnectedJewel; }
        }

        public virtual string ToSring()
        {
            return string.Format("EventType:{0}", GameEventID.ClearConnectedJewel.ToString());
        }

        public void DestroySelf()
        {
        }
    }

    /// <summary>
    /// Carries no fields: its arrival alone marks the start of clearing.
    /// </summary>
    public class StartClearEvent : Common.IDestroy, IEvent
    {
        public Enum EventType
        {
            get { return GameEventID.StartClear; }
        }

        public virtual string ToSring()
        {
            return string.Format("EventType:{0}", GameEventID.StartClear.ToString());
        }

        public void DestroySelf()
        {
        }
    }

    /// <summary>
    /// FillGemArrayData is a 7x6 [row, col] grid.
    /// </summary>
    public class FillGemsEvent : Common.IDestroy, IEvent
    {
        public int[,] FillGemArrayData;

        public Enum EventType
        {
            get { return GameEventID.FillGems; }
        }

        public virtual string ToSring()
        {
            return string.Format("EventType:{0}", GameEventID.FillGems.ToString());
        }

        public void DestroySelf()
        {
        }
    }

    /// <summary>
    /// iTreasureMoney has one entry for each of the five boxes, and CheckLevel is the next level.
    /// </summary>
    public class GameEndEvent : Common.IDestroy, IEvent
    {
        public int[] iTreasureMoney;
        public int CheckLevel;
        public long GameMoney;
        public long UserMoney;

        public Enum EventType
        {
            get { return GameEventID.GameEnd; }
        }

        public virtual string ToSring()
        {
            return string.Format("EventType:{0}", GameEventID.GameEnd.ToString());
        }

        public void DestroySelf()
        {
        }
    }

    /// <summary>
    /// Same fields as GameBeginEvent, filled from the last-level message instead of the round-start
    /// one.
    /// </summary>
    public class GameFinishEvent : Common.IDestroy, IEvent
    {
        public int GameLevel;
        public long GameMoney;
        public long UserMoney;
        public int[,] GemArrayData;
        public int[,] FillGemArrayData;

        public Enum EventType
        {
            get { return GameEventID.GameFinish; }
        }

        public virtual string ToSring()
        {
            return string.Format("EventType:{0}", GameEventID.GameFinish.ToString());
        }

        public void DestroySelf()
        {
        }
    }

    public class AddLineNumEvent : Common.IDestroy, IEvent
    {
        public int LineNum;

        public Enum EventType
        {
            get { return GameEventID.AddLineNum; }
        }

        public virtual string ToSring()
        {
            return string.Format("EventType:{0}", GameEventID.AddLineNum.ToString());
        }

        public void DestroySelf()
        {
        }
    }

    public class HNAddLineMoneyEvent : Common.IDestroy, IEvent
    {
        public int LineMoney;

        public Enum EventType
        {
            get { return GameEventID.AddLineMoney; }
        }

        public virtual string ToSring()
        {
            return string.Format("EventType:{0}", GameEventID.AddLineMoney.ToString());
        }

        public void DestroySelf()
        {
        }
    }

    public class SetAutoResultEvent : Common.IDestroy, IEvent
    {
        /// <summary>
        /// True when the auto button is pressed and false for the cancel button, as posted by
        /// BetAndAutoControl.
        /// </summary>
        public bool IsAuto;

        public Enum EventType
        {
            get { return GameEventID.SetAutoResult; }
        }

        public virtual string ToSring()
        {
            return string.Format("EventType:{0}", GameEventID.SetAutoResult.ToString());
        }

        public void DestroySelf()
        {
        }
    }

    public class FindResultEvent : Common.IDestroy, IEvent
    {
        /// <summary>
        /// Result is the index of the opened box, and GameMoney is the game points reported with
        /// it.
        /// </summary>
        public int Result;
        public long GameMoney;

        public Enum EventType
        {
            get { return GameEventID.FindResult; }
        }

        public virtual string ToSring()
        {
            return string.Format("EventType:{0}", GameEventID.FindResult.ToString());
        }

        public void DestroySelf()
        {
        }
    }

    public class GameOverEvent : Common.IDestroy, IEvent
    {
        /// <summary>
        /// Final game and user points after the treasure search.
        /// </summary>
        public long GameMoney;
        public long UserMoney;

        public Enum EventType
        {
            get { return GameEventID.GameOver; }
        }

        public virtual string ToSring()
        {
            return string.Format("EventType:{0}", GameEventID.GameOver.ToString());
        }

        public void DestroySelf()
        {
        }
    }
}
