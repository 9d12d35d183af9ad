// Stand-in for the game's servers: the shop, the sign-in wheel, the rank, the user's profile,
// notices, mail and red points of the platform server, answered from HallData and what the
// stand-in holds per user. Ids and structs are HallInterface's and ClientPlat's.
using System;
using System.Collections.Generic;
using HallInterface;
using Sockets;
using Tools;

namespace ServerStandIn
{
    public partial class PlatformServer
    {
        private const uint SHOP = 161;
        private const uint SIGN = 160;
        private const uint RED_POINT = 164;
        private const uint USER_INFO = UserInfoProtocalID.MDM_GP_USERINFO;
        private const uint MAIL = (uint)MsgGPR.Login_Mode_Mail;

        partial void BindHallMore()
        {
            On(SHOP, 1, DiamondList);
            On(SHOP, 2, GoldExchangeList);
            On(SHOP, 3, GoldExchange);
            On(SHOP, 4, MemberCardList);
            On(SHOP, 5, BuyMemberCard);
            On(SIGN, (uint)SIGN_CHECK.ASS_GP_SIGN_CHECK, SignCheck);
            On(SIGN, 2, SignDo);
            On(RED_POINT, 1, RedPoints);
            On(RankProtocalID.MDM_GP_PAIHANGBANG, RankProtocalID.ASS_GP_PAIHANGBANG_EX, WealthRank);
            On(RankProtocalID.MDM_GP_PAIHANGBANG, RankProtocalID.ASS_GP_USER_WIN_RANKING, WinRank);
            On(GET_USER, BankContentProtocalID.ASS_GP_GET_USER_BYID, UserCard);
            On(USER_INFO, UserInfoProtocalID.ASS_GP_MODIFY_USER_NAME, ModifyName);
            On(USER_INFO, UserInfoProtocalID.ASS_GP_MODIFY_PHONE, BindPhone);
            On(USER_INFO, UserInfoProtocalID.ASS_GP_MODIFY_DOC, ModifySign);
            On(USER_INFO, UserInfoProtocalID.ASS_GP_MODIFY_HEAD_IMG, ModifyLogo);
            On(ActiveProtocalID.MDM_GP_GAME_Notice, ActiveProtocalID.ASS_GP_Notice_List, Notices);
            On(MAIL, (uint)MsgGPR_Sub.Sub_GP_C_MAILENTITY, MailList);
            On(MAIL, (uint)MsgGPR_Sub.Sub_GP_C_MAIL_AWARD, MailAward);
        }

        #region shop
        /// <summary>(161,1) the diamond goods, HandleCode 9 each, then 10.</summary>
        private void DiamondList(Connection connection, NetPackage package)
        {
            string config = Text(Read<MSG_GP_GET_PayConfig>(package).szConfig);
            for (int i = 0; i < HallData.DiamondGoods.GetLength(0); i++)
            {
                MSG_SC_DiamondInfo item = new MSG_SC_DiamondInfo();
                item.ID = HallData.DiamondGoods[i, 0];
                item.PayRMB = HallData.DiamondGoods[i, 1];
                item.DiamendNum = HallData.DiamondGoods[i, 2];
                item.Remark = Field(item.DiamendNum + "钻石", 64);
                item.GameType = Field(config, 64);
                item.ICON = i;
                connection.Send(SHOP, 1, LIST_PART, item);
            }
            connection.Send(SHOP, 1, LIST_FINISH);
        }

        /// <summary>(161,2) gold for diamonds, HandleCode 9 each, then 10.</summary>
        private void GoldExchangeList(Connection connection, NetPackage package)
        {
            for (int i = 0; i < HallData.GoldExchange.GetLength(0); i++)
            {
                MSG_GP_MoneyExchage_List item = new MSG_GP_MoneyExchage_List(HallData.GoldExchange[i, 0], HallData.GoldExchange[i, 1], 0, HallData.GoldExchange[i, 2], (byte)i, 0);
                connection.Send(SHOP, 2, LIST_PART, item);
            }
            connection.Send(SHOP, 2, LIST_FINISH);
        }

