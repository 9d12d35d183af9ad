// Stand-in for the game's servers: the hall's activities of the platform server: the weekly jackpot
// rank (169), the weekly recharge box (170) and the lucky bags (168), answered from what the
// stand-in holds per user (wins, diamonds, what was recharged: pay answers unpaid, so nothing is).
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using NSRechargeReward;
using RewardsInterface;
using Sockets;

namespace ServerStandIn
{
    public partial class PlatformServer
    {
        private const uint JACKPOT = 169;
        private const uint RECHARGE = 170;
        private const uint LUCKY_BAG = LuckyBagContent.MDM_GP_Activity_Goods;
        /// <summary>The jackpot rank's state (169,1): 1 = this week's rank is the default page.</summary>
        private const byte JACKPOT_THIS_WEEK = 1;
        private const int JACKPOT_RANK_SIZE = 10;

        /// <summary>Recharge boxes (170): id, quality, diamonds recharged this week to reach it, gold in it.</summary>
        private static readonly int[,] RechargeBoxes = { { 1, 0, 60, 888 }, { 2, 1, 300, 3888 }, { 3, 2, 1000, 18888 } };
        private static readonly string[] RechargeBoxNames = { "青铜宝箱", "白银宝箱", "黄金宝箱" };

        /// <summary>Lucky bags (168): id, icon, diamonds, gold in it, most a user may buy.</summary>
        private static readonly int[,] LuckyBags = { { 1, 10011, 10, 12000, 3 }, { 2, 10012, 50, 66000, 1 } };
        private static readonly string[] LuckyBagNames = { "小福袋", "大福袋" };

        /// <summary>What each user did in the activities (kept with the account; read and changed with the account locked).</summary>
        private class Activities
        {
            /// <summary>The recharge boxes drawn, and what they held, oldest first.</summary>
            public List<int> BoxesDrawn = new List<int>();
            public List<RewardItem> BoxRewards = new List<RewardItem>();
            /// <summary>How many of each lucky bag were bought (by bag id).</summary>
            public Dictionary<int, int> BagsBought = new Dictionary<int, int>();
        }

        private static readonly ConditionalWeakTable<Account, Activities> activities = new ConditionalWeakTable<Account, Activities>();

        partial void BindActivities()
        {
            On(JACKPOT, 1, JackpotState);
            On(JACKPOT, 2, JackpotLastWeek);
            On(JACKPOT, 3, JackpotReward);
            On(JACKPOT, 4, JackpotThisWeek);
            On(RECHARGE, 1, RechargeState);
            On(RECHARGE, 2, RechargeInfo);
            On(RECHARGE, 3, RechargeDraw);
            On(LUCKY_BAG, LuckyBagContent.ASS_GP_Activity_GetGoods, LuckyBagList);
            On(LUCKY_BAG, 2, LuckyBagBuy);
        }

        /// <summary>The body of a RewardsInterface.RewardReceived: int error; if 0 the user's money now and the items.</summary>
        private static byte[] Received(Account account, int error, List<RewardItem> items)
        {
            List<byte> body = new List<byte>(BitConverter.GetBytes(error));
            if (error == 0)
            {
                body.AddRange(Tools.HNNetToolKit.Instance.StructToBytes(SyncData(account)));
                body.AddRange(BitConverter.GetBytes(items.Count));
                foreach (RewardItem item in items)
                {
                    body.AddRange(Tools.HNNetToolKit.Instance.StructToBytes(item));
                }
            }
            return body.ToArray();
        }

        private static RewardItem Gold(long gold)
        {
            return new RewardItem() { item_id = HallUI.CurrencyItem.kGold, item_count = (int)gold, icon_id = IconIDConfig.kGold_S1_1 };
        }

        /// <summary>The last second of this week (Monday to Sunday), in seconds since 1970.</summary>
        private static long WeekEnd()
        {
            int days = (8 - (int)DateTime.Today.DayOfWeek) % 7;
            return new DateTimeOffset(DateTime.Today.AddDays(days == 0 ? 7 : days)).ToUnixTimeSeconds() - 1;
        }

        #region weekly jackpot rank
        /// <summary>(169,1) two bytes: the state (this week's rank open) and whether last week's reward can be taken (no week before is held: 0).</summary>
        private void JackpotState(Connection connection, NetPackage package)
        {
            connection.Send(JACKPOT, 1, 0, new byte[] { JACKPOT_THIS_WEEK, 0 });
        }

        /// <summary>(169,2) last week's rank: the stand-in holds no week before this one, so it answers closed (cStatus 1).</summary>
        private void JackpotLastWeek(Connection connection, NetPackage package)
        {
            connection.Send(JACKPOT, 2, 0, new byte[] { 1 });
        }

