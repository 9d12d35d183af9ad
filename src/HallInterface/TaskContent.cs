  /*
   * Keeps the client-side task cache and talks to the server's quest channel. The constructor
   * registers two packet handlers, and Dispose removes them. GetTaskInfo and GetTaskReward send
   * requests whose replies arrive in GetTaskListListen and GetTaskRewardListen. List replies fill
   * DayTaskList and PayTaskList, which TaskView reads when the list event arrives and then
   * empties. Reward replies update the cached state, may hide the task red point and push an event
   * for the view, and RequestEnter opens or reuses the TaskView page.
   */
  using UnityEngine;
using System.Collections.Generic;
using UserInterface;
using HallUI;
using HallEvent;
using ClientPlat;
using Tools;

namespace HallInterface
{
    public class TaskContent : GameContent
    {

        /// <summary>
        /// Holds tasks of kind 0; GetTaskListListen fills it and TaskView empties it once it has
        /// built its pages.
        /// </summary>
        public List<TaskItem> DayTaskList = new List<TaskItem>();

        public List<TaskItem> PayTaskList = new List<TaskItem>();

        public TaskContent()
            : base()
        {
            Init();
        }
        /// <summary>
        /// Reads the current user's details from UserContent on each access, so TaskView can add
        /// reward money to it.
        /// </summary>
        public UserInfo userInfo
        {
            get
            {
                return gameController.GetContent<UserContent>().Detail;
            }
        }
        /// <summary>
        /// Both handlers share one main ID with different result IDs, and Dispose must remove the
        /// same pairs.
        /// </summary>
        private void Init()
        {
            ModuleContent.AddProcess(QuestSocket.GET_QUEST_ROOM_MAINID, QuestSocket.GET_QUEST_LIST_RESULT, GetTaskListListen);//收任务列表
            ModuleContent.AddProcess(QuestSocket.GET_QUEST_ROOM_MAINID, QuestSocket.GET_QUEST_REWARD_RESULT, GetTaskRewardListen);//任务奖励,立即生效
        }
        public override void Dispose()
        {
            base.Dispose();
            ModuleContent.RemoveProcess(QuestSocket.GET_QUEST_ROOM_MAINID, QuestSocket.GET_QUEST_LIST_RESULT);
            ModuleContent.RemoveProcess(QuestSocket.GET_QUEST_ROOM_MAINID, QuestSocket.GET_QUEST_REWARD_RESULT);
        }
        //清空当前任务显示的数据缓存
        private void ClearTaskList()
        {
            DayTaskList.Clear();
            PayTaskList.Clear();
        }
        /// <summary>
        /// 接收任务列表到数据缓存
        /// </summary>
        /// <param name="package"></param>
        private void GetTaskListListen(Common.IProtocol package)
        {
            // Handle code 9 carries task records, and code 10 only pushes an event without data,
            // so listeners read the cached lists; any other code is ignored.
            uint handleCode = package.HandleCode;
            HNHallTaskEvent evt = new HNHallTaskEvent();
            switch (handleCode)
            {
                case 9:
                    byte[] data = package.GetData();
                    MSG_GP_TASK_ITEM getStruct = new MSG_GP_TASK_ITEM();
                    getStruct.Init();
                    // Records are appended, not replacing earlier ones, so several code-9 packets
                    // before a code-10 packet add up in the lists.
                    List<object> list = HNNetToolKit.Instance.BytesToStructArray(data, getStruct.GetType());
                    foreach (MSG_GP_TASK_ITEM item in list)
                    {
                        TaskItem tItem = new TaskItem(item);
                        // Records whose kind is neither 0 nor 1 are dropped.
                        if (tItem.TaskKinds == 0)
                        {
                            DayTaskList.Add(tItem);
                        }
                        if (tItem.TaskKinds == 1)
                        {
                            PayTaskList.Add(tItem);
                        }

                    }
                    break;
                case 10:
                    ModuleContent.PushEvent(evt);
                    break;
            }
        }
        /// <summary>
        /// 领取任务奖励返回的结果
        /// </summary>
        /// <param name="package"></param>
        private void GetTaskRewardListen(Common.IProtocol package)
        {
            uint main = package.MainID;
            uint handle = package.AssID;
            byte[] data = package.GetData();
            MSG_GP_TASKREWARD tReward = new MSG_GP_TASKREWARD();
            // A buffer whose length does not match the reward struct is dropped, and no event is
            // pushed.
            if (!HNNetToolKit.Instance.AssertSize(data.Length, tReward.GetType())) return;
            tReward = (MSG_GP_TASKREWARD)(HNNetToolKit.Instance.BytesToStruct(data, tReward.GetType()));
            HNHallTaskGetRewardEvent evt = new HNHallTaskGetRewardEvent();
            // State byte 0 counts as success: 0 gives result true, while 1 or 2 gives false.
            bool result = tReward.taskState.ToString() == "0" ? true : false;
            evt.result = result;
            evt.taskId = tReward.taskId;
            evt.reward = tReward.taskReward;

            // The cache is updated before the red-point check so that the check sees the new
            // state.
            UpdateCurrentTaskList(tReward);
            HideRedPoint();
            ModuleContent.PushEvent(evt);
        }
        /// <summary>
        /// 获得奖励之后,更新缓存中任务状态,用于重新显示
        /// </summary>
        /// <param name="reward"></param>
        private void UpdateCurrentTaskList(MSG_GP_TASKREWARD reward)
        {
            // Matching is by taskId in both lists, and every item with that id takes the new
            // state.
            foreach (TaskItem item in DayTaskList)
            {
                if (item.taskId == reward.taskId)
                {
                    item.taskState = GetState(reward.taskState);
                }
            }
            foreach (TaskItem item in PayTaskList)
            {
                if (item.taskId == reward.taskId)
                {
                    item.taskState = GetState(reward.taskState);
                }
            }
        }
        /// <summary>
        /// Maps the wire byte to TaskState: 0 is Complete, 1 is CanGet and 2 is Progressing; any
        /// other value falls back to Complete.
        /// </summary>
        private TaskItem.TaskState GetState(byte i)
        {
            if (i == 0)
            {
                return TaskItem.TaskState.Complete;
            }
            if (i == 1)
            {
                return TaskItem.TaskState.CanGet;
            }
            if (i == 2)
            {
                return TaskItem.TaskState.Progressing;
            }
            return TaskItem.TaskState.Complete;
        }
        /// <summary>
        /// Counts tasks that are not CanGet and hides the task red point when that count equals the
        /// total. For example, one Complete and one Progressing task give 2 of 2, so the point is
        /// hidden; with both lists empty it is 0 of 0 and also hidden.
        /// </summary>
        private void HideRedPoint()
        {
            int NoReward = 0;
            foreach (TaskItem item in PayTaskList)
            {
                if (item.taskState != TaskItem.TaskState.CanGet)
                {
                    NoReward++;
                }
            }
            foreach (TaskItem item in DayTaskList)
            {
                if (item.taskState != TaskItem.TaskState.CanGet)
                {
                    NoReward++;
                }
            }
            if (NoReward == DayTaskList.Count + PayTaskList.Count)
            {
                GameController.Instance
                    .GetContent<RedPointContent>()
                            .HideRedPoint(RedPointEnum.TaskRedPoint);
            }

        }
        public override CellInteraction.UIPageBase RequestEnter(object o)
        {
            return CreateTaskView(o);
        }
        /// <summary>
        /// Reuses the page already registered with the controller and shows it; otherwise it builds
        /// the page from the "UIPrefabs/TaskUI" prefab and registers it.
        /// </summary>
        private CellInteraction.UIPageBase CreateTaskView(object o)
        {
            TaskView view = gameController.GetPage<TaskView>();
            if (view == null)
            {
                view = CellInteraction.UIPageBase.Create<TaskView>("UIPrefabs/TaskUI");
                gameController.AddPage<TaskView>(view);
            }
            else
            {
                view.Show();
            }
            return view;
        }
        #region 发送消息包
        /// <summary>
        /// 请求任务列表
        /// </summary>
        public void GetTaskInfo()
        {
            // The request is sent with default contents, and the reply arrives in
            // GetTaskListListen.
            MSG_GP_S_GET_TASKLIST list;
            list = new MSG_GP_S_GET_TASKLIST();
            ModuleContent.SendData(QuestSocket.GET_QUEST_ROOM_MAINID, QuestSocket.GET_QUEST_LIST, list);
        }
        /// <summary>
        /// 请求领取任务奖励
        /// </summary>
        /// <param name="taskId"></param>
        public void GetTaskReward(int taskId)
        {
            // The reply to this request arrives in GetTaskRewardListen.
            MSG_GP_S_GET_TASKREWARD getReward;
            getReward = new MSG_GP_S_GET_TASKREWARD();
            getReward.taskId = taskId;
            ModuleContent.SendData(QuestSocket.GET_QUEST_ROOM_MAINID, QuestSocket.GET_QUEST_REWARD, getReward);
        } 
        #endregion


    }
}
