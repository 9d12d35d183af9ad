/*
 * Connects the quest panel and the online-time reward panel to the platform socket. Public methods
 * send requests under two main IDs, and the constructor registers one handler for each reply. Each
 * handler converts the reply bytes into a message type with HNNetToolKit and raises a matching
 * HallEvent through EventCenter, so the views never touch the socket. Replies are matched only by
 * main ID and sub ID. A reply that fails the size check, or a quest row whose state is 255, raises
 * nothing.
 */
using System;
using System.Runtime.InteropServices;
using Common;
using Tools;
using UnityEngine;
using EventHandleModel;
using HallEvent;

namespace ClientPlat
{
    public class QuestSocket : HNSingleton<QuestSocket>
    {

        #region Main&sub ID
        /// <summary>
        /// Quest traffic uses main ID 156. The list request and its reply share sub ID 1, and the
        /// reward request and its reply share sub ID 2.
        /// </summary>
        public const int GET_QUEST_ROOM_MAINID = 156;
        public const int GET_QUEST_LIST = 1;
        public const int GET_QUEST_LIST_RESULT = 1;

        public const int GET_QUEST_REWARD = 2;
        public const int GET_QUEST_REWARD_RESULT = 2;

        /// <summary>
        /// Online-time traffic uses main ID 148 with the same pairing: sub ID 1 for the config and
        /// sub ID 2 for claiming a reward.
        /// </summary>
        public const int GET_ONLINE_CONFIG_ROOM_MAINID = 148;
        public const int GET_ONLINE_CONFIG = 1;
        public const int GET_ONLINE_CONFIG_RESULT = 1;

        public const int GET_ONLINE_REWARD = 2;
        public const int GET_ONLINE_REWARD_RESULT = 2;
        #endregion
        public QuestSocket()
        {
            // Handlers are registered when the instance is constructed, so Instance must be
            // touched before any reply arrives or the reply has no handler here.
            AddListen();
        }
        #region Listen
        /// <summary>
        ///    增加网络事件处理 
        /// </summary>
        void AddListen()
        {
            PlatFormSocket.Instance.AddProcess(GET_QUEST_ROOM_MAINID, GET_QUEST_LIST_RESULT, RequestQuestListListen);
            PlatFormSocket.Instance.AddProcess(GET_QUEST_ROOM_MAINID, GET_QUEST_REWARD_RESULT, GetQuestRewardListen);

            PlatFormSocket.Instance.AddProcess(GET_ONLINE_CONFIG_ROOM_MAINID, GET_ONLINE_CONFIG_RESULT, GetOnLineConfigListen);
            PlatFormSocket.Instance.AddProcess(GET_ONLINE_CONFIG_ROOM_MAINID, GET_ONLINE_REWARD_RESULT, GetOnLineRewardListen);
        }

        /// <summary>
        /// 移除网络监听 
        /// </summary>
        void RemoveListen()
        {
            // Unregisters the same four main/sub pairs. The null check lets it run after the
            // socket instance is gone.
            if (PlatFormSocket.Instance != null)
            {
                PlatFormSocket.Instance.RemoveProcess(GET_QUEST_ROOM_MAINID, GET_QUEST_LIST_RESULT);
                PlatFormSocket.Instance.RemoveProcess(GET_QUEST_ROOM_MAINID, GET_QUEST_REWARD_RESULT);
                PlatFormSocket.Instance.RemoveProcess(GET_ONLINE_CONFIG_ROOM_MAINID, GET_ONLINE_CONFIG_RESULT);
                PlatFormSocket.Instance.RemoveProcess(GET_ONLINE_CONFIG_ROOM_MAINID, GET_ONLINE_REWARD_RESULT);
            }
        }
        #endregion
        #region SendRequest显示内容
        public void RequestQuestList()
        {
            // The list request sends the value 0 as its body. Each reply handled below carries a
            // single quest row.
            PlatFormSocket.Instance.SendData(GET_QUEST_ROOM_MAINID, GET_QUEST_LIST, 0);
        }

        void RequestQuestListListen(IProtocol package)
        {
            uint mainID = package.MainID;
            uint assID = package.AssID;
            uint handleCode = package.HandleCode;

            byte[] data = package.GetData();

            // Each reply becomes one event, and each event adds one row to the panel. A row whose
            // taskState is 255 is dropped before any event is raised.
            var info = new MSG_SC_QUEST_ITEM();
            info = (MSG_SC_QUEST_ITEM)(Tools.HNNetToolKit.Instance.BytesToStruct(data, info.GetType()));
            if (info.taskState == 255)
            {
                return;
            }
            HallRecieveQuestEvent evt = new HallRecieveQuestEvent();
            evt.questItem = info;
            EventCenter.Instance.TriggerEvent(evt);
        }
        #endregion
        public void GetQuestReward(int questId)
        {
            var msgInfo = new MSG_CS_GET_QUESTREWARD();
            msgInfo.taskId = questId;
            PlatFormSocket.Instance.SendData(GET_QUEST_ROOM_MAINID, GET_QUEST_REWARD, msgInfo);
        }