        /// <summary>(161,3) userId, itemId: diamonds to gold; 131 unknown item, 132 too few diamonds.</summary>
        private void GoldExchange(Connection connection, NetPackage package)
        {
            byte[] data = package.GetData();
            int itemID = data.Length >= 8 ? BitConverter.ToInt32(data, 4) : 0;
            int row = Row(HallData.GoldExchange, itemID);
            if (row < 0)
            {
                connection.Send(SHOP, 3, 131);
                return;
            }
            Account account = connection.User;
            MSG_GP_MoneyExchage_Succeed answer = new MSG_GP_MoneyExchage_Succeed();
            lock (account.Lock)
            {
                if (account.RMB < HallData.GoldExchange[row, 1])
                {
                    connection.Send(SHOP, 3, 132);
                    return;
                }
                account.RMB -= HallData.GoldExchange[row, 1];
                account.Money += HallData.GoldExchange[row, 2];
                answer.iUserMoney = account.Money;
                answer.iUserDiamond = account.RMB;
                answer.iExchangedMoney = HallData.GoldExchange[row, 2];
            }
            connection.Send(SHOP, 3, 0, answer);
        }

        /// <summary>(161,4) the VIP cards, HandleCode 9 each, then 10.</summary>
        private void MemberCardList(Connection connection, NetPackage package)
        {
            Account account = connection.User;
            for (int i = 0; i < HallData.MemberCards.GetLength(0); i++)
            {
                MSG_GP_S_MemberCard_Item item = new MSG_GP_S_MemberCard_Item();
                item.id = HallData.MemberCards[i, 0];
                item.szTitle = Field(HallData.MemberCardTitles[i], 16);
                item.szContent = Field("{\"array\":{\"1\":\"" + HallData.MemberCards[i, 1] + "天\"}}", 256);
                item.effectiveTime = 0;
                item.srcValue = HallData.MemberCards[i, 2];
                item.curValue = HallData.MemberCards[i, 2];
                item.buyValue = HallData.MemberCards[i, 2];
                item.diffTime = HallData.MemberCards[i, 1];
                lock (account.Lock)
                {
                    bool have = (account.MemberValue & HallData.MemberCards[i, 3]) != 0 && account.MemberEndTime > Now();
                    item.isHave = (sbyte)(have ? 1 : 0);
                    item.endTime = have ? account.MemberEndTime : 0;
                }
                connection.Send(SHOP, 4, LIST_PART, item);
            }
            connection.Send(SHOP, 4, LIST_FINISH);
        }

        /// <summary>(161,5) int card id, paid in diamonds; HandleCode 132 too few diamonds, 130 unknown card (the body always goes with it).</summary>
        private void BuyMemberCard(Connection connection, NetPackage package)
        {
            byte[] data = package.GetData();
            int id = data.Length >= 4 ? BitConverter.ToInt32(data, 0) : 0;
            int row = Row(HallData.MemberCards, id);
            Account account = connection.User;
            MSG_GP_S_MemberCard_Recieve answer = new MSG_GP_S_MemberCard_Recieve();
            uint code = 0;
            lock (account.Lock)
            {
                if (row < 0)
                {
                    code = 130;
                }
                else if (account.RMB < HallData.MemberCards[row, 2])
                {
                    code = 132;
                }
                else
                {
                    account.RMB -= HallData.MemberCards[row, 2];
                    account.MemberValue |= HallData.MemberCards[row, 3];
                    account.MemberEndTime = Math.Max(account.MemberEndTime, Now()) + HallData.MemberCards[row, 1] * 86400L;
                    answer.szTitle = Field(HallData.MemberCardTitles[row], 16);
                }
                answer.vipValue = account.MemberValue;
                answer.iUserRmb = account.RMB;
            }
            connection.Send(SHOP, 5, code, answer);
        }

        private static int Row(int[,] table, int id)
        {
            for (int i = 0; i < table.GetLength(0); i++)
            {
                if (table[i, 0] == id)
                {
                    return i;
                }
            }
            return -1;
        }

        private static long Now()
        {
            return DateTimeOffset.Now.ToUnixTimeSeconds();
        }
        #endregion

