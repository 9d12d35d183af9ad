/*
 * An event object on EventCenter that describes one chip placement or clear on the chip display,
 * under the ID GameEventID.VTV_Chip. The shorter constructors leave _isSelf at its default of
 * true, with position and user ID unset.
 */
using System;
using UnityEngine;
using EventHandleModel;
using Common;

namespace VelveVia
{
    public class VTVChipResult : IDestroy, IEvent
    {
        public bool _clear;
        public int _betType;
        public int _area;
        public Vector3 _pos;
        public int _userID;
        public bool _isSelf = true;
        /// <summary>
        /// Only the clear flag is set; area and bet type stay 0.
        /// </summary>
        public VTVChipResult(bool clear)
        {
            _clear = clear;
        }
        public VTVChipResult(bool clear, int area)
        {
            _clear = clear;
            _area = area;
        }
        public VTVChipResult(bool clear, int area, int betType)
        {
            _clear = clear;
            _area = area;
            _betType = betType;
        }

        /// <summary>
        /// Full form used when a bet is placed. VelveViaBetInfoBar passes userID 0, a betType that
        /// indexes GameConfig.iBetValue, and Vector3.zero as the position.
        /// </summary>
        public VTVChipResult(bool clear, bool self, int userID, int betType, int area, Vector3 pos)
        {
            _isSelf = self;
            _clear = clear;
            _area = area;
            _betType = betType;
            _pos = pos;
            _userID = userID;
        }

        /// <summary>
        /// Every instance reports the same ID, whichever constructor built it.
        /// </summary>
        public Enum EventType
        {
            get { return GameEventID.VTV_Chip; }
        }

        // 方便打印调试
        public virtual string ToSring()
        {
            string log = string.Format("EventType:{0}", GameEventID.VTV_Chip.ToString());
            return log;
        }

        public void DestroySelf()
        {

        }
    }
}
