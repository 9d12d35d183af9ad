// Stand-in for the game's servers: the accounts, kept in memory (guest and register create one,
// login checks the password; money and bank are kept per user).
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

namespace ServerStandIn
{
    public class Account
    {
        public int UserID;
        /// <summary>The login name (szName).</summary>
        public string Name;
        /// <summary>What the client sends as szMD5Pass at login.</summary>
        public string Password;
        public string NickName;
        public string Phone = "";
        public string HardID = "";
        public string WeiXinID = "";
        public string SignText = "";
        public byte Boy = 1;
        public uint LogoID;
        public long Money;
        public long Bank;
        public long RMB;
        /// <summary>The bank password as the client sends it (MD5); empty: the login password.</summary>
        public string BankPassword = "";
        public string SessionCode = "";
        public bool NickNameSet;
        public int MemberValue;
        public long MemberEndTime;
        /// <summary>The day of the last sign-in (the wheel), and how many days in a row.</summary>
        public DateTime LastSign = DateTime.MinValue;
        public int SignDays;
        /// <summary>Money won in games (the profit rank).</summary>
        public long Won;
        /// <summary>Diamonds recharged this week (the recharge boxes): pay answers unpaid, so nothing raises it.</summary>
        public long Recharged;
        public List<Mail> Mails = new List<Mail>();
        public bool NoviceCardUsed;
        /// <summary>The tasks whose reward was taken, and on which day (tasks are daily).</summary>
        public HashSet<int> TasksTaken = new HashSet<int>();
        public DateTime TasksDay = DateTime.Today;
        /// <summary>The 7-day login rewards taken so far, and the day of the last one.</summary>
        public int SevenDaysTaken;
        public DateTime SevenDaysLast = DateTime.MinValue;
        /// <summary>Bank transfers from and to this user, newest last.</summary>
        public List<Transfer> Transfers = new List<Transfer>();
        /// <summary>The platform connection the user is logged in on.</summary>
        public Connection Hall;
        public object Lock = new object();
    }

    public class Mail
    {
        public int MailID;
        public string Title;
        public string Content;
        public long Gold;
        public DateTime Time;
        public bool Received;
    }

    public class Transfer
    {
        public Account From;
        public Account To;
        public long Money;
        public DateTime Time;
    }

    public class Accounts
    {
        private readonly Dictionary<string, Account> byName = new Dictionary<string, Account>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<int, Account> byID = new Dictionary<int, Account>();
        private readonly Settings settings;
        private int nextID = 10001;

        public Accounts(Settings settings)
        {
            this.settings = settings;
        }

        public Account Find(string name)
        {
            lock (byName)
            {
                Account account;
                byName.TryGetValue(name ?? "", out account);
                return account;
            }
        }

        public Account Find(int userID)
        {
            lock (byName)
            {
                Account account;
                byID.TryGetValue(userID, out account);
                return account;
            }
        }

        public Account FindByPhone(string phone)
        {
            lock (byName)
            {
                foreach (Account account in byID.Values)
                {
                    if (!string.IsNullOrEmpty(phone) && account.Phone == phone)
                    {
                        return account;
                    }
                }
                return null;
            }
        }

        public Account FindByHardID(string hardID)
        {
            lock (byName)
            {
                foreach (Account account in byID.Values)
                {
                    if (!string.IsNullOrEmpty(hardID) && account.HardID == hardID && account.Name.StartsWith("guest"))
                    {
                        return account;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Creates an account; null when the name is taken.
        /// </summary>
        public Account Create(string name, string password, string nickName)
        {
            lock (byName)
            {
                if (byName.ContainsKey(name))
                {
                    return null;
                }
                Account account = new Account();
                account.UserID = nextID++;
                account.Name = name;
                account.Password = password;
                account.NickName = string.IsNullOrEmpty(nickName) ? "player" + account.UserID : nickName;
                account.Money = settings.StartMoney;
                Mail welcome = new Mail();
                welcome.MailID = 1;
                welcome.Title = "欢迎";
                welcome.Content = "欢迎来到游戏大厅";
                welcome.Gold = settings.StartMoney / 10;
                welcome.Time = DateTime.Now;
                account.Mails.Add(welcome);
                byName.Add(name, account);
                byID.Add(account.UserID, account);
                return account;
            }
        }

        /// <summary>
        /// A guest: one account a device, its name and password made here.
        /// </summary>
        public Account CreateGuest(string hardID)
        {
            Account account = FindByHardID(hardID);
            if (account != null)
            {
                return account;
            }
            lock (byName)
            {
                string name = "guest" + nextID;
                account = Create(name, NewSecret(8), "guest" + nextID);
                account.HardID = hardID;
                return account;
            }
        }

        public List<Account> All()
        {
            lock (byName)
            {
                return new List<Account>(byID.Values);
            }
        }

        public static string NewSecret(int length)
        {
            const string letters = "abcdefghijkmnpqrstuvwxyz23456789";
            byte[] bytes = RandomNumberGenerator.GetBytes(length);
            StringBuilder builder = new StringBuilder();
            foreach (byte b in bytes)
            {
                builder.Append(letters[b % letters.Length]);
            }
            return builder.ToString();
        }
    }
}
