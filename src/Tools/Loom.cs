using System;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;

namespace Tools
{
    /// <summary>
    /// 主线程调度: work posted from other threads is queued and run by the Loom object's Update
    /// on the main thread; a call made on the main thread runs at once. Also starts worker
    /// threads.
    /// </summary>
    public class Loom : MonoBehaviour
    {
        private class QueuedAction
        {
            public CallBack action;
            public bool safeMode;
            public ManualResetEventSlim done;
        }

        private static Loom current;

        private static Thread mainThread;

        private static readonly List<QueuedAction> queue = new List<QueuedAction>();

        private static readonly List<QueuedAction> running = new List<QueuedAction>();

        private static readonly List<Thread> runningThreads = new List<Thread>();

        /// <summary>
        /// 在主线程调用: makes the Loom object and marks the calling thread as the main thread.
        /// </summary>
        public static void Init()
        {
            mainThread = Thread.CurrentThread;
            if (current == null)
            {
                GameObject go = new GameObject("Loom");
                DontDestroyOnLoad(go);
                current = go.AddComponent<Loom>();
            }
        }

        public static bool CheckIfMainThread()
        {
            return mainThread != null && Thread.CurrentThread == mainThread;
        }

        /// <summary>
        /// Runs action on the main thread: at once when called there, otherwise at the next frame.
        /// waitForExecution blocks the calling thread until it ran; safeMode logs an exception
        /// thrown by action instead of letting it escape.
        /// </summary>
        public static void DispatchToMainThread(CallBack action, bool waitForExecution = false, bool safeMode = true)
        {
            if (action == null)
            {
                return;
            }
            if (CheckIfMainThread())
            {
                Run(action, safeMode);
                return;
            }
            QueuedAction item = new QueuedAction();
            item.action = action;
            item.safeMode = safeMode;
            if (waitForExecution)
            {
                item.done = new ManualResetEventSlim(false);
            }
            lock (queue)
            {
                queue.Add(item);
            }
            if (item.done != null)
            {
                item.done.Wait();
                item.done.Dispose();
            }
        }

        /// <summary>
        /// Always queued, run by the next frame even when called on the main thread.
        /// </summary>
        public static void QueueOnMainThread(Action action)
        {
            if (action == null)
            {
                return;
            }
            QueuedAction item = new QueuedAction();
            item.action = new CallBack(action);
            item.safeMode = true;
            lock (queue)
            {
                queue.Add(item);
            }
        }

        public static Thread StartSingleThread(Action action)
        {
            Thread thread = null;
            thread = new Thread(() =>
            {
                try
                {
                    action();
                }
                catch (ThreadInterruptedException)
                {
                }
                catch (Exception ex)
                {
                    Debug.LogException(ex);
                }
                finally
                {
                    lock (runningThreads)
                    {
                        runningThreads.Remove(thread);
                    }
                }
            });
            thread.IsBackground = true;
            lock (runningThreads)
            {
                runningThreads.Add(thread);
            }
            thread.Start();
            return thread;
        }

        /// <summary>
        /// The same, with the thread's priority and background flag as the caller asks.
        /// </summary>
        public static Thread StartSingleThread(Action action, System.Threading.ThreadPriority priority, bool isBackground)
        {
            Thread thread = StartSingleThread(action);
            try
            {
                thread.Priority = priority;
                thread.IsBackground = isBackground;
            }
            catch (ThreadStateException)
            {
                // the action has already finished
            }
            return thread;
        }

        /// <summary>
        /// 在工作线程中等待
        /// </summary>
        public static void WaitForSeconds(float seconds)
        {
            Thread.Sleep((int)(seconds * 1000));
        }

        /// <summary>
        /// Interrupts the threads started by StartSingleThread that are still running.
        /// </summary>
        public static void AbortRunningThreads()
        {
            lock (runningThreads)
            {
                foreach (Thread thread in runningThreads)
                {
                    if (thread != Thread.CurrentThread)
                    {
                        thread.Interrupt();
                    }
                }
                runningThreads.Clear();
            }
        }

        private static void Run(CallBack action, bool safeMode)
        {
            if (!safeMode)
            {
                action();
                return;
            }
            try
            {
                action();
            }
            catch (Exception ex)
            {
                Debug.LogException(ex);
            }
        }

        void Awake()
        {
            if (mainThread == null)
            {
                mainThread = Thread.CurrentThread;
            }
        }

        void Update()
        {
            lock (queue)
            {
                running.AddRange(queue);
                queue.Clear();
            }
            int i = 0;
            try
            {
                for (; i < running.Count; i++)
                {
                    QueuedAction item = running[i];
                    try
                    {
                        Run(item.action, item.safeMode);
                    }
                    finally
                    {
                        if (item.done != null)
                        {
                            item.done.Set();
                        }
                    }
                }
            }
            finally
            {
                if (i < running.Count - 1)
                {
                    lock (queue)
                    {
                        queue.InsertRange(0, running.GetRange(i + 1, running.Count - i - 1));
                    }
                }
                running.Clear();
            }
        }

        void OnDestroy()
        {
            if (current == this)
            {
                current = null;
            }
        }
    }
}
