/*
 * FIFO queue of deferred calls, each taking two long arguments. AddTask enqueues, StartTask runs
 * the first task and calls NextTask, and NextTask keeps dequeuing and running until the queue is
 * empty, then clears IsRunning.
 */
using System.Collections;
using System.Collections.Generic;
using Tools;
using UnityEngine;
using UnityEngine.UI;

namespace MoreWealthMoreLuck
{
    /// <summary>
    /// Carries a callback together with the two values passed to it, num first and num2 second.
    /// </summary>
    public class Task
    {
        //保存委托函数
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


    public class AddScoreTaskQuene : IAddScoreTaskQeuen
    {
        public Queue<Task> TaskQueue;

        /// <summary>
        /// Set by StartTask and cleared only when NextTask finds the queue empty.
        /// </summary>
        public bool IsRunning = false;

        public AddScoreTaskQuene()
        {
            TaskQueue = new Queue<Task>();
        }

        /// <summary>
        /// 添加任务
        /// </summary>
        public void AddTask(System.Action<long, long> work, long tmpNum, long tmpNum2)
        {
            Task t = new Task(work, tmpNum, tmpNum2);
            TaskQueue.Enqueue(t);
        }

        public void AddTask(Task task)
        {
            TaskQueue.Enqueue(task);
        }

        /// <summary>
        /// 清空任务
        /// </summary>
        public void Clear()
        {
            TaskQueue.Clear();
        }

        /// <summary>
        /// 获得委托队列长度
        /// </summary>
        /// <returns></returns>
        public int GetLength()
        {
            return TaskQueue.Count;
        }


        /// <summary>
        /// 开始下一个任务
        /// </summary>
        public void NextTask()
        {
            //Count为0时退出，否则会继续Dequeue
            if (TaskQueue.Count > 0)
            {
                //任务出列
                Task tmpTask = TaskQueue.Dequeue();
                //执行任务的方法
                tmpTask.work(tmpTask.num, tmpTask.num2);

                //进入下一次递归
                NextTask();
            }
            else
            {
                // NextTask calls itself once per remaining task, so a long queue means deep
                // recursion. Tasks enqueued from inside a work call run in the same pass.
                IsRunning = false;
                Debug.Log("队列已空");
            }

        }

        /// <summary>
        /// 开始任务
        /// </summary>
        public void StartTask()
        {
            //进入递归
            IsRunning = true;
            // Dequeues without checking Count, so StartTask requires at least one queued task;
            // Queue.Dequeue on an empty queue throws InvalidOperationException.
            Task t = TaskQueue.Dequeue();
            t.work(t.num, t.num2);
            NextTask();
        }


    }
}
