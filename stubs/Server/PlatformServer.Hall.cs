// Stand-in for the game's servers: the hall features of the platform server (bank, user names),
// answered from what the stand-in holds per user. Ids and structs are HallInterface's.
using System;
using System.Collections.Generic;
using HallInterface;
using Sockets;

namespace ServerStandIn
{
    public partial class PlatformServer
    {
        private const uint BANK = BankContentProtocalID.MDM_GP_BANK;
        private const uint GET_USER = BankContentProtocalID.MDM_GP_GET_USER;

        private void BindHall()
        {
            On(BANK, BankContentProtocalID.ASS_GP_BANK_OPEN, BankOpen);
            On(BANK, BankContentProtocalID.ASS_GP_BANK_SAVE, BankSave);
            On(BANK, BankContentProtocalID.ASS_GP_BANK_GET, BankGet);
            On(BANK, BankContentProtocalID.ASS_GP_BANK_TRANSFER, BankTransfer);
            On(BANK, BankContentProtocalID.ASS_GP_BANKNEW_TRANS_RECORD, BankRecords);
            On(BANK, BankContentProtocalID.ASS_GP_BANK_SET_PASSWORD, BankPassword);
            On(GET_USER, BankContentProtocalID.ASS_GP_GET_USER_NAMEBYID, UserName);
            BindHallMore();
            BindRewards();
            BindActivities();
        }

        partial void BindHallMore();

        partial void BindActivities();

        partial void BindRewards();

        #region bank
        /// <summary>(151,1) the wallet and the bank.</summary>
        private void BankOpen(Connection connection, NetPackage package)
        {
            Account account = connection.User;
            MSG_GP_SC_BankInfo info = new MSG_GP_SC_BankInfo();
            lock (account.Lock)
            {
                info.i64Wallet = account.Money;
                info.i64Bank = account.Bank;
            }
            connection.Send(BANK, BankContentProtocalID.ASS_GP_BANK_OPEN, 0, info);
        }

        /// <summary>(151,2) wallet to bank; 120 for an amount not above 0 or over the wallet.</summary>
        private void BankSave(Connection connection, NetPackage package)
        {
            long money = Read<MSG_GP_S_BANK_SAVE>(package).i64Money;
            Account account = connection.User;
            MSG_GP_SC_BAMK_SAVE answer = new MSG_GP_SC_BAMK_SAVE();
            lock (account.Lock)
            {
                if (money <= 0 || money > account.Money)
                {
                    connection.Send(BANK, BankContentProtocalID.ASS_GP_BANK_SAVE, BankContentProtocalID.ERR_RANK_SAVE_MONEY_INVALIDE_VALUE);
                    return;
                }
                account.Money -= money;
                account.Bank += money;
                answer.i64Money = account.Money;
                answer.i64Bank = account.Bank;
            }
            connection.Send(BANK, BankContentProtocalID.ASS_GP_BANK_SAVE, 0, answer);
        }

        /// <summary>(151,3) bank to wallet with the bank password; 122 wrong password, 121 over the bank.</summary>
        private void BankGet(Connection connection, NetPackage package)
        {
            MSG_GP_S_BANK_GET request = Read<MSG_GP_S_BANK_GET>(package);
            Account account = connection.User;
            MSG_GP_SC_BAMK_GET answer = new MSG_GP_SC_BAMK_GET();
            lock (account.Lock)
            {
                if (!BankPasswordIs(account, Text(request.szMD5Pass)))
                {
                    connection.Send(BANK, BankContentProtocalID.ASS_GP_BANK_GET, BankContentProtocalID.ERR_RANK_GET_MONEY_PAD_ERROR);
                    return;
                }
                if (request.i64Money <= 0 || request.i64Money > account.Bank)
                {
                    connection.Send(BANK, BankContentProtocalID.ASS_GP_BANK_GET, BankContentProtocalID.ERR_RANK_GET_MONEY_NO_ENOUGH_MONEY);
                    return;
                }
                account.Bank -= request.i64Money;
                account.Money += request.i64Money;
                answer.i64Money = account.Money;
                answer.i64Bank = account.Bank;
            }
            connection.Send(BANK, BankContentProtocalID.ASS_GP_BANK_GET, 0, answer);
        }

        /// <summary>
        /// The bank password: set with (151,6); until then it is the login password of an account
        /// that has one the user typed (not a guest's made-up one).
        /// </summary>
        private static bool BankPasswordIs(Account account, string md5)
        {
            string password = account.BankPassword;
            if (string.IsNullOrEmpty(password) && !account.Name.StartsWith("guest") && account.WeiXinID.Length == 0)
            {
                password = account.Password;
            }
            return !string.IsNullOrEmpty(password) && password == md5;
        }