        /// <summary>(169,3) last week's reward: none is held (134 no such item).</summary>
        private void JackpotReward(Connection connection, NetPackage package)
        {
            connection.Send(JACKPOT, 3, 0, Received(connection.User, 134, null));
        }

        /// <summary>
        /// (169,4) this week's rank: the users with the most won in games (Account.Won), at most 10,
        /// as MSG_GP_SC_HandSelData (cStatus 0, iGameID, iJkTimes, cSelfRank, cCanGetReward, the items
        /// of 57 bytes: iUserID, cRankIndex, iJackpotCount, iLogoID, i64Money, szName[32]).
        /// </summary>
        private void JackpotThisWeek(Connection connection, NetPackage package)
        {
            List<Account> winners = world.Accounts.All().FindAll(a => a.Won > 0);
            winners.Sort((a, b) => b.Won.CompareTo(a.Won));
            if (winners.Count > JACKPOT_RANK_SIZE)
            {
                winners.RemoveRange(JACKPOT_RANK_SIZE, winners.Count - JACKPOT_RANK_SIZE);
            }
            MemoryStream stream = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(stream);
            writer.Write((byte)0);
            writer.Write(world.Catalog.Games.Count > 0 ? world.Catalog.Games[0].NameID : 0);
            writer.Write(0);
            writer.Write((byte)(winners.IndexOf(connection.User) + 1));
            writer.Write((byte)2);
            writer.Write(winners.Count);
            for (int i = 0; i < winners.Count; i++)
            {
                Account winner = winners[i];
                lock (winner.Lock)
                {
                    writer.Write(winner.UserID);
                    writer.Write((byte)(i + 1));
                    writer.Write(0);
                    writer.Write((int)winner.LogoID);
                    writer.Write(winner.Won);
                    writer.Write((byte[])(Array)Field(winner.NickName, 32));
                }
            }
            connection.Send(JACKPOT, 4, 0, stream.ToArray());
        }
        #endregion

        #region recharge box
        /// <summary>A box's state for the user: 0 drawn, 1 can be drawn, 2 not reached (call with the account locked).</summary>
        private static byte BoxState(Account account, int row)
        {
            if (activities.GetOrCreateValue(account).BoxesDrawn.Contains(RechargeBoxes[row, 0]))
            {
                return 0;
            }
            return (byte)(account.Recharged >= RechargeBoxes[row, 2] ? 1 : 2);
        }

        /// <summary>The activity's state for the user: 0 a box can be drawn, 1 all reached boxes drawn, 2 none reached yet.</summary>
        public static byte RechargeDrawState(Account account)
        {
            byte state = 2;
            lock (account.Lock)
            {
                for (int i = 0; i < RechargeBoxes.GetLength(0); i++)
                {
                    byte box = BoxState(account, i);
                    if (box == 1)
                    {
                        return 0;
                    }
                    if (box == 0)
                    {
                        state = 1;
                    }
                }
            }
            return state;
        }

        /// <summary>(170,1) one byte: the user's state of the recharge boxes (the hall shows its button unless 2).</summary>
        private void RechargeState(Connection connection, NetPackage package)
        {
            connection.Send(RECHARGE, 1, 0, new byte[] { RechargeDrawState(connection.User) });
        }

        /// <summary>
        /// (170,2) MSG_GP_S_RecharegeInfo: int error 0, the time text [64], the diamonds recharged
        /// this week, the box count, the drawn rewards count, the boxes (RechargeBoxItem 93), the
        /// rewards (RewardItem 12).
        /// </summary>
        private void RechargeInfo(Connection connection, NetPackage package)
        {
            Account account = connection.User;
            List<byte> body = new List<byte>(BitConverter.GetBytes(0));
            byte[] time = new byte[64];
            byte[] text = (byte[])(Array)Field("活动时间:本周至" + DateTimeOffset.FromUnixTimeSeconds(WeekEnd()).LocalDateTime.ToString("yyyy.MM.dd"), 64);
            Array.Copy(text, time, 64);
            body.AddRange(time);
            lock (account.Lock)
            {
                List<RewardItem> rewards = activities.GetOrCreateValue(account).BoxRewards;
                body.AddRange(BitConverter.GetBytes((int)Math.Min(int.MaxValue, account.Recharged)));
                body.AddRange(BitConverter.GetBytes(RechargeBoxes.GetLength(0)));
                body.AddRange(BitConverter.GetBytes(rewards.Count));
                for (int i = 0; i < RechargeBoxes.GetLength(0); i++)
                {
                    RechargeBoxItem box = new RechargeBoxItem();
                    box.iBoxID = RechargeBoxes[i, 0];
                    box.iQulity = RechargeBoxes[i, 1];
                    box.iProgress = RechargeBoxes[i, 2];
                    box.iState = BoxState(account, i);
                    box.szName = (byte[])(Array)Field(RechargeBoxNames[i], 16);
                    box.szIntroduce = (byte[])(Array)Field("金币:" + RechargeBoxes[i, 3], 64);
                    body.AddRange(Tools.HNNetToolKit.Instance.StructToBytes(box));
                }
                foreach (RewardItem reward in rewards)
                {
                    body.AddRange(Tools.HNNetToolKit.Instance.StructToBytes(reward));
                }
            }
            connection.Send(RECHARGE, 2, 0, body.ToArray());
        }