        #region sign-in wheel
        /// <summary>(160,1) answered (HandleCode 0, the wheel's prizes) only when the user has not signed today.</summary>
        private void SignCheck(Connection connection, NetPackage package)
        {
            Account account = connection.User;
            ClientPlat.MSG_GP_S_SIGN_CHECK_RESULT answer = new ClientPlat.MSG_GP_S_SIGN_CHECK_RESULT();
            lock (account.Lock)
            {
                if (account.LastSign.Date == DateTime.Today)
                {
                    connection.Send(SIGN, (uint)SIGN_CHECK.ASS_GP_SIGN_CHECK, 1);
                    return;
                }
                answer.byCountDay = (byte)account.SignDays;
            }
            answer.iRs = 0;
            answer.money = (int[])HallData.SignPrizes.Clone();
            connection.Send(SIGN, (uint)SIGN_CHECK.ASS_GP_SIGN_CHECK, (uint)SIGN_CHECK.ASS_GP_SIGN_CHECK_RESULT, answer);
        }

        /// <summary>(160,2) spins the wheel: a prize drawn and paid; HandleCode 127 when signed today.</summary>
        private void SignDo(Connection connection, NetPackage package)
        {
            Account account = connection.User;
            ClientPlat.MSG_GP_S_SIGN_DO_RESULT answer = new ClientPlat.MSG_GP_S_SIGN_DO_RESULT();
            lock (account.Lock)
            {
                if (account.LastSign.Date == DateTime.Today)
                {
                    connection.Send(SIGN, 2, 127);
                    return;
                }
                account.SignDays = account.LastSign.Date == DateTime.Today.AddDays(-1) ? account.SignDays + 1 : 1;
                account.LastSign = DateTime.Now;
                answer.iMoneyIndex = Random.Shared.Next(HallData.SignPrizes.Length);
                answer.iGetMoney = HallData.SignPrizes[answer.iMoneyIndex];
                account.Money += answer.iGetMoney;
            }
            connection.Send(SIGN, 2, 0, answer);
        }
        #endregion

        #region red points
        /// <summary>(164,1) the red points: mail with an unclaimed reward, the wheel not spun today.</summary>
        private void RedPoints(Connection connection, NetPackage package)
        {
            Account account = connection.User;
            MSG_GP_S_Check_Red_MSG answer = new MSG_GP_S_Check_Red_MSG();
            answer.iSign = new int[10];
            answer.isRed = new sbyte[10];
            lock (account.Lock)
            {
                answer.iSign[0] = (int)RedPointEnum.MailRedPoint;
                answer.isRed[0] = (sbyte)(account.Mails.Exists(m => !m.Received) ? 1 : 0);
                answer.iSign[1] = (int)RedPointEnum.ActivityRedPoint;
                answer.isRed[1] = (sbyte)(account.LastSign.Date != DateTime.Today ? 1 : 0);
            }
            connection.Send(RED_POINT, 1, 0, answer);
        }
        #endregion

        #region rank and user card
        /// <summary>(157,1) the richest users (wallet + bank), at most count: HandleCode 9 each, then 10.</summary>
        private void WealthRank(Connection connection, NetPackage package)
        {
            Rank(connection, package, RankProtocalID.ASS_GP_PAIHANGBANG_EX, a => a.Money + a.Bank);
        }

        /// <summary>(157,2) the users who won most in games.</summary>
        private void WinRank(Connection connection, NetPackage package)
        {
            Rank(connection, package, RankProtocalID.ASS_GP_USER_WIN_RANKING, a => a.Won);
        }

