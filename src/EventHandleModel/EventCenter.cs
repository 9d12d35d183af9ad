/*
 * Two tables map an event type to handler lists, one for ordinary and one for permanent listeners,
 * and each table is locked on itself while it is read or changed. Deliver takes a snapshot array
 * of each list under the lock and calls the handlers outside it, permanent ones first. This lets a
 * handler add or remove listeners without disturbing the current pass. Events triggered before
 * Awake records the main thread, or from any other thread, wait in the queue until Update drains
 * it through BoardCastEvent.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Tools;
using UnityEngine;

namespace EventHandleModel
{
    /// <summary>
    /// 事件中心. Listeners are keyed by the event's EventType. An event triggered on the main
    /// thread reaches its listeners at once; one triggered on another thread (socket, download)
    /// is queued and delivered by Update on the main thread. Permanent listeners survive Clear.
    /// </summary>
    public class EventCenter : HNBehaviourSingleton<EventCenter>, IEventCenter
    {
        /// <summary>
        /// Each handler appears at most once per type, and lists stay in the table after they
        /// empty. Keys are boxed enums, so values of different enum types never share a list.
        /// </summary>
        private readonly Dictionary<Enum, List<EventHandle>> listeners = new Dictionary<Enum, List<EventHandle>>();

        private readonly Dictionary<Enum, List<EventHandle>> permanentListeners = new Dictionary<Enum, List<EventHandle>>();

        /// <summary>
        /// Filled by non-main threads and drained by BoardCastEvent; every access locks the queue
        /// itself.
        /// </summary>
        private readonly Queue<IEvent> events = new Queue<IEvent>();

        private Thread mainThread;

        void Awake()
        {
            mainThread = Thread.CurrentThread;
        }

        void Update()
        {
            BoardCastEvent();
        }

        /// <summary>
        /// With isPermanently true this is the same as AddEventListenerPermanently.
        /// </summary>
        public bool AddEventListener(Enum eventType, EventHandle eventHandle, bool isPermanently = false)
        {
            return Add(isPermanently ? permanentListeners : listeners, eventType, eventHandle);
        }

        /// <summary>
        /// Looks only at ordinary listeners, so a permanent one stays registered.
        /// </summary>
        public bool RemoveEventListener(Enum eventType, EventHandle eventHandle)
        {
            return Remove(listeners, eventType, eventHandle);
        }

        public bool AddEventListenerPermanently(Enum eventType, EventHandle eventHandle)
        {
            return Add(permanentListeners, eventType, eventHandle);
        }

        public bool RemoveEventListenerPermanently(Enum eventType, EventHandle eventHandle)
        {
            return Remove(permanentListeners, eventType, eventHandle);
        }

        public void TriggerEvent(IEvent evt)
        {
            if (evt == null)
            {
                return;
            }
            // On the main thread, listeners run before TriggerEvent returns.
            if (mainThread != null && Thread.CurrentThread == mainThread)
            {
                Deliver(evt);
                return;
            }
            lock (events)
            {
                events.Enqueue(evt);
            }
        }

        public void TriggerEvent<T>(T evt) where T : IEvent
        {
            TriggerEvent((IEvent)evt);
        }

        /// <summary>
        /// The form the old personal-centre code calls, always as (evt, null, false): the event is
        /// delivered as by TriggerEvent(evt).
        /// </summary>
        public void TriggerEvent(IEvent evt, object sender, bool immediately)
        {
            TriggerEvent(evt);
        }

        /// <summary>
        /// 广播队列里面的事件
        /// </summary>
        public void BoardCastEvent()
        {
            // Only the dequeue is locked. Delivering outside the lock lets other threads keep
            // queueing, and events they add during the loop go out in the same call.
            while (true)
            {
                IEvent evt;
                lock (events)
                {
                    if (events.Count == 0)
                    {
                        return;
                    }
                    evt = events.Dequeue();
                }
                Deliver(evt);
            }
        }

        /// <summary>
        /// Drops the queued events without delivering them.
        /// </summary>
        public void ProcessAndFilter()
        {
            lock (events)
            {
                events.Clear();
            }
        }

        /// <summary>
        /// Removes every listener except the permanent ones.
        /// </summary>
        public void Clear()
        {
            lock (listeners)
            {
                listeners.Clear();
            }
        }

        /// <summary>
        /// Empties both tables and drops pending events.
        /// </summary>
        public void DestroySelf()
        {
            Clear();
            lock (permanentListeners)
            {
                permanentListeners.Clear();
            }
            ProcessAndFilter();
        }

        private static bool Add(Dictionary<Enum, List<EventHandle>> table, Enum eventType, EventHandle eventHandle)
        {
            if (eventType == null || eventHandle == null)
            {
                return false;
            }
            lock (table)
            {
                List<EventHandle> handles;
                if (!table.TryGetValue(eventType, out handles))
                {
                    handles = new List<EventHandle>();
                    table.Add(eventType, handles);
                }
                // A duplicate returns false and is not added a second time.
                if (handles.Contains(eventHandle))
                {
                    return false;
                }
                handles.Add(eventHandle);
                return true;
            }
        }

        private static bool Remove(Dictionary<Enum, List<EventHandle>> table, Enum eventType, EventHandle eventHandle)
        {
            if (eventType == null || eventHandle == null)
            {
                return false;
            }
            lock (table)
            {
                List<EventHandle> handles;
                if (!table.TryGetValue(eventType, out handles))
                {
                    return false;
                }
                // Delegates compare by target and method, so an equal new delegate removes the
                // registered one.
                return handles.Remove(eventHandle);
            }
        }

        private static EventHandle[] Copy(Dictionary<Enum, List<EventHandle>> table, Enum eventType)
        {
            lock (table)
            {
                List<EventHandle> handles;
                // Null means there are no handlers; the array copy lets handlers change the list
                // while it is being invoked.
                if (!table.TryGetValue(eventType, out handles) || handles.Count == 0)
                {
                    return null;
                }
                return handles.ToArray();
            }
        }

        private void Deliver(IEvent evt)
        {
            Enum eventType = evt.EventType;
            if (eventType == null)
            {
                return;
            }
            // A listener added during this delivery is not called for this event.
            Invoke(Copy(permanentListeners, eventType), evt);
            Invoke(Copy(listeners, eventType), evt);
        }

        private static void Invoke(EventHandle[] handles, IEvent evt)
        {
            if (handles == null)
            {
                return;
            }
            for (int i = 0; i < handles.Length; i++)
            {
                // A throwing handler is logged, and the remaining handlers still run.
                try
                {
                    handles[i](evt);
                }
                catch (Exception ex)
                {
                    Debug.LogException(ex);
                }
            }
        }
    }
}