        /// <summary>(170,3) MSG_GP_C_RechargeDrawBox: int box id + RewardReceived; 134 no such box or not reached, 135 drawn already.</summary>
        private void RechargeDraw(Connection connection, NetPackage package)
        {
            int boxID = Read<MSG_GP_C_RechargeDrawBox>(package).iBoxID;
            Account account = connection.User;
            int row = Row(RechargeBoxes, boxID);
            int error = 0;
            List<RewardItem> items = new List<RewardItem>();
            lock (account.Lock)
            {
                byte state = row < 0 ? (byte)2 : BoxState(account, row);
                if (state == 2)
                {
                    error = 134;
                }
                else if (state == 0)
                {
                    error = 135;
                }
                else
                {
                    account.Money += RechargeBoxes[row, 3];
                    items.Add(Gold(RechargeBoxes[row, 3]));
                    activities.GetOrCreateValue(account).BoxesDrawn.Add(boxID);
                    activities.GetOrCreateValue(account).BoxRewards.AddRange(items);
                }
            }
            List<byte> body = new List<byte>(BitConverter.GetBytes(boxID));
            body.AddRange(Received(account, error, items));
            connection.Send(RECHARGE, 3, 0, body.ToArray());
            connection.Send(RECHARGE, 1, 0, new byte[] { RechargeDrawState(account) });
        }
        #endregion

        #region lucky bags
        private static int BagsBought(Account account, int bagID)
        {
            int count;
            activities.GetOrCreateValue(account).BagsBought.TryGetValue(bagID, out count);
            return count;
        }

        /// <summary>(168,1) int count + count MSG_GP_Activity_Good (188 each), with what this user bought of each.</summary>
        private void LuckyBagList(Connection connection, NetPackage package)
        {
            Account account = connection.User;
            List<byte> body = new List<byte>(BitConverter.GetBytes(LuckyBags.GetLength(0)));
            lock (account.Lock)
            {
                for (int i = 0; i < LuckyBags.GetLength(0); i++)
                {
                    RewardsInterface.LuckyBagProtocol.MSG_GP_Activity_Good good = new RewardsInterface.LuckyBagProtocol.MSG_GP_Activity_Good();
                    good.id = LuckyBags[i, 0];
                    good.iconid = LuckyBags[i, 1];
                    good.need_diamond = LuckyBags[i, 2];
                    good.reward_gold = LuckyBags[i, 3];
                    good.topCount = LuckyBags[i, 4];
                    good.currentCount = BagsBought(account, good.id);
                    good.StopTime = WeekEnd();
                    good.name = (byte[])(Array)Field(LuckyBagNames[i], 32);
                    good.detail = (byte[])(Array)Field(LuckyBags[i, 2] + "钻石换" + LuckyBags[i, 3] + "金币", 124);
                    body.AddRange(Tools.HNNetToolKit.Instance.StructToBytes(good));
                }
            }
            connection.Send(LUCKY_BAG, LuckyBagContent.ASS_GP_Activity_GetGoods, 0, body.ToArray());
        }

        /// <summary>(168,2) int bag id, paid in diamonds: RewardReceived; 134 no such bag, 133 bought up, 132 too few diamonds.</summary>
        private void LuckyBagBuy(Connection connection, NetPackage package)
        {
            byte[] data = package.GetData();
            int id = data.Length >= 4 ? BitConverter.ToInt32(data, 0) : 0;
            int row = Row(LuckyBags, id);
            Account account = connection.User;
            int error = 0;
            List<RewardItem> items = new List<RewardItem>();
            lock (account.Lock)
            {
                if (row < 0)
                {
                    error = 134;
                }
                else if (BagsBought(account, id) >= LuckyBags[row, 4])
                {
                    error = 133;
                }
                else if (account.RMB < LuckyBags[row, 2])
                {
                    error = 132;
                }
                else
                {
                    account.RMB -= LuckyBags[row, 2];
                    account.Money += LuckyBags[row, 3];
                    activities.GetOrCreateValue(account).BagsBought[id] = BagsBought(account, id) + 1;
                    items.Add(Gold(LuckyBags[row, 3]));
                }
            }
            connection.Send(LUCKY_BAG, 2, 0, Received(account, error, items));
            if (error == 0)
            {
                LuckyBagList(connection, null);
            }
        }
        #endregion
    }
}