        private void Rank(Connection connection, NetPackage package, uint ass, Func<Account, long> value)
        {
            int count = Read<MSG_GP_PaiHangBang_In>(package).count;
            List<Account> accounts = world.Accounts.All();
            accounts.Sort((a, b) => value(b).CompareTo(value(a)));
            for (int i = 0; i < accounts.Count && i < count; i++)
            {
                Account account = accounts[i];
                MSG_GP_MoneyPaiHangBang_Item_Ex item = new MSG_GP_MoneyPaiHangBang_Item_Ex();
                lock (account.Lock)
                {
                    item.nickName = Field(account.NickName, 32);
                    item.iUserID = account.UserID;
                    item.iLogoID = (int)account.LogoID;
                    item.i64Money = value(account);
                    item.signTxt = Field(account.SignText, 50);
                }
                connection.Send(RankProtocalID.MDM_GP_PAIHANGBANG, ass, LIST_PART, item);
            }
            connection.Send(RankProtocalID.MDM_GP_PAIHANGBANG, ass, LIST_FINISH);
        }

        /// <summary>(154,2) another user's card; HandleCode 1 when there is no such user.</summary>
        private void UserCard(Connection connection, NetPackage package)
        {
            Account account = world.Accounts.Find(Read<MSG_GP_CS_GetUserInfo>(package).userID);
            if (account == null)
            {
                connection.Send(GET_USER, BankContentProtocalID.ASS_GP_GET_USER_BYID, 1);
                return;
            }
            MSG_GP_SC_UserInfo answer = new MSG_GP_SC_UserInfo();
            lock (account.Lock)
            {
                answer.uerID = account.UserID;
                answer.logoID = (int)account.LogoID;
                answer.nickName = Field(account.NickName, 32);
                answer.signText = Field(account.SignText, 50);
                answer.money = account.Money;
            }
            connection.Send(GET_USER, BankContentProtocalID.ASS_GP_GET_USER_BYID, 0, answer);
        }
        #endregion

        #region profile
        /// <summary>(159,1) a new nickname, once: 128 already renamed, 137 taken by another user; the name echoed on success.</summary>
        private void ModifyName(Connection connection, NetPackage package)
        {
            MSG_GP_CS_ModifyName request = Read<MSG_GP_CS_ModifyName>(package);
            string name = Text(request.nickName).Trim();
            Account account = connection.User;
            uint ass = UserInfoProtocalID.ASS_GP_MODIFY_USER_NAME;
            if (name.Length == 0)
            {
                connection.Send(USER_INFO, ass, UserInfoProtocalID.ERR_GP_bad_char);
                return;
            }
            if (world.Accounts.All().Exists(a => a != account && a.NickName == name))
            {
                connection.Send(USER_INFO, ass, UserInfoProtocalID.ERR_GP_User_Name_Repeat);
                return;
            }
            lock (account.Lock)
            {
                if (account.NickNameSet)
                {
                    connection.Send(USER_INFO, ass, UserInfoProtocalID.ERR_USER_MODIFY_NAME);
                    return;
                }
                account.NickName = name;
                account.NickNameSet = true;
            }
            request.nickName = Field(name, 32);
            connection.Send(USER_INFO, ass, 0, request);
        }

        /// <summary>(159,2) bind a phone with the SMS code sent to it: 109 wrong code, 129 phone used by another account.</summary>
        private void BindPhone(Connection connection, NetPackage package)
        {
            MSG_GP_CS_BindPhone request = Read<MSG_GP_CS_BindPhone>(package);
            string phone = Text(request.szMobileNo);
            Account account = connection.User;
            uint ass = UserInfoProtocalID.ASS_GP_MODIFY_PHONE;
            if (!world.Sms.Check(phone, request.dwTestCode.ToString()))
            {
                connection.Send(USER_INFO, ass, UserInfoProtocalID.ERROR_PHONE_TEST_CODE_ERROR);
                return;
            }
            Account other = world.Accounts.FindByPhone(phone);
            if (other != null && other != account)
            {
                connection.Send(USER_INFO, ass, UserInfoProtocalID.ERROR_PHONE_USE);
                return;
            }
            lock (account.Lock)
            {
                account.Phone = phone;
            }
            connection.Send(USER_INFO, ass, 0, request);
        }

        /// <summary>(159,3) the signature text, echoed.</summary>
        private void ModifySign(Connection connection, NetPackage package)
        {
            MSG_GP_CS_ModifySignText request = Read<MSG_GP_CS_ModifySignText>(package);
            lock (connection.User.Lock)
            {
                connection.User.SignText = Text(request.signTxt);
            }
            connection.Send(USER_INFO, UserInfoProtocalID.ASS_GP_MODIFY_DOC, 0, request);
        }

