/*
 * Wraps a Queue so that several threads can add and take items, with each call holding a lock on
 * the inner queue.
 */
using System.Collections.Generic;

namespace Tools
{
    /// <summary>
    /// 线程安全队列
    /// </summary>
    public class HNSafeQueue<T>
    {
        private readonly Queue<T> queue = new Queue<T>();

        public int Count
        {
            get
            {
                lock (queue)
                {
                    // The count is a snapshot; other threads can change it as soon as the lock is
                    // released.
                    return queue.Count;
                }
            }
        }

        public void Enqueue(T item)
        {
            lock (queue)
            {
                queue.Enqueue(item);
            }
        }

        /// <summary>
        /// default(T) when empty
        /// </summary>
        public T Dequeue()
        {
            lock (queue)
            {
                // An empty queue returns default instead of throwing. For reference types that is
                // null, which looks the same as a null item that was enqueued.
                return queue.Count > 0 ? queue.Dequeue() : default(T);
            }
        }

        public void Clear()
        {
            lock (queue)
            {
                queue.Clear();
            }
        }
    }
}
