/*
 * Defers calls until StartTask runs them. Task holds a delegate and its two longs, and
 * AddScoreTaskQuene and BetQuene queue such calls. StartTask runs every queued call synchronously,
 * in arrival order, on the caller's thread. IsRunning is raised for the length of that drain, and
 * nothing runs until StartTask is called.
 */
using System.Collections.Generic;

namespace VelveVia
{
    /// <summary>
    /// 一个排队的调用: 委托和它的两个参数
    /// </summary>
    public class Task
    {
        public System.Action<long, long> work;
        public long num;
        public long num2;

        public Task()
        {
        }

        public Task(System.Action<long, long> action, long tmpNum, long tmpNum2)
        {
            work = action;
            num = tmpNum;
            num2 = tmpNum2;
        }
    }

    /// <summary>
    /// 奖池飞分队列: StartTask 依次执行排队的调用
    /// </summary>
    public class AddScoreTaskQuene : ITaskQeuen
    {
        public Queue<Task> TaskQueue = new Queue<Task>();

        /// <summary>
        /// Set true by StartTask and back to false by NextTask once the queue is empty.
        /// </summary>
        public bool IsRunning = false;

        public void AddTask(System.Action<long, long> work, long tmpNum, long tmpNum2)
        {
            TaskQueue.Enqueue(new Task(work, tmpNum, tmpNum2));
        }

        public void AddTask(Task task)
        {
            TaskQueue.Enqueue(task);
        }

        public void Clear()
        {
            TaskQueue.Clear();
        }

        public int GetLength()
        {
            return TaskQueue.Count;
        }

        public void NextTask()
        {
            // Count is checked on every pass, so a call that queues more tasks while it runs has
            // them run in this same drain.
            while (TaskQueue.Count > 0)
            {
                Task t = TaskQueue.Dequeue();
                // Called with num first and num2 second; a task whose work is null throws here.
                t.work(t.num, t.num2);
            }
            IsRunning = false;
        }

        public void StartTask()
        {
            IsRunning = true;
            NextTask();
        }
    }

    /// <summary>
    /// 一个下注区域的数字刷新队列
    /// </summary>
    public class BetQuene
    {
        /// <summary>
        /// Each entry pairs the delegate, as the outer Key, with the person and amount, as the
        /// inner Key and Value.
        /// </summary>
        private Queue<KeyValuePair<System.Action<BetPerson, long>, KeyValuePair<BetPerson, long>>> taskQueue =
            new Queue<KeyValuePair<System.Action<BetPerson, long>, KeyValuePair<BetPerson, long>>>();

        public bool IsRunning = false;

        public void AddTask(System.Action<BetPerson, long> work, BetPerson person, long num)
        {
            taskQueue.Enqueue(new KeyValuePair<System.Action<BetPerson, long>, KeyValuePair<BetPerson, long>>(work, new KeyValuePair<BetPerson, long>(person, num)));
        }

        public void StartTask()
        {
            IsRunning = true;
            while (taskQueue.Count > 0)
            {
                var t = taskQueue.Dequeue();
                // Runs with the person first and the amount second, in the order they were queued.
                t.Key(t.Value.Key, t.Value.Value);
            }
            IsRunning = false;
        }
    }
}
