// Stand-in for the game's servers: daily tasks (156) and the 7-day login rewards (160,3 and 160,4)
// of the platform server, computed from what the stand-in holds per user (HallData's tables).
using System;
using System.Collections.Generic;
using ClientPlat;
using RewardsInterface.Login7DaysReward;
using Sockets;

namespace ServerStandIn
{
    public partial class PlatformServer
    {
        private const uint TASK = QuestSocket.GET_QUEST_ROOM_MAINID;
        private const uint EXCHANGE = MsgMainAss.MSG_MDM_GP_NEW_CODE;
        /// <summary>The cards already used (by code).</summary>
        private readonly HashSet<string> usedCards = new HashSet<string>();
        private const byte TASK_TAKEN = 0;
        private const byte TASK_CAN_TAKE = 1;
        private const byte TASK_RUNNING = 2;

        partial void BindRewards()
        {
            On(TASK, QuestSocket.GET_QUEST_LIST, TaskList);
            On(TASK, QuestSocket.GET_QUEST_REWARD, TaskReward);
            On(SIGN, 3, SevenDayList);
            On(SIGN, 4, SevenDayTake);
            On(EXCHANGE, MsgMainAss.ASS_GP_NEW_CODE_DO, NoviceCard);
            On(EXCHANGE, 4, PointCard);
        }

        #region tasks
        /// <summary>How far the user is with a task today (call with the account locked).</summary>
        private static int TaskProgress(Account account, int taskID)
        {
            switch (taskID)
            {
                case 1:
                    return account.LastSign.Date == DateTime.Today ? 1 : 0;
                case 2:
                    return account.Bank > 0 ? 1 : 0;
                case 3:
                    return (int)Math.Min(int.MaxValue, Math.Max(0, account.Won));
                default:
                    return 0;
            }
        }

        private static byte TaskState(Account account, int row)
        {
            int id = HallData.Tasks[row, 0];
            if (account.TasksDay != DateTime.Today)
            {
                account.TasksDay = DateTime.Today;
                account.TasksTaken.Clear();
            }
            if (account.TasksTaken.Contains(id))
            {
                return TASK_TAKEN;
            }
            return TaskProgress(account, id) >= HallData.Tasks[row, 1] ? TASK_CAN_TAKE : TASK_RUNNING;
        }

        /// <summary>(156,1) the daily tasks in one HandleCode 9 packet (an array of MSG_GP_TASK_ITEM), then 10.</summary>
        private void TaskList(Connection connection, NetPackage package)
        {
            Account account = connection.User;
            List<byte> items = new List<byte>();
            lock (account.Lock)
            {
                for (int i = 0; i < HallData.Tasks.GetLength(0); i++)
                {
                    MSG_GP_TASK_ITEM item = new MSG_GP_TASK_ITEM();
                    item.taskId = HallData.Tasks[i, 0];
                    item.taskName = Field(HallData.TaskNames[i], 50);
                    item.taskDoc = Field(HallData.TaskDocs[i], 50);
                    item.taskTarget = HallData.Tasks[i, 1];
                    item.curTarget = Math.Min(TaskProgress(account, item.taskId), item.taskTarget);
                    item.taskReward = HallData.Tasks[i, 2];
                    item.taskState = TaskState(account, i);
                    item.iconID = 1001;
                    items.AddRange(Tools.HNNetToolKit.Instance.StructToBytes(item));
                }
            }
            connection.Send(TASK, QuestSocket.GET_QUEST_LIST_RESULT, LIST_PART, items.ToArray());
            connection.Send(TASK, QuestSocket.GET_QUEST_LIST_RESULT, LIST_FINISH);
        }

        /// <summary>
        /// (156,2) int taskId: the reward paid when the task is done and not yet taken. The answer
        /// is ClientPlat.MSG_GP_TASKREWARD (int taskId, byte taskState 0 = paid / 1 = not, int
        /// taskReward), written here field by field: the struct is internal to the client.
        /// </summary>
        private void TaskReward(Connection connection, NetPackage package)
        {
            byte[] data = package.GetData();
            int taskID = data.Length >= 4 ? BitConverter.ToInt32(data, 0) : 0;
            Account account = connection.User;
            byte state = 1;
            int reward = 0;
            lock (account.Lock)
            {
                int row = Row(HallData.Tasks, taskID);
                if (row >= 0 && TaskState(account, row) == TASK_CAN_TAKE)
                {
                    account.TasksTaken.Add(taskID);
                    account.Money += HallData.Tasks[row, 2];
                    state = 0;
                    reward = HallData.Tasks[row, 2];
                }
            }
            List<byte> answer = new List<byte>(BitConverter.GetBytes(taskID));
            answer.Add(state);
            answer.AddRange(BitConverter.GetBytes(reward));
            connection.Send(TASK, QuestSocket.GET_QUEST_REWARD_RESULT, 0, answer.ToArray());
        }
        #endregion

        #region 7-day login
        /// <summary>Whether the next 7-day reward can be taken today (call with the account locked).</summary>
        private static bool SevenDayDue(Account account)
        {
            return account.SevenDaysTaken < HallData.SevenDays.Length && account.SevenDaysLast.Date != DateTime.Today;
        }