        void GetQuestRewardListen(IProtocol package)
        {
            uint mainID = package.MainID;
            uint assID = package.AssID;
            byte[] data = package.GetData();

            var info = new MSG_SC_QUESTREWARD();
            // When AssertSize reports that the payload length does not fit the struct, no event is
            // raised, and the clicked quest row stays as it was.
            if (Tools.HNNetToolKit.Instance.AssertSize(data.Length, info.GetType()) == false)
            {
                return;
            }
            info = (MSG_SC_QUESTREWARD)(Tools.HNNetToolKit.Instance.BytesToStruct(data, info.GetType()));
            HallEvent.QuestGetRewardEvent evt = new HallEvent.QuestGetRewardEvent();
            // result is true only when taskState is 0. Any other state is passed on as a failed
            // claim, which QuestItem ignores.
            evt.result = info.taskState.ToString() == "0" ? true : false;
            evt.taskId = info.taskId;
            evt.reward = info.taskReward;
            EventCenter.Instance.TriggerEvent(evt);
        }

        public void GetOnLineConfig()
        {
            // Like the list request, the config request sends 0 as its body.
            PlatFormSocket.Instance.SendData(GET_ONLINE_CONFIG_ROOM_MAINID, GET_ONLINE_CONFIG, 0);
        }

        void GetOnLineConfigListen(IProtocol package)
        {
            uint mainID = package.MainID;
            uint assID = package.AssID;
            byte[] data = package.GetData();

            var info = new MSG_SC_Online_S_CFG();
            if (Tools.HNNetToolKit.Instance.AssertSize(data.Length, info.GetType()) == false)
            {
                return;
            }
            info = (MSG_SC_Online_S_CFG)(Tools.HNNetToolKit.Instance.BytesToStruct(data, info.GetType()));
            HallEvent.OnLineConfigEvent evt = new HallEvent.OnLineConfigEvent();
            // The whole config goes to HallQuestView unchanged: three slots of times, gold amounts
            // and claimed flags, plus AllTime.
            evt.config = info;
            EventCenter.Instance.TriggerEvent(evt);
        }

        public void GetOnLineReward(int id, int index)
        {
            // The claim carries the config id and the slot index (0 to 2). QuestRewardItem matches
            // the reply to its own slot by these two values.
            var msgInfo = new MSG_SC_GETONLINEREWARD();
            msgInfo.id = id;
            msgInfo.index = index;
            PlatFormSocket.Instance.SendData(GET_ONLINE_CONFIG_ROOM_MAINID, GET_ONLINE_REWARD, msgInfo);
        }

        void GetOnLineRewardListen(IProtocol package)
        {
            uint mainID = package.MainID;
            uint assID = package.AssID;
            byte[] data = package.GetData();
            var info = new MSG_SC_ONLINEREWARD();
            if (Tools.HNNetToolKit.Instance.AssertSize(data.Length, info.GetType()) == false)
            {
                return;
            }
            info = (MSG_SC_ONLINEREWARD)(Tools.HNNetToolKit.Instance.BytesToStruct(data, info.GetType()));
            HallEvent.OnLineRewardEvent evt = new HallEvent.OnLineRewardEvent();
            evt.reward = info;
            // The reply's HandleCode becomes errorCode. QuestRewardItem treats 0 as success and 1
            // to 4 as refusals.
            evt.errorCode = (int)package.HandleCode;
            EventCenter.Instance.TriggerEvent(evt);
        }
    }


    #region Message
    /// <summary>
    /// 在线奖励配置结构
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1), Serializable]
    public class MSG_SC_Online_S_CFG
    {
        public int id;


        /// <summary>
        /// Each array is a fixed block of three ints on the wire. With Pack = 1 the whole class
        /// takes 4 + 3×12 + 4 = 44 bytes.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public int[] ActiveTime;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public int[] rewardGold;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public int[] ActiveTimeGet;

        public int AllTime;

        /// <summary>
        /// Arrays are allocated at their SizeConst length, so the object matches the marshalled
        /// layout before any data is copied into it.
        /// </summary>
        public MSG_SC_Online_S_CFG()
        {
            ActiveTime = new int[3];
            rewardGold = new int[3];
            ActiveTimeGet = new int[3];
        }
    }

    /// <summary>
    /// 任务任务条目结构
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1), Serializable]
    public struct MSG_SC_QUEST_ITEM
    {
        public int taskId;
        public int taskType;

        /// <summary>
        /// Name and description are fixed 50-byte signed buffers, which QuestItem turns into
        /// strings with SbyteArrayToString. The packed struct is 4+4+50+50+4+4+4+1 = 121 bytes.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 50)]
        public sbyte[] taskName;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 50)]
        public sbyte[] taskDoc;

        public int taskTarget;

        public int curTarget;

        public int taskReward;

        /// <summary>
        /// Values are 0 completed, 1 claimable, 2 in progress and 255 invalid, matching
        /// QuestItem.QuestState.
        /// </summary>
        public byte taskState;

        /// <summary>
        /// As a struct, its arrays start out null. Init gives them their fixed length when a row is
        /// built by hand.
        /// </summary>
        public void Init()
        {
            taskName = new sbyte[50];
            taskDoc = new sbyte[50];
        }
    }

    #endregion
}
