/*
 * Defines three hall event payloads: a socket connect-state change carrying its socket type, and
 * plain connected flags for the platform link and the room link. Each reports a fixed
 * HNHallEventID through EventType and formats its fields in ToSring. Each DestroySelf is empty, so
 * the objects hold nothing to release.
 */
using Common;
using EventHandleModel;
using HallEvent;
using System;

namespace NetWorkHelper
{
    public class NetworkStatusChanged : IDestroy, IEvent
    {
        public bool ConnectState;

        public HNSocketType Type;

        public Enum EventType
        {
            get
            {
                // Every instance returns this same ID, whatever ConnectState or Type holds.
                return HNHallEventID.NetworkStatusChanged;
            }
        }

        public string ToSring()
        {
            string result = string.Format("EventType:{0},ConnectState:{1},Type:{2}", HNHallEventID.Hall_Connect_Event.ToString(), ConnectState, Type);
            return result;
        }

        public void DestroySelf()
        {
        }
    }

    public class NetworkPlatformConnectStatus : IDestroy, IEvent
    {
        public bool _Connected;

        public Enum EventType
        {
            get
            {
                return HNHallEventID.NetworkPlatfromConnectStatus;
            }
        }

        public string ToSring()
        {
            string result = string.Format("EventType:{0},Concented:{1}", HNHallEventID.NetworkPlatfromConnectStatus.ToString(), _Connected);
            return result;
        }

        public void DestroySelf()
        {
        }
    }

    public class NetworkRoomConnectStatus : IDestroy, IEvent
    {
        public bool _Connected;

        public Enum EventType
        {
            get
            {
                return HNHallEventID.NetworkRoomConnectStatus;
            }
        }

        public string ToSring()
        {
            string result = string.Format("EventType:{0},Concented:{1}", HNHallEventID.NetworkRoomConnectStatus.ToString(), _Connected);
            return result;
        }

        public void DestroySelf()
        {
        }
    }
}