        private static MSG_GP_7DAY_LOGIN_ITEM SevenDayItem(Account account, int day)
        {
            MSG_GP_7DAY_LOGIN_ITEM item = new MSG_GP_7DAY_LOGIN_ITEM();
            item.rewardItemId = HallUI.CurrencyItem.kGold;
            item.IconID = IconIDConfig.kGold_S1_1;
            item.rewardCount = HallData.SevenDays[day];
            item.status = (byte)(day < account.SevenDaysTaken ? 1 : day == account.SevenDaysTaken && SevenDayDue(account) ? 2 : 0);
            return item;
        }

        /// <summary>(160,3) the 7-day list, sent only while a day's reward can be taken (it opens the window).</summary>
        private void SevenDayList(Connection connection, NetPackage package)
        {
            Account account = connection.User;
            MSG_GP_S_7DAY_LOGIN_LIST answer = new MSG_GP_S_7DAY_LOGIN_LIST();
            lock (account.Lock)
            {
                if (!SevenDayDue(account))
                {
                    return;
                }
                answer.mItem = new MSG_GP_7DAY_LOGIN_ITEM[HallData.SevenDays.Length];
                for (int day = 0; day < HallData.SevenDays.Length; day++)
                {
                    answer.mItem[day] = SevenDayItem(account, day);
                }
            }
            answer.szTimeDoc = (byte[])(Array)Field("每天登录领取", 124);
            answer.szDoc = (byte[])(Array)Field("连续七天登录奖励", 124);
            connection.Send(SIGN, 3, 0, answer);
        }

        /// <summary>(160,4) takes today's reward: MSG_GP_S_7DAY_GETITEM (isGetResult 0 = paid, 1 = none due) and the user's money.</summary>
        private void SevenDayTake(Connection connection, NetPackage package)
        {
            Account account = connection.User;
            MSG_GP_S_7DAY_GETITEM answer = new MSG_GP_S_7DAY_GETITEM();
            lock (account.Lock)
            {
                if (!SevenDayDue(account))
                {
                    answer.isGetResult = 1;
                }
                else
                {
                    int day = account.SevenDaysTaken;
                    account.Money += HallData.SevenDays[day];
                    account.SevenDaysTaken++;
                    account.SevenDaysLast = DateTime.Now;
                    answer.mItemData = SevenDayItem(account, day);
                }
            }
            List<byte> body = new List<byte>(Tools.HNNetToolKit.Instance.StructToBytes(answer));
            body.AddRange(Tools.HNNetToolKit.Instance.StructToBytes(SyncData(account)));
            connection.Send(SIGN, 4, 0, body.ToArray());
        }
        #endregion
    
        #region exchange cards
        /// <summary>
        /// (163,2) a novice card: its gold into the bank. HandleCode 134 unknown card, 133 used,
        /// 135 this user already used one.
        /// </summary>
        private void NoviceCard(Connection connection, NetPackage package)
        {
            HallInterface.MSG_GP_NEW_CODE_DO request = Read<HallInterface.MSG_GP_NEW_CODE_DO>(package);
            string card = Text(request.card);
            Account account = connection.User;
            HallInterface.MSG_GP_S_NEW_CODE_DO answer = new HallInterface.MSG_GP_S_NEW_CODE_DO();
            answer.card = Field(card, 12);
            uint code = 0;
            lock (usedCards)
            {
                lock (account.Lock)
                {
                    if (Array.IndexOf(HallData.NoviceCards, card) < 0)
                    {
                        code = 134;
                    }
                    else if (usedCards.Contains(card))
                    {
                        code = 133;
                    }
                    else if (account.NoviceCardUsed)
                    {
                        code = 135;
                    }
                    else
                    {
                        usedCards.Add(card);
                        account.NoviceCardUsed = true;
                        account.Bank += HallData.NoviceCardGold;
                        answer.money = HallData.NoviceCardGold;
                    }
                }
            }
            answer.error = (int)code;
            connection.Send(EXCHANGE, MsgMainAss.ASS_GP_NEW_CODE_DO, code, answer);
        }

        /// <summary>(163,4) a point card with its password: its gold into the bank. HandleCode 133 unknown card or wrong password, 134 used.</summary>
        private void PointCard(Connection connection, NetPackage package)
        {
            HallInterface.MSG_GP_GET_MONEY_CODE_DO request = Read<HallInterface.MSG_GP_GET_MONEY_CODE_DO>(package);
            string card = Text(request.code);
            string password = Text(request.password);
            Account account = connection.User;
            HallInterface.MSG_GP_S_GET_MONEY_CODE_DO answer = new HallInterface.MSG_GP_S_GET_MONEY_CODE_DO();
            answer.card = Field(card, 12);
            uint code = 133;
            lock (usedCards)
            {
                for (int i = 0; i < HallData.PointCards.GetLength(0); i++)
                {
                    if (HallData.PointCards[i, 0] != card || HallData.PointCards[i, 1] != password)
                    {
                        continue;
                    }
                    if (usedCards.Contains(card))
                    {
                        code = 134;
                        break;
                    }
                    usedCards.Add(card);
                    long gold = long.Parse(HallData.PointCards[i, 2]);
                    lock (account.Lock)
                    {
                        account.Bank += gold;
                    }
                    answer.money = gold;
                    code = 0;
                }
            }
            answer.error = (int)code;
            connection.Send(EXCHANGE, 4, code, answer);
        }
        #endregion
    }
}
