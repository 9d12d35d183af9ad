/*
 * Contract for a queue of score work, taking task objects or callbacks with two long arguments.
 */
using System;
using UnityEngine;

namespace MoreWealthMoreLuck
{
    public interface IAddScoreTaskQeuen
    {
        void AddTask(Task task);
        void AddTask(Action<long, long> work, long tmpNum, long tmpNum2);
        void StartTask();

        int GetLength();
        void NextTask();
        void Clear();
    }
}
