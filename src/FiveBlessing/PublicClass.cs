/*
 * A first-in, first-out queue of deferred calls, each taking two long arguments. Task pairs an
 * Action<long, long> with the two values to pass to it. AddScoreTaskQuene enqueues tasks, and
 * StartTask then runs every queued task in order, at once, on the calling thread, setting
 * IsRunning back to false once the queue is empty.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

namespace FiveBlessing
{
    /// <summary>
    /// The _task.
    /// </summary>
    public class Task
    {
        /// <summary>
        /// The work.
        /// </summary>
        public Action<long, long> work;

        public long num;
        public long num2;

        /// <summary>
        /// Initializes a new instance of the <see cref="Task"/> class.
        /// </summary>
        public Task()
        {
        }

        public Task(Action<long, long> action, long tmpNum, long tmpNum2)
        {
            this.work = action;
            this.num = tmpNum;
            this.num2 = tmpNum2;
        }
    }

    /// <summary>
    /// Callers should check GetLength before StartTask, because StartTask dequeues without checking
    /// and Queue.Dequeue throws InvalidOperationException on an empty queue.
    /// </summary>
    public class AddScoreTaskQuene : IAddScoreTaskQeuen
    {
        public Queue<Task> TaskQueue;
        public bool IsRunning;

        public AddScoreTaskQuene()
        {
            //使用的队列
            this.TaskQueue = new Queue<Task>();
        }

        /// <summary>
        /// Adds the task.
        /// 
        ///  使用队列迭代处理
        /// 
        /// </summary>
        public void AddTask(Action<long, long> work, long tmpNum, long tmpNum2)
        {
            Task task = new Task(work, tmpNum, tmpNum2);
            this.TaskQueue.Enqueue(task);
        }

        /// <summary>
        /// Adds the task.
        /// </summary>
        /// <param name="task">Task.</param>
        public void AddTask(Task task)
        {
            this.TaskQueue.Enqueue(task);
        }

        public void Clear()
        {
            this.TaskQueue.Clear();
        }

        public int GetLength()
        {
            return this.TaskQueue.Count;
        }

        /// <summary>
        /// Nexts the task.
        /// 
        /// 迭代
        /// 
        /// </summary>
        public void NextTask()
        {
            if (TaskQueue.Count > 0)
            {
                Task data = this.TaskQueue.Dequeue();
                // Each task runs to completion before the next one is dequeued, so a task that is
                // added while another task runs still runs in the same pass.
                data.work(data.num, data.num2);
                // Each task adds one nested call, so the call depth grows with the number of tasks
                // in the queue.
                NextTask();
            }
            else
            {
                // IsRunning becomes false only here, after the queue has been drained.
                IsRunning = false;
                Debug.Log("队列已空");
            }
        }


        /// <summary>
        /// 开始执行队列中的函数
        /// </summary>
        public void StartTask()
        {
            IsRunning = true;
            Task data = this.TaskQueue.Dequeue();
            data.work(data.num, data.num2);
            NextTask();
        }
    }
}
