/*
 * Holds a first-in, first-out queue of callbacks, each stored with two long arguments, and runs
 * them in order. StartTask takes the first task and runs it, then NextTask keeps taking and
 * running tasks until the queue is empty. At that point NextTask clears IsRunning. A task added by
 * a running callback is picked up in the same pass, because NextTask checks Count again after
 * every call. StartTask needs at least one queued task, since Queue.Dequeue throws
 * InvalidOperationException on an empty queue.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace FruitsSlot
{
    /// <summary>
    /// 任务列表
    /// </summary>
    public class Task
    {
        /// <summary>
        /// 定义委托对象
        /// </summary>
        public Action<long, long> work;
        /// <summary>
        /// The two values passed unchanged as the first and second arguments when work is invoked.
        /// </summary>
        public long num;
        public long num2;

        //空的构造函数
        public Task() { }

        //带动参数的构造函数
        public Task(Action<long, long> action, long tmpNum, long tmpNum2)
        {
            work = action;
            num = tmpNum;
            num2 = tmpNum2;
        }
    }

    /// <summary>
    /// 任务队列
    /// </summary>
    public class AddScoreTaskQuene : IAddScoreTaskQeuen
    {
        //把队列声明为公共的类变量
        public Queue<Task> TaskQueue;

        //线程的停止标志
        public bool IsRunning;

        //构造函数
        public AddScoreTaskQuene()
        {
            TaskQueue = new Queue<Task>();
        }
  
        //添加新任务到队列尾部
        public void AddTask(Action<long, long> work, long tmpNum, long tmpNum2)
        {
            Task task = new Task(work, tmpNum, tmpNum2);
            TaskQueue.Enqueue(task);
        }

        public void AddTask(Task task)
        {
            TaskQueue.Enqueue(task);
        }

        public void Clear()
        {
            TaskQueue.Clear();
        }

        /// <summary>
        /// 获取队列长度
        /// </summary>
        public Int32 GetLength()
        {
            return TaskQueue.Count;
        }

        /// <summary>
        /// 下一个任务
        /// </summary>
        public void NextTask()
        {
            //如果队列中还有任务
            if (TaskQueue.Count > 0)
            {
                //获取队列中的第一个任务
                Task task = TaskQueue.Dequeue();

                //执行这个任务
                task.work(task.num, task.num2);

                //递归再执行
                NextTask();
            }
            else
            {
                // IsRunning is set to false only here, once the queue has run empty.
                IsRunning = false;
                Debug.Log("队列已空");
            }
        }

        /// <summary>
        /// 开始任务
        /// </summary>
        public void StartTask()
        {

            // The flag goes up before the first callback runs, so a callback that reads IsRunning
            // sees true.
            IsRunning = true;

            //获取队列中的第一个任务
            Task task = TaskQueue.Dequeue();

            //执行这个任务
            task.work(task.num, task.num2);

            //执行下一个任务
            NextTask();
        }
    }
}
