/*
 * Bridges the quest messages of the platform socket and the hall event center. The constructor
 * registers two handlers on PlatFormSocket for the quest main id. GetTaskList and GetTaskReward
 * send requests, and the matching result handlers decode the reply bytes into task or reward
 * structs. Those handlers then raise HNHallTaskEvent or HNHallTaskGetRewardEvent on EventCenter
 * for UI code to pick up.
 */
using System;
using System.Collections.Generic;
using Tools;
using Common;
using HallUI;
using HallEvent;
using EventHandleModel;

namespace ClientPlat
{
    public class TaskSocket : HNSingleton<TaskSocket>
    {
        /// <summary>
        /// Handlers are registered here, when the singleton is first built, so results reach this
        /// class only after the instance exists.
        /// </summary>
        private TaskSocket()
        {
            AddListener();
        }

        private void AddListener()
        {
            PlatFormSocket.Instance.AddProcess(QuestSocket.GET_QUEST_ROOM_MAINID, QuestSocket.GET_QUEST_LIST_RESULT, GetTaskListListen);
            PlatFormSocket.Instance.AddProcess(QuestSocket.GET_QUEST_ROOM_MAINID, QuestSocket.GET_QUEST_REWARD_RESULT, GetTaskRewardListen);
        }
        //请求任务列表
        public void GetTaskList()
        {
            MSG_GP_S_GET_TASKLIST msg = new MSG_GP_S_GET_TASKLIST();
            PlatFormSocket.Instance.SendData(QuestSocket.GET_QUEST_ROOM_MAINID, QuestSocket.GET_QUEST_LIST, msg);
        }
        //获取奖励
        public void GetTaskReward(int taskId)
        {
            MSG_GP_S_GET_TASKREWARD msg = new MSG_GP_S_GET_TASKREWARD();
            msg.taskId = taskId;
            PlatFormSocket.Instance.SendData(QuestSocket.GET_QUEST_ROOM_MAINID, QuestSocket.GET_QUEST_REWARD, msg);
        }

        public void GetTaskListListen(IProtocol package)
        {
            uint mid = package.MainID;
            uint aid = package.AssID;
            byte[] data = package.GetData();
            // The reply body is everything after its first four bytes, decoded as a packed array
            // of MSG_GP_TASK_ITEM structs; a reply of 4 bytes plus three item sizes yields three
            // TaskItem entries.
            byte[] popData = new byte[data.Length - 4];

            if ((data.Length - 4) <= 0)
            {
                UnityEngine.Debug.Log("未能接受到数据");
            }
            Array.Copy(data, 4, popData, 0, data.Length - 4);

            MSG_GP_TASK_ITEM gp = new MSG_GP_TASK_ITEM();
            gp.Init();

            List<object> array = HNNetToolKit.Instance.BytesToStructArray(popData, gp.GetType());
            HNHallTaskEvent taskEvent = new HNHallTaskEvent();
            taskEvent.taskItems = new List<HallUI.TaskItem>();
            foreach (MSG_GP_TASK_ITEM item in array)
            {
                HallUI.TaskItem t = new HallUI.TaskItem(item);
                UnityEngine.Debug.Log(t.taskName);
                taskEvent.taskItems.Add(t);
            }

            // The event is raised even when the decoded array is empty, so listeners can receive
            // an empty task list.
            HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(taskEvent);
        }

        public void GetTaskRewardListen(IProtocol package)
        {
            uint mid = package.MainID;
            uint aid = package.AssID;
            byte[] popData = package.GetData();

            MSG_GP_TASKREWARD gp = new MSG_GP_TASKREWARD();
            // Replies that fail the AssertSize check are dropped without raising any event, so
            // listeners get no notice of them.
            if (!(HNNetToolKit.Instance.AssertSize(popData.Length, gp.GetType())))
            {
                return;
            }

            gp = (MSG_GP_TASKREWARD)HNNetToolKit.Instance.BytesToStruct(popData, gp.GetType());

            HNHallTaskGetRewardEvent taskEvent = new HNHallTaskGetRewardEvent();
            // result is true only when taskState prints as "0"; any other state reaches listeners
            // as a failed claim.
            taskEvent.result = (gp.taskState.ToString() == "0") ? true : false;//任务是否完成
            taskEvent.taskId = gp.taskId;
            taskEvent.reward = gp.taskReward;
            HNBehaviourSingleton<EventCenter>.Instance.TriggerEvent(taskEvent);
        }
    }
}
