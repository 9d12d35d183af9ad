/*
 * Managed copy of one task record: the constructor reads a MSG_GP_TASK_ITEM, turns both text
 * arrays into strings and maps the state byte to TaskState. TaskContent keeps these in its lists
 * and updates their state, and TaskView builds rows from them.
 */
using UnityEngine;
using ClientPlat;
using Tools;


namespace HallUI
{
    /// <summary>
    /// 任务数据存储类
    /// </summary>
    public class TaskItem
    {
        public int taskId;                  //任务ID
        public int taskType;                //任务类型
        public string taskName;             //任务名称
        public string taskDoc;              //任务描述
        public int taskTarget;              //任务目标
        public int curTarget;               //任务当前达成值
        public int taskReward;              //任务奖励（已改为货币数量）
        public TaskState taskState;         //任务状态
        public int iconID;

        public int TaskKinds;               //任务类型，0=每日  1=活动

        public TaskItem(MSG_GP_TASK_ITEM item)
        {
            taskId = item.taskId;
            taskType = item.taskType;
            taskName = HNNetToolKit.Instance.SbyteArrayToString(item.taskName);
            taskDoc = HNNetToolKit.Instance.SbyteArrayToString(item.taskDoc);
            taskTarget = item.taskTarget;
            curTarget = item.curTarget;
            taskReward = item.taskReward;
            iconID = item.iconID;
            TaskKinds = item.taskKinds;
            // Bytes 0, 1 and 2 map to Complete, CanGet and Progressing; any other value leaves the
            // default, Complete.
            if (item.taskState.ToString() == "0")
            {
                taskState = TaskItem.TaskState.Complete;
            }
            if (item.taskState.ToString() == "1")
            {
                taskState = TaskItem.TaskState.CanGet;
            }
            if (item.taskState.ToString() == "2")
            {
                taskState = TaskItem.TaskState.Progressing;
            }
        }

        /// <summary>
        /// The numeric values 0, 1 and 2 match the wire bytes, and TaskView writes them into row
        /// names.
        /// </summary>
        public enum TaskState
        {
            Complete,
            CanGet,
            Progressing
        }
    }
}