        /// <summary>(159,4) the avatar id, echoed.</summary>
        private void ModifyLogo(Connection connection, NetPackage package)
        {
            MSG_GP_CS_ModifyLogoID request = Read<MSG_GP_CS_ModifyLogoID>(package);
            lock (connection.User.Lock)
            {
                connection.User.LogoID = (uint)request.iLogoID;
            }
            connection.Send(USER_INFO, UserInfoProtocalID.ASS_GP_MODIFY_HEAD_IMG, 0, request);
        }
        #endregion

        #region notices and mail
        /// <summary>(165,1) the notices the stand-in holds, HandleCode 9 each, then 10.</summary>
        private void Notices(Connection connection, NetPackage package)
        {
            foreach (string notice in world.Notices)
            {
                MSG_GP_S_Notice_Item item = new MSG_GP_S_Notice_Item();
                item.szTitle = Field("公告", 20);
                item.szContent = Field(notice, 2048);
                connection.Send(ActiveProtocalID.MDM_GP_GAME_Notice, ActiveProtocalID.ASS_GP_Notice_List, LIST_PART, item);
            }
            connection.Send(ActiveProtocalID.MDM_GP_GAME_Notice, ActiveProtocalID.ASS_GP_Notice_List, LIST_FINISH);
        }

        /// <summary>(158,1) the user's mails, HandleCode 9 each, then 10.</summary>
        private void MailList(Connection connection, NetPackage package)
        {
            Account account = connection.User;
            List<Mail> mails;
            lock (account.Lock)
            {
                mails = new List<Mail>(account.Mails);
            }
            uint ass = (uint)MsgGPR_Sub.Sub_GP_S_MAILENTITY;
            foreach (Mail mail in mails)
            {
                MSG_SC_MailEntity item = new MSG_SC_MailEntity();
                item.mailId = mail.MailID;
                item.title = Field(mail.Title, 48);
                item.content = Field(mail.Content, 100);
                item.rewardItemId1 = mail.Gold > 0 ? HallUI.CurrencyItem.kGold : 0;
                item.rewardItemCount1 = (int)mail.Gold;
                item.hasRead = mail.Received ? 1 : 0;
                item.time = new DateTimeOffset(mail.Time).ToUnixTimeSeconds();
                connection.Send(MAIL, ass, (uint)MSG_GPR_S_MAIL.MDM_GP_S_MAILENTITY, item);
            }
            connection.Send(MAIL, ass, (uint)MSG_GPR_S_MAIL.MDM_GP_S_MAILCOUNT);
        }

        /// <summary>(158,2) int mail id: its gold paid; HandleCode 1 already received, 2 no such mail.</summary>
        private void MailAward(Connection connection, NetPackage package)
        {
            byte[] data = package.GetData();
            int mailID = data.Length >= 4 ? BitConverter.ToInt32(data, 0) : 0;
            Account account = connection.User;
            uint ass = (uint)MsgGPR_Sub.Sub_GP_S_MAIL_AWARD;
            MSG_SC_MailReward answer = new MSG_SC_MailReward();
            lock (account.Lock)
            {
                Mail mail = account.Mails.Find(m => m.MailID == mailID);
                if (mail == null)
                {
                    connection.Send(MAIL, ass, (uint)MSG_GPRM_MAIL.MAIL_ERR_NOTEXIST);
                    return;
                }
                if (mail.Received)
                {
                    connection.Send(MAIL, ass, (uint)MSG_GPRM_MAIL.MAIL_ERR_ISRECEIVED);
                    return;
                }
                mail.Received = true;
                account.Money += mail.Gold;
                answer.mailId = mail.MailID;
                answer.gold = account.Money;
                answer.diamond = account.RMB;
                answer.itemId1 = mail.Gold > 0 ? HallUI.CurrencyItem.kGold : 0;
                answer.count1 = (int)mail.Gold;
            }
            connection.Send(MAIL, ass, 0, answer);
            PushSync(connection);
        }
        #endregion
    }
}
