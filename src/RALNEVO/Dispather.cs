/*
 * Routes enum-keyed events to registered callbacks through one scene-wide component. AddListener
 * and RemoveListener keep a list of unique callbacks for each event. TriggerEvent does not call
 * these callbacks. It copies each one, paired with the argument, onto two parallel queues. Update
 * then dequeues and runs one pair per frame, so delivery is deferred and spread across frames.
 * OnDestroy, or DestorySelf, empties and nulls the tables and the static instance, so the next
 * Instance access finds or builds a fresh component.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

namespace RALNEVO
{
    /// <summary>
    /// Every callback receives the object passed to TriggerEvent as its only argument; the views
    /// here send sound names as strings and a seat number as an int.
    /// </summary>
    public delegate void RALNEVOCallBack(object index);
    //事件分发器
    public class Dispatcher : MonoBehaviour
    {

        private static Dispatcher instance;

        /// <summary>
        /// Keyed by boxed enum values. An entry may hold null, which AddListener replaces with a
        /// new list and the other methods treat as having no listeners.
        /// </summary>
        private Dictionary<System.Enum, DispatcherEvents> eventList = new Dictionary<Enum, DispatcherEvents>();
        /// <summary>
        /// currentEvents and currentEventsIndex are filled and drained together, so the Nth queued
        /// callback pairs with the Nth queued argument.
        /// </summary>
        private Queue<RALNEVOCallBack> currentEvents = new Queue<RALNEVOCallBack>();
        private Queue<object> currentEventsIndex = new Queue<object>();
        //单例初始化
        public static Dispatcher Instance
        {
            get
            {
                // Looks for an existing component in the scene first, and only creates a new
                // GameObject when none is found.
                if (instance == null)
                {
                    Dispatcher grandtaken = (Dispatcher)FindObjectOfType(typeof(Dispatcher));

                    if (grandtaken != null)
                    {
                        instance = grandtaken;
                        // A found component whose tables were nulled by OnDestroy gets new empty
                        // ones before it is reused.
                        if (instance.eventList == null)
                        {
                            instance.eventList = new Dictionary<Enum, DispatcherEvents>();
                            instance.currentEvents = new Queue<RALNEVOCallBack>();
                            instance.currentEventsIndex = new Queue<object>();
                        }
                    }
                    else
                    {
                        GameObject g = new GameObject();
                        instance = g.AddComponent<Dispatcher>();
                        g.transform.SetAsLastSibling();
                    }

                }

                return instance;
            }
        }
        //添加监听事件
        public bool AddListener(Enum eventID, RALNEVOCallBack callback)
        {
            // The first registration for an ID creates its list. The result comes from AddEvents,
            // so registering a callback that is already present returns false.
            if (!eventList.ContainsKey(eventID))//没有列表
            {
                eventList.Add(eventID, new DispatcherEvents());
                return eventList[eventID].AddEvents(callback);
            }
            else if(eventList[eventID]==null)//列表为空
            {
                 eventList[eventID] = new DispatcherEvents();
            }
            return eventList[eventID].AddEvents(callback);

        }
        //删除事件监听
        public bool RemoveListener(Enum eventID, RALNEVOCallBack callBack)
        {
            if (!eventList.ContainsKey(eventID))//无此事件
            {
                return false;
            }
            else if (eventList[eventID] == null)//列表为空
            {
                return false;
            }

            // Returns false when the ID is unknown, has no list, or the callback was never
            // registered.
            return eventList[eventID].RemoveEvents(callBack);

        }
        //删除所有相关事件

        private void RemoveAllListener()
        {
            foreach (var item in eventList)
            {
                var k = item.Value;
                k.callBackList.Clear();
                k.callBackList = null;
            }
            eventList.Clear();
            eventList = null;
        }
        //触发指定事件
        public void TriggerEvent(Enum eventID, object index)
        {
            if (!eventList.ContainsKey(eventID))//没有事件
            {
                return;
            }
            else if (eventList[eventID] == null)//列表为空
            {
                return;

            }
            // The listener list is copied into the queue now. A listener removed before its frame
            // comes still runs, and one added later does not get this trigger. Example: three
            // listeners enqueue three pairs, which run over the next three frames.
            foreach (var item in eventList[eventID].callBackList)
            {
                currentEvents.Enqueue(item);
                currentEventsIndex.Enqueue(index);
            }
        }
        //广播事件，处理事件
        private void BroadCastEvents()
        {
            // Only one queued pair is handled per call.
            if (currentEvents.Count > 0 && currentEventsIndex.Count > 0)
            {
                var dicEvents = currentEvents.Dequeue();
                var e = currentEventsIndex.Dequeue();
                BroadCastEvents(dicEvents, e);



            }
        }

        private void BroadCastEvents(RALNEVOCallBack item, object index)
        {
            if (item == null)
            {
                return;
            }
            item(index);

        }

        /// <summary>
        /// 检测
        /// </summary>
        void Update()
        {
            // Both queues are null after OnDestroy, which stops dispatch.
            if (currentEvents == null || currentEventsIndex == null)
            {
                return;
            }
            BroadCastEvents();//连续处理事件
        }
        //手动删除当前的事件中心
        public void DestorySelf()
        {
            // Runs the same teardown as OnDestroy without destroying the GameObject.
            OnDestroy();
        }
        //脚本销毁
        void OnDestroy()
        {
            // Teardown only runs while the static instance is set, so a repeat call after it was
            // cleared returns at once.
            if (instance == null)
            {
                return;
            }
            RemoveAllListener();
            currentEvents.Clear();
            currentEventsIndex.Clear();
            eventList = null;
            currentEvents = null;
            currentEventsIndex = null;
            instance = null;
        }
    }
    //封装函数指针
    public class DispatcherEvents
    {
        public List<RALNEVOCallBack> callBackList = new List<RALNEVOCallBack>();

        public DispatcherEvents()
        {

        }
        //添加事件函数
        public bool AddEvents(RALNEVOCallBack callBack)
        {
            // Delegate equality means the same method on the same target is stored once.
            if (!callBackList.Contains(callBack))
            {
                callBackList.Add(callBack);
                return true;
            }
            return false;

        }
        public bool RemoveEvents(RALNEVOCallBack callBack)
        {
            return callBackList.Remove(callBack);
        }
        public void Destroy()
        {
            callBackList.Clear();
        }

    }

}