        /// <summary>
        /// (151,4) bank to another user's bank: 113 wrong password, 117 no such user, 115 not above
        /// 0, 116 over the bank. Answered with the amount moved.
        /// </summary>
        private void BankTransfer(Connection connection, NetPackage package)
        {
            MSG_GP_S_BankTransfer request = Read<MSG_GP_S_BankTransfer>(package);
            Account account = connection.User;
            Account dest = world.Accounts.Find(request.DestId);
            uint ass = BankContentProtocalID.ASS_GP_BANK_TRANSFER;
            if (dest == null || dest == account)
            {
                connection.Send(BANK, ass, BankContentProtocalID.ERROR_Trans_Dest_Not);
                return;
            }
            lock (account.Lock)
            {
                if (!BankPasswordIs(account, Text(request.szMD5Pass)))
                {
                    connection.Send(BANK, ass, BankContentProtocalID.ERROR_USER_BANK_PASSWORD);
                    return;
                }
                if (request.i64Money <= 0)
                {
                    MSG_GP_SC_BankTransfer_Less less = new MSG_GP_SC_BankTransfer_Less();
                    less.i64Money = 1;
                    connection.Send(BANK, ass, BankContentProtocalID.ERROR_USER_Trans_Less, less);
                    return;
                }
                if (request.i64Money > account.Bank)
                {
                    connection.Send(BANK, ass, BankContentProtocalID.ERROR_USER_Bank_Number_lack);
                    return;
                }
                account.Bank -= request.i64Money;
            }
            lock (dest.Lock)
            {
                dest.Bank += request.i64Money;
            }
            Transfer transfer = new Transfer();
            transfer.From = account;
            transfer.To = dest;
            transfer.Money = request.i64Money;
            transfer.Time = DateTime.Now;
            lock (account.Lock)
            {
                account.Transfers.Add(transfer);
            }
            lock (dest.Lock)
            {
                dest.Transfers.Add(transfer);
            }
            MSG_GP_SC_BankTransfer answer = new MSG_GP_SC_BankTransfer();
            answer.i64TranMoney = request.i64Money;
            answer.i64ActualTransfer = request.i64Money;
            connection.Send(BANK, ass, 0, answer);
        }

        /// <summary>(151,7) page dwCount (from 0, 6 a page as the bank shows them) of the user's transfers, newest first: HandleCode 9 each, 10 when none.</summary>
        private void BankRecords(Connection connection, NetPackage package)
        {
            MSG_GP_S_BankTranRecordReq request = Read<MSG_GP_S_BankTranRecordReq>(package);
            Account account = connection.User;
            List<Transfer> transfers;
            lock (account.Lock)
            {
                transfers = new List<Transfer>(account.Transfers);
            }
            transfers.Reverse();
            int first = request.dwCount * 6;
            int count = Math.Max(Math.Min(6, transfers.Count - first), 0);
            uint ass = BankContentProtocalID.ASS_GP_BANKNEW_TRANS_RECORD;
            if (count == 0)
            {
                connection.Send(BANK, ass, LIST_FINISH);
                return;
            }
            for (int i = 0; i < count; i++)
            {
                Transfer transfer = transfers[first + i];
                NEWMSG_GP_SC_BankTranRecord record = new NEWMSG_GP_SC_BankTranRecord();
                record.byCount = (byte)i;
                record.totalCount = transfers.Count;
                record.Page = request.dwCount;
                record.dwUserID = (uint)transfer.From.UserID;
                record.destUserID = (uint)transfer.To.UserID;
                record.szSrcName = Field(transfer.From.NickName, 64);
                record.szDestName = Field(transfer.To.NickName, 64);
                record.i64ActualTransfer = transfer.Money;
                record.DateTime = new DateTimeOffset(transfer.Time).ToUnixTimeSeconds();
                connection.Send(BANK, ass, LIST_PART, record);
            }
        }

        /// <summary>(151,6) old and new bank password; 138 when the old one is wrong.</summary>
        private void BankPassword(Connection connection, NetPackage package)
        {
            MSG_GP_S_BANK_MD5PASS request = Read<MSG_GP_S_BANK_MD5PASS>(package);
            Account account = connection.User;
            uint ass = BankContentProtocalID.ASS_GP_BANK_SET_PASSWORD;
            lock (account.Lock)
            {
                bool unset = string.IsNullOrEmpty(account.BankPassword) && (account.Name.StartsWith("guest") || account.WeiXinID.Length > 0);
                if (!unset && !BankPasswordIs(account, Text(request.szOldMD5Pass)))
                {
                    connection.Send(BANK, ass, BankContentProtocalID.ERR_GP_BANK_Old_PWD_ERROR);
                    return;
                }
                account.BankPassword = Text(request.szNewMD5Pass);
            }
            MSG_GP_SC_BANK_MD5PASS answer = new MSG_GP_SC_BANK_MD5PASS();
            connection.Send(BANK, ass, 0, answer);
        }

        /// <summary>(154,1) a user's nickname by id (before a transfer); HandleCode 1 when there is none.</summary>
        private void UserName(Connection connection, NetPackage package)
        {
            int userID = Read<MSG_GP_CS_GETUserName>(package).dwUserID;
            Account account = world.Accounts.Find(userID);
            if (account == null)
            {
                connection.Send(GET_USER, BankContentProtocalID.ASS_GP_GET_USER_NAMEBYID, 1);
                return;
            }
            MSG_GP_SC_UserName answer = new MSG_GP_SC_UserName();
            answer.dwUserID = account.UserID;
            answer.nickName = Field(account.NickName, 32);
            connection.Send(GET_USER, BankContentProtocalID.ASS_GP_GET_USER_NAMEBYID, 0, answer);
        }
        #endregion
    }
}
