/*
 * Runs each hall feature from a fresh login: EnterHall signs in and finds the account in
 * Player.World by the nickname the hall shows, then each test clicks UI paths and checks both the
 * screen and that account. Gone, Confirm and OpenBank wait on the screen by polling Look with
 * 0.25-second waits, and Sync pushes a money sync after a test has set an account's values
 * directly. Accounts, notices and rank lists live in the shared Player.World for the whole run, so
 * tests take their own start values (gold = user.Money) and check the change.
 */
using System.Linq;
using ServerStandIn;
using Xunit;

namespace Games.Tests
{
    /// <summary>The hall's features, each run from the start: log in, open the screen, act, read the result.</summary>
    public class HallTests
    {
        /// <summary>
        /// Grid, Gold and the bottom-banner paths hang under the hall view; Bank, Shop, User and
        /// Exchange sit under FixedRoot, and Box, Pop and Reward under PopupRoot.
        /// </summary>
        const string Hall = "UIRoot/NormalRoot/HallInterface.HallView";
        const string Grid = Hall + "/Main/Bottom/BottomBannerRoot/BottomBanner/ButtonBanner/Grid/";
        const string Box = "UIRoot/PopupRoot/MessageBox/Panel/";
        /// <summary>
        /// Pop is the text of a passing message; tests wait on it for refusals and then call Gone,
        /// so the next wait on Pop does not match the old message.
        /// </summary>
        const string Pop = "UIRoot/PopupRoot/PopMessageView/Template(Clone)/Text";
        const string Bank = "UIRoot/FixedRoot/HallInterface.BankView/";
        const string Shop = "UIRoot/FixedRoot/HallInterface.ShopView/";
        const string User = "UIRoot/FixedRoot/HallInterface.UserView/";
        const string Exchange = "UIRoot/FixedRoot/HallInterface.ExchangeView/";
        /// <summary>
        /// Reward is the reward popup's text, which shows "x" and the amount as a money string, for
        /// example x1万 for 10000 or x6.6万 for 66000.
        /// </summary>
        const string Reward = "UIRoot/PopupRoot/CellInteraction.PopReward/item/Text";
        const string Gold = Hall + "/Main/Top/UserInfoRoot/UserInfo/TokenInfoRoot/TokenInfo/Gold/Text";

        /// <summary>Logs in (WeChat sign-in stand-in) and answers the user's account in the stand-in.</summary>
        static Account EnterHall(Player player)
        {
            Assert.True(player.Until("UIRoot/NormalRoot/UserInterface.LoginView/LoginMainUI/Root/Button_Weixin"), player.Log.ToString());
            player.Click("UIRoot/NormalRoot/UserInterface.LoginView/LoginMainUI/Root/Button_Weixin");
            var name = Hall + "/Main/Top/UserInfoRoot/UserInfo/UserName";
            // Waiting for a quote in the name's Look output means some text is shown, since Look
            // puts an object's text in quotes.
            Assert.True(player.Until(name, "\""), player.Log.ToString());
            // Split('"')[1] takes the text between the first pair of quotes, that is, the nickname
            // itself.
            var shown = player.Look(name).Split('"')[1];
            // The login's passing message is waited out so that later waits on Pop see only
            // messages caused by the test.
            Gone(player, Pop);
            // Single throws unless exactly one account holds the shown nickname, so nicknames must
            // stay unique across every account the run creates.
            return Player.World.Accounts.All().Single(a => a.NickName == shown);
        }

        /// <summary>Runs frames until the object at PATH is gone or inactive (e.g. a passing message).</summary>
        static void Gone(Player player, string path)
        {
            // The cap is 40 × 0.25 = 10 seconds; a missing object (Look gives null) and an
            // inactive one both count as gone.
            for (var t = 0; t < 40; t++)
            {
                var seen = player.Look(path);
                if (seen == null || seen.Contains("(inactive)")) return;
                player.Do("wait 0.25");
            }
            // Assert.Fail ends the test with the path and the whole log when the object is still
            // active after the cap.
            Assert.Fail(path + " stays\n" + player.Log);
        }

        /// <summary>Waits for the message box to show text, then presses its OK button.</summary>
        static void Confirm(Player player, string text)
        {
            Assert.True(player.Until(Box + "Content", text), player.Log.ToString());
            player.Click(Box + "ButtonSure");
            // The short wait lets the click take effect before the caller acts again, since two
            // Confirm calls in a row read the same Box path.
            player.Do("wait 0.1");
        }

        /// <summary>The stand-in tells the client the user's money now (171,1), as it does after moving it.</summary>
        static void Sync(Account user)
        {
            // Sends on the account's hall connection, so it works only while the user is logged in
            // to the hall (user.Hall set).
            user.Hall.Send((uint)Protocol.MainType.MDM_GP_USER_SERVICE, (uint)Protocol.UserServiceCode.MDM_GP_DATA_SYNC, 0, PlatformServer.SyncData(user));
        }

        static string Md5(string text)
        {
            // Bank passwords on the account are stored through this same client MD5 helper; a test
            // that sets BankPassword directly can then use the plain password in the bank's input
            // fields.
            return Tools.HNEnctryptTools.MD5Encrypt(text);
        }

        static void OpenBank(Player player, string tab)
        {
            player.Click(Grid + "ButtonBank");
            // Gone returns at once when the path is absent, so this only holds back the tab click
            // while the deposit tab's DeselectShow marker is active.
            Gone(player, Bank + "LeftPanel/Grid/ButtonDeposit/DeselectShow");
            player.Click(Bank + "LeftPanel/Grid/" + tab + "/ActiveArea");
        }

        [Fact]
        public void BankDepositsSetsItsPasswordAndWithdraws()
        {
            using var player = new Player();
            var user = EnterHall(player);
            OpenBank(player, "ButtonDeposit");
            // A fresh account's bank shows 0 before the deposit.
            Assert.True(player.Until(Bank + "RightPanel/DepositPanel/BankMoney/GlodCount", "\"0\""));
            player.Type(Bank + "RightPanel/DepositPanel/GoldInput", "5000");
            player.Click(Bank + "RightPanel/DepositPanel/ButtonSure");
            Confirm(player, "确定存入5000金币吗？");
            Confirm(player, "存款成功!");
            // The deposit moves 5000 into the account's Bank field on the server side.
            Assert.Equal(5000, user.Bank);

            player.Click(Bank + "LeftPanel/Grid/ButtonChangePsw/ActiveArea");
            player.Type(Bank + "RightPanel/ChangePswPanel/OldPswInput", "none");
            player.Type(Bank + "RightPanel/ChangePswPanel/NewPswInput", "bank12");
            player.Type(Bank + "RightPanel/ChangePswPanel/NewPswAgainInput", "bank12");
            player.Click(Bank + "RightPanel/ChangePswPanel/ButtonSure");
            Confirm(player, "确定要修改密码吗？");
            Confirm(player, "修改密码成功!");

            player.Click(Bank + "LeftPanel/Grid/ButtonDraw/ActiveArea");
            player.Type(Bank + "RightPanel/DrawPanel/GoldInput", "2000");
            player.Type(Bank + "RightPanel/DrawPanel/PswInput", "bank12");
            player.Click(Bank + "RightPanel/DrawPanel/ButtonSure");
            Confirm(player, "确定取出2000金币吗？");
            Confirm(player, "取款成功!");
            // 5000 deposited minus 2000 withdrawn leaves 3000, both on screen and in the account.
            Assert.True(player.Until(Bank + "RightPanel/DrawPanel/BankMoney/GlodCount", "\"3000\""));
            Assert.Equal(3000, user.Bank);
        }

        [Fact]
        public void BankRefusesAWithdrawOverItsBalanceOrWithAWrongPassword()
        {
            using var player = new Player();
            var user = EnterHall(player);
            // Bank and its hashed password are set on the account before the bank opens, so the
            // view's first read shows 1000.
            user.Bank = 1000;
            user.BankPassword = Md5("bank12");
            OpenBank(player, "ButtonDraw");
            Assert.True(player.Until(Bank + "RightPanel/DrawPanel/BankMoney/GlodCount", "\"1000\""));
            player.Type(Bank + "RightPanel/DrawPanel/GoldInput", "2000");
            player.Type(Bank + "RightPanel/DrawPanel/PswInput", "bank12");
            player.Click(Bank + "RightPanel/DrawPanel/ButtonSure");
            // 2000 is more than the 1000 shown, so the client refuses with a passing message and
            // shows no confirm box.
            Assert.True(player.Until(Pop, "请确认您的银行金额有这么多哟！"), player.Log.ToString());
            Gone(player, Pop);

            player.Type(Bank + "RightPanel/DrawPanel/GoldInput", "100");
            player.Type(Bank + "RightPanel/DrawPanel/PswInput", "wrong");
            player.Click(Bank + "RightPanel/DrawPanel/ButtonSure");
            // A wrong password passes the client's checks and is asked to confirm; the refusal
            // comes back afterwards, and the bank keeps its 1000.
            Confirm(player, "确定取出100金币吗？");
            Assert.True(player.Until(Pop, "取款密码错误!"), player.Log.ToString());
            Assert.Equal(1000, user.Bank);
            Gone(player, Pop);

            // The bank shrank elsewhere since it was shown: the stand-in refuses, with the code's own message.
            user.Bank = 50;
            // The amount field still holds 100 from the step before, so only the password is typed
            // again; the client still asks to confirm against the 1000 it showed.
            player.Type(Bank + "RightPanel/DrawPanel/PswInput", "bank12");
            player.Click(Bank + "RightPanel/DrawPanel/ButtonSure");
            Confirm(player, "确定取出100金币吗？");
            Assert.True(player.Until(Pop, "取钱的金额大于银行存款!"), player.Log.ToString());
            Assert.Equal(50, user.Bank);
        }

        [Fact]
        public void BankTransfersToAUserFoundByIdAndListsEachTransfer()
        {
            using var player = new Player();
            var user = EnterHall(player);
            // The friend's name and nickname include the user's id, so each test run creates a
            // distinct account for the transfer.
            var friend = Player.World.Accounts.Create("friend" + user.UserID, Md5("x"), "friend" + user.UserID);
            user.Bank = 10000;
            user.BankPassword = Md5("bank12");
            OpenBank(player, "ButtonPresent");
            foreach (var gold in new[] { 3000, 2000 })
            {
                player.Type(Bank + "RightPanel/PresentPanel/IDInput", friend.UserID.ToString());
                Assert.True(player.Until(Bank + "RightPanel/PresentPanel/ShowNameContent", friend.NickName), player.Log.ToString());
                player.Type(Bank + "RightPanel/PresentPanel/GoldInput", gold.ToString());
                player.Type(Bank + "RightPanel/PresentPanel/PswInput", "bank12");
                player.Click(Bank + "RightPanel/PresentPanel/ButtonSure");
                Confirm(player, "确定赠送" + gold + "金币给用户(" + friend.UserID + ":" + friend.NickName + ")吗？");
                // The success text shows the full amount arriving, so 3000 + 2000 leaves 10000 −
                // 5000 = 5000 in the user's bank and 5000 in the friend's.
                Confirm(player, "您成功转账：" + gold + ",实际到账：" + gold + "!");
            }
            Assert.Equal(5000, friend.Bank);
            Assert.Equal(5000, user.Bank);

            // Both transfers on the first page, newest first.
            player.Click(Bank + "LeftPanel/Grid/ButtonRecord/ActiveArea");
            var records = Bank + "RightPanel/PresentRecordPanel/RecordList/RecordListMask/Content/";
            Assert.True(player.Until(records + "RecordItem(Clone)/money", "\"3000\""), player.Log.ToString());
            Assert.Contains("\"2000\"", player.Look(records + "RecordItem/money"));
            Assert.Contains(friend.NickName, player.Look(records + "RecordItem/recieveName"));
            // With two records, the list reads page 1 of 1.
            Assert.Contains("\"1\"", player.Look(Bank + "RightPanel/PresentRecordPanel/CurrentPageText"));
            Assert.Contains("\"1\"", player.Look(Bank + "RightPanel/PresentRecordPanel/TotalPageText"));
        }

        [Fact]
        public void SignInWheelSpinsToThePrizeTheStandInDrewAndSevenDaysStillAnswer()
        {
            using var player = new Player();
            var user = EnterHall(player);
            var wheel = "UIRoot/FixedRoot/HallInterface.SignTurnTableView/";
            // Waiting for part 7's text to show 5000 ensures the wheel has been filled before it
            // is spun.
            Assert.True(player.Until(wheel + "Rotate_Pan/Part/Part7/Text", "5000"), player.Log.ToString());
            var gold = user.Money;
            player.Click(wheel + "Button");
            Assert.True(player.Until(Reward, "x", 60), player.Log.ToString());
            // The prize is read as the change in the account's money, and must match both an entry
            // of HallData.SignPrizes and the popup's amount.
            var prize = user.Money - gold;
            Assert.Contains((int)prize, HallData.SignPrizes);
            Assert.Contains("x" + prize, player.Look(Reward));
            // The hall shows what the account holds: the prize counted once.
            Assert.True(player.Until(Gold, "\"" + UtilsTool.GetMoneyStringByLong(user.Money) + "\""), player.Log.ToString());

            // Main id 160 is shared by the wheel's check (1), its spin (2) and the 7-day login (3, 4): each still answers.
            player.Click("UIRoot/PopupRoot/CellInteraction.PopReward/Button");
            Gone(player, Reward);
            var days = Hall + "/Activity/Root/7DaysLogin(Clone)/";
            // The 7-day window's first day offers 1000 gold; its collection is added on top of the
            // wheel prize.
            Assert.True(player.Until(days + "Rewards/Day1/Count", "金币x1000"), player.Log.ToString());
            player.Click(days + "BtnReceived");
            Assert.True(player.Until(Reward, "x1000"), player.Log.ToString());
            Assert.Equal(gold + prize + 1000, user.Money);
        }

        [Fact]
        public void SevenDayLoginRewardIsTakenOnceADay()
        {
            using var player = new Player();
            var user = EnterHall(player);
            var window = Hall + "/Activity/Root/7DaysLogin(Clone)/";
            Assert.True(player.Until(window + "Rewards/Day1/Count", "金币x1000"), player.Log.ToString());
            var gold = user.Money;
            player.Click(window + "BtnReceived");
            Assert.True(player.Until(Reward, "x1000"), player.Log.ToString());
            Assert.Equal(gold + 1000, user.Money);
            player.Click("UIRoot/PopupRoot/CellInteraction.PopReward/Button");
            // After the reward popup closes, Day1 shows its Finish mark; a second press only opens
            // the box and leaves the money unchanged.
            Assert.True(player.Until(window + "Rewards/Day1/Finish"), player.Log.ToString());
            player.Click(window + "BtnReceived");
            Confirm(player, "当日已领取");
            Assert.Equal(gold + 1000, user.Money);
        }

        [Fact]
        public void ShopExchangesDiamondsForGoldOnlyWithEnoughDiamonds()
        {
            using var player = new Player();
            var user = EnterHall(player);
            player.Click(Hall + "/Main/Bottom/BottomBannerRoot/BottomBanner/ButtonStore");
            // The goods list is ready once item 1's price shows; the gold tab is chosen only after
            // that.
            Assert.True(player.Until(Shop + "GoodsList/Mask/Content/1/Button/Diamend/Text", "¥6"), player.Log.ToString());
            player.Click(Shop + "SelectBtn/Mask/Content/GoldBtn");
            Assert.True(player.Until(Shop + "GoodsList/Mask/Content/1/BottomLabel/Gold/Num", "1万"), player.Log.ToString());
            player.Click(Shop + "GoodsList/Mask/Content/1/Button");
            Confirm(player, "是否购买金币?");
            // A fresh account has no diamonds, so the exchange is refused after the confirm.
            Assert.True(player.Until(Pop, "兑换失败，您的钻石不足！"), player.Log.ToString());

            // RMB is set on the account and synced to the client before the second attempt, so the
            // client knows the 100 diamonds.
            user.RMB = 100;
            Sync(user);
            var gold = user.Money;
            player.Click(Shop + "GoodsList/Mask/Content/1/Button");
            Confirm(player, "是否购买金币?");
            Assert.True(player.Until(Reward, "x1万"), player.Log.ToString());
            // Item 1 takes 10 diamonds (100 → 90) for 10000 gold.
            Assert.Equal(90, user.RMB);
            Assert.Equal(gold + 10000, user.Money);
        }

        [Fact]
        public void ShopPaysRealMoneyThroughThePayStandInWhichAnswersUnpaid()
        {
            using var player = new Player();
            var user = EnterHall(player);
            player.Click(Hall + "/Main/Bottom/BottomBannerRoot/BottomBanner/ButtonStore");
            Assert.True(player.Until(Shop + "GoodsList/Mask/Content/1/Button/Diamend/Text", "¥6"), player.Log.ToString());
            player.Click(Shop + "GoodsList/Mask/Content/1/Button");
            // The default tab's item 1 costs ¥6 for 60 diamonds; pressing it opens the pay page.
            Assert.True(player.Until(Shop + "PayPage/Text/ChargeNum", "60颗钻石"), player.Log.ToString());
            player.Click(Shop + "PayPage/Pay/Zhifubao");
            // The pay answer comes back asynchronously, so the log is polled for up to 10 seconds
            // for the unpaid text; the account's diamonds stay at 0.
            for (var i = 0; i < 40 && !player.Log.ToString().Contains("未支付"); i++) player.Do("wait 0.25");
            Assert.Contains("未支付", player.Log.ToString());
            Assert.Equal(0, user.RMB);
        }

        [Fact]
        public void ShopSellsAVipCardForDiamonds()
        {
            using var player = new Player();
            var user = EnterHall(player);
            // 500 diamonds are set and synced so that the client allows the purchase.
            user.RMB = 500;
            Sync(user);
            player.Click(Hall + "/Main/Bottom/BottomBannerRoot/BottomBanner/ButtonStore");
            Assert.True(player.Until(Shop + "GoodsList/Mask/Content/1/Button/Diamend/Text", "¥6"), player.Log.ToString());
            player.Click(Shop + "SelectBtn/Mask/Content/VipBtn");
            Assert.True(player.Until(Shop + "VipPage/Grid/VipItem/Name", "周卡"), player.Log.ToString());
            Assert.True(player.Until(Shop + "VipPage/Grid/VipItem/Texts/Text", "7天"), player.Log.ToString());
            player.Click(Shop + "VipPage/Grid/VipItem/Button");
            Confirm(player, "确认要花费60钻石购买周卡特权吗?");
            Confirm(player, "您成功获得了周卡特权");
            // The week card costs 60 diamonds (500 → 440), and the account's MemberValue is no
            // longer 0.
            Assert.Equal(440, user.RMB);
            Assert.NotEqual(0, user.MemberValue);
        }

        [Fact]
        public void MailRewardIsClaimedAndItsRedDotGoes()
        {
            using var player = new Player();
            var user = EnterHall(player);
            var gold = user.Money;
            // A fresh account's mail button shows its red dot after login.
            Assert.True(player.Until(Grid + "ButtonMail/RedPoint/Image"), player.Log.ToString());
            player.Click(Grid + "ButtonMail");
            var mail = "UIRoot/FixedRoot/HallInterface.EmailView/MsgContent/Mask/Content/1/";
            Assert.True(player.Until(mail + "Title", "欢迎"), player.Log.ToString());
            player.Click(mail + "Buttons/GetBtn");
            Assert.True(player.Until(Reward, "x1万"), player.Log.ToString());
            Assert.True(player.Until(mail + "Buttons/Recieved"));
            // The welcome mail's attachment adds 10000 gold to the account.
            Assert.Equal(gold + 10000, user.Money);
            player.Click("UIRoot/FixedRoot/HallInterface.EmailView/ReturnBtn");
            // The red dot must be gone after returning from the mail view.
            Gone(player, Grid + "ButtonMail/RedPoint/Image");
        }

        [Fact]
        public void TaskRewardIsClaimedWhenTheTaskIsDone()
        {
            using var player = new Player();
            var user = EnterHall(player);
            // Bank is set before the task view opens; task 2_1 then reads 1/1 and can be claimed,
            // while task 1_2 stays at 0/1.
            user.Bank = 100;
            var gold = user.Money;
            player.Click(Grid + "ButtonTask");
            var task = "UIRoot/FixedRoot/HallInterface.TaskView/RightPages/Mask/Content/PageInstance/";
            Assert.True(player.Until(task + "2_1/taskrate", "1/1"), player.Log.ToString());
            Assert.Contains("0/1", player.Look(task + "1_2/taskrate"));
            player.Click(task + "2_1/DayBtns/GetBtn");
            Assert.True(player.Until(Reward, "x500"), player.Log.ToString());
            Assert.True(player.Until(task + "2_1/DayBtns/recieved"));
            // The 500 reward reaches both the account and the hall's gold label, formatted by
            // UtilsTool.GetMoneyStringByLong.
            Assert.Equal(gold + 500, user.Money);
            Assert.True(player.Until(Gold, "\"" + UtilsTool.GetMoneyStringByLong(user.Money) + "\""), player.Log.ToString());
        }

        [Fact]
        public void RankListsWealthAndProfitAndShowsAPlayersCard()
        {
            using var player = new Player();
            var user = EnterHall(player);
            // Each list holds the top 30 of every account in the stand-in, and the other tests' users
            // stay there for the whole run: this user goes first in both lists, whatever they hold.
            var all = Player.World.Accounts.All();
            // Both values are set under the account's lock, the same lock the other tests hold
            // when they change money.
            lock (user.Lock)
            {
                // Wealth is ranked on Money + Bank; one above the largest total of every account,
                // this one included, puts the user strictly first. For example, a largest total of
                // 100000 sets Money to 100001.
                user.Money = all.Max(a => a.Money + a.Bank) + 1;
                user.Won = all.Max(a => a.Won) + 1;
            }
            player.Click(Grid + "ButtonRank");
            var rank = "UIRoot/FixedRoot/HallInterface.RankView/";
            // The bottom text must name rank 1 in the wealth list before the first row is read.
            Assert.True(player.Until(rank + "TextBottom", "您现在的财富排名：1！"), player.Log.ToString());
            var first = rank + "MiddlePanel/RankWealthList/Mask/Content/RankItem(Clone)/";
            Assert.True(player.Until(first + "RankPlayerName", user.NickName), player.Log.ToString());
            player.Click(first + "ButtonRankInfo");
            Assert.True(player.Until("UIRoot/FixedRoot/HallInterface.OtherInfoView/UserName/TextName", user.NickName), player.Log.ToString());
            player.Click("UIRoot/FixedRoot/HallInterface.OtherInfoView/ButtonReturn");
            // Switching to the profit title shows the Won ranking, where the user is also first.
            player.Click(rank + "TopPanel/Title/TextProfit");
            Assert.True(player.Until(rank + "TextBottom", "您现在的盈利排名：1！"), player.Log.ToString());
        }

        [Fact]
        public void UserInfoChangesNicknameAndSignatureAndRefusesAShortName()
        {
            using var player = new Player();
            var user = EnterHall(player);
            player.Click(Hall + "/Main/Top/UserInfoRoot/UserInfo/NameBk");
            Assert.True(player.Until(User + "UserID/TextID", user.UserID.ToString()), player.Log.ToString());
            player.Click(User + "UserName/ButtonReviseName");
            player.Type(User + "SecondaryctPanel/ReviseName/ReviseName/InputReviseName", "abc");
            player.Click(User + "SecondaryctPanel/ReviseName/ButtonSure");
            // "abc" has 3 characters, fewer than the 6 the client requires, so it is refused with
            // a passing message and no request is made.
            Assert.True(player.Until(Pop, "昵称至少由6个字符组成！"), player.Log.ToString());
            player.Type(User + "SecondaryctPanel/ReviseName/ReviseName/InputReviseName", "newname01");
            player.Click(User + "SecondaryctPanel/ReviseName/ButtonSure");
            Confirm(player, "昵称修改成功!");
            Assert.Equal("newname01", user.NickName);

            player.Type(User + "UserSign/InputField", "hello all");
            // The signature is sent without a button press, so the account's SignText is polled
            // for up to 5 seconds.
            for (var i = 0; i < 20 && user.SignText != "hello all"; i++) player.Do("wait 0.25");
            Assert.Equal("hello all", user.SignText);
            // A signature longer than its 50-byte field is cut to fit.
            player.Type(User + "UserSign/InputField", new string('s', 60));
            // 60 characters are typed and 50 are stored, matching the field limit named above.
            for (var i = 0; i < 20 && user.SignText != new string('s', 50); i++) player.Do("wait 0.25");
            Assert.Equal(new string('s', 50), user.SignText);

            player.Click(User + "UserHeadLogo/TextReviseTag");
            var logos = User + "SecondaryctPanel/ReviseUserLogo/LogoList/Mask/Content/";
            // The first logo item shows as in use before another is picked.
            Assert.True(player.Until(logos + "Item(Clone)/TextButton", "已使用"), player.Log.ToString());
            player.Click(logos + "Item(Clone)#2/Button");
            Confirm(player, "头像修改成功!");
            // The account's LogoID becomes 2 after the change is confirmed.
            Assert.Equal(2u, user.LogoID);
        }

        [Fact]
        public void UserInfoBindsAPhoneWithTheCodeSentOverHttp()
        {
            using var player = new Player();
            var user = EnterHall(player);
            // The phone number is 139 followed by the user id padded to 8 digits (user 42 gives
            // 13900000042), so every account binds a different number.
            var phone = "139" + user.UserID.ToString("00000000");
            player.Click(Hall + "/Main/Top/UserInfoRoot/UserInfo/NameBk");
            player.Click(User + "UserPhoneBind/ButtonBindPhone");
            var panel = User + "SecondaryctPanel/BindPhoneNumber/";
            Assert.True(player.Until(panel + "ButtonSure"), player.Log.ToString());
            player.Type(panel + "InputPhoneNumber/InputPhoneNumber", phone);
            player.Click(panel + "InputPhoneNumber/ButtonSend");
            // The code is sent over HTTP and kept by Servers; polling for up to 10 seconds waits
            // until one has been recorded for this phone.
            for (var i = 0; i < 40 && Servers.SmsCode(phone) == null; i++) player.Do("wait 0.25");
            player.Type(panel + "InputPhoneNumber/InputPhoneNumber", phone);
            player.Type(panel + "InputPhoneNumber/InputCode/InputCode", "1");
            player.Click(panel + "ButtonSure");
            // The code "1" is refused, and no phone is bound.
            Confirm(player, "手机验证码错误！");
            player.Type(panel + "InputPhoneNumber/InputPhoneNumber", phone);
            // The code the server recorded for this phone is then accepted, and the account's
            // Phone is set.
            player.Type(panel + "InputPhoneNumber/InputCode/InputCode", Servers.SmsCode(phone));
            player.Click(panel + "ButtonSure");
            Confirm(player, "手机绑定成功!");
            Assert.Equal(phone, user.Phone);
        }

        [Fact]
        public void ExchangeCodesPutGoldInTheBankOnce()
        {
            using var player = new Player();
            var user = EnterHall(player);
            player.Click(Grid + "ButtonExchange");
            // The card is chosen by user id modulo the card count, so different accounts mostly
            // pick different cards; for example, with 5 cards, user 12 takes card 2.
            var code = HallData.NoviceCards[user.UserID % HallData.NoviceCards.Length];
            player.Type(Exchange + "XinShouCard/CardPointField", code);
            player.Click(Exchange + "XinShouCard/ButtonSure");
            Assert.True(player.Until(Pop, "兑换新手卡成功，获得5000金币"), player.Log.ToString());
            // The novice card's 5000 goes into the bank, not into the money.
            Assert.Equal(5000, user.Bank);
            Gone(player, Pop);
            player.Type(Exchange + "XinShouCard/CardPointField", code);
            player.Click(Exchange + "XinShouCard/ButtonSure");
            // Using the same card again is refused as already used.
            Assert.True(player.Until(Pop, "充值卡已经被使用"), player.Log.ToString());
            Gone(player, Pop);
            // The next card in the table is unused but is still refused, because this account has
            // already taken a novice card.
            player.Type(Exchange + "XinShouCard/CardPointField", HallData.NoviceCards[(user.UserID + 1) % HallData.NoviceCards.Length]);
            player.Click(Exchange + "XinShouCard/ButtonSure");
            Assert.True(player.Until(Pop, "您已经领取过新手卡啦！"), player.Log.ToString());
            Gone(player, Pop);
            player.Type(Exchange + "PointCard/CardPointField", "PC99999");
            player.Type(Exchange + "PointCard/PasswordField", "0000");
            player.Click(Exchange + "PointCard/ButtonSure");
            // An unknown card number is refused, and the bank stays at 5000.
            Assert.True(player.Until(Pop, "充值卡号有误"), player.Log.ToString());
            Assert.Equal(5000, user.Bank);
            Gone(player, Pop);
            // Row 0 of PointCards holds a card number, its password and its gold, which is added
            // to the bank.
            player.Type(Exchange + "PointCard/CardPointField", HallData.PointCards[0, 0]);
            player.Type(Exchange + "PointCard/PasswordField", HallData.PointCards[0, 1]);
            player.Click(Exchange + "PointCard/ButtonSure");
            Assert.True(player.Until(Pop, "兑换点卡成功,获得" + HallData.PointCards[0, 2] + "金币"), player.Log.ToString());
            Assert.Equal(5000 + long.Parse(HallData.PointCards[0, 2]), user.Bank);
        }

        [Fact]
        public void NoticesShowTheStandInsNotice()
        {
            // The shared notice list is reset before the player starts, so the hall shows this
            // notice; the list stays changed for later tests.
            Player.World.Notices.Clear();
            Player.World.Notices.Add("今晚维护");
            using var player = new Player();
            EnterHall(player);
            player.Click(Grid + "ButtonActive");
            Assert.True(player.Until("UIRoot/FixedRoot/HallInterface.ActiveView/RightPanel/Notice/Mask/ShowText", "今晚维护"), player.Log.ToString());
        }

        [Fact]
        public void SettingsServiceShareGameManagerAndSwitchAccount()
        {
            using var player = new Player();
            var user = EnterHall(player);
            var panel = Hall + "/Main/Bottom/BottomBannerRoot/BottomPanel/ButtonRoot/";
            player.Click(panel + "ButtonSetting");
            Assert.True(player.Until("UIRoot/FixedRoot/HallInterface.SettingView/ButtonBack"), player.Log.ToString());
            // The setting page's player_id text must include this user's id.
            Assert.Contains("player_id \"(ID:" + user.UserID + ")\"", string.Join("\n", player.Do("tree UIRoot/FixedRoot/HallInterface.SettingView")));
            // Music off is held: the page shows it off again when opened anew.
            player.Click("MusicSetting/music_button/close");
            player.Click("UIRoot/FixedRoot/HallInterface.SettingView/ButtonBack");
            player.Click(panel + "ButtonSetting");
            Assert.True(player.Until("MusicSetting/music_button/open"), player.Log.ToString());
            Assert.Contains("(inactive)", player.Look("MusicSetting/music_button/close"));
            player.Click("UIRoot/FixedRoot/HallInterface.SettingView/ButtonBack");
            player.Click(Grid + "ButtonKefu");
            // The service button only shows up as an OpenURL line in the log.
            Assert.Contains("OpenURL http", player.Log.ToString());
            player.Click(panel + "ButtonShare");
            Assert.Contains("分享成功", player.Log.ToString());

            // The game manager lists a downloaded game and deletes it: the hall offers its download again.
            player.Click("101/DownItem/ButtonDown/ButtonStart");
            player.Click(Box + "ButtonSure");
            for (var t = 0; t < 200 && !(player.Look("101/DownItem") ?? "(inactive)").Contains("(inactive)"); t++) player.Do("wait 0.25");
            Gone(player, "101/DownItem");
            player.Click(panel + "ButtonGameManager");
            var manager = "UIRoot/NormalRoot/HallInterface.GameManagerView/";
            var item = manager + "MiddlePanel/RankWealthList/Mask/Content/RankItem(Clone)/";
            // The game manager's first row must name Baccarat; deleting it after the confirm
            // removes the row.
            Assert.True(player.Until(item + "Text", "Baccarat"), player.Log.ToString());
            player.Click(item + "Button");
            Confirm(player, "是否要删除Baccarat?");
            Gone(player, item + "Text");
            player.Click(manager + "ButtonBack");
            // After the delete, the hall shows game 101's download button again.
            Assert.True(player.Until("101/DownItem/ButtonDown/ButtonStart"), player.Log.ToString());
            // The manager view must be gone before the setting button is pressed.
            Gone(player, manager + "ButtonBack");
            player.Click(panel + "ButtonSetting");
            Assert.True(player.Until("switch_count"), player.Log.ToString());
            // Switching account brings back the login view with the sign-in button.
            player.Click("switch_count");
            Assert.True(player.Until("UIRoot/NormalRoot/UserInterface.LoginView/LoginMainUI/Root/Button_Weixin"), player.Log.ToString());
        }

        /// <summary>Closes the 7-day login window, which the hall's activity queue shows first.</summary>
        static void CloseSevenDays(Player player)
        {
            // Tests that use hall buttons under the activity window close it first.
            Assert.True(player.Until(Hall + "/Activity/Root/7DaysLogin(Clone)/BtnClose"), player.Log.ToString());
            player.Click(Hall + "/Activity/Root/7DaysLogin(Clone)/BtnClose");
            Gone(player, Hall + "/Activity/Root/7DaysLogin(Clone)");
        }

        [Fact]
        public void WeeklyJackpotRankListsTheTopWinnersAndLastWeekIsClosed()
        {
            using var player = new Player();
            var user = EnterHall(player);
            // A very large Won value makes this user first in the weekly list.
            user.Won = 900000000;
            CloseSevenDays(player);
            Assert.True(player.Until(Hall + "/Main/Top/TopBanner/ButtonShouchong"), player.Log.ToString());
            player.Click(Hall + "/Main/Top/TopBanner/ButtonShouchong");
            var window = Hall + "/Activity/Root/HandSel(Clone)/";
            Assert.True(player.Until(window + "MyRank", "您的排名为<color=#FDE88AFF>1</color>名"), player.Log.ToString());
            Assert.True(player.Until(window + "RankList/Item(Clone)/Name", user.NickName), player.Log.ToString());
            player.Click(window + "Switcher/BtnPreWeek");
            // The previous-week switcher only answers with a box.
            Confirm(player, "上周榜暂未开启");
        }

        [Fact]
        public void LuckyBagSellsGoldForDiamondsUpToItsLimit()
        {
            using var player = new Player();
            var user = EnterHall(player);
            player.Click(Hall + "/Main/Bottom/BottomBannerRoot/BottomBanner/ButtonStore");
            Assert.True(player.Until(Shop + "GoodsList/Mask/Content/1/Button/Diamend/Text", "¥6"), player.Log.ToString());
            player.Click(Shop + "SelectBtn/Mask/Content/LuckyBuyBtn");
            var bag = Shop + "LuckyBuyPage/Items/Item(Clone)#1/";
            Assert.True(player.Until(bag + "Name", "大福袋"), player.Log.ToString());
            player.Click(bag + "Buy");
            // With no diamonds, buying the bag is refused with a box.
            Confirm(player, "钻石不足");

            // RMB is set without a Sync; the server's account value alone decides the purchase,
            // which takes 50 diamonds for 66000 gold.
            user.RMB = 100;
            var gold = user.Money;
            player.Click(bag + "Buy");
            Assert.True(player.Until(Reward, "x6.6万"), player.Log.ToString());
            Assert.Equal(50, user.RMB);
            Assert.Equal(gold + 66000, user.Money);
            player.Click("UIRoot/PopupRoot/CellInteraction.PopReward/Button");
            // The bag's Left label reads 1/1 after one buy; a further buy is refused and leaves
            // RMB at 50.
            Assert.True(player.Until(bag + "Left", "1/1"), player.Log.ToString());
            player.Click(bag + "Buy");
            Confirm(player, "物品已使用");
            Assert.Equal(50, user.RMB);
        }

        [Fact]
        public void RechargeBoxStaysHiddenUntilSomethingWasRechargedThenDrawsItsGold()
        {
            using var player = new Player();
            var user = EnterHall(player);
            var button = Hall + "/Main/Top/TopBanner/ButtonRechargeBox";
            CloseSevenDays(player);
            // A fresh account has recharged nothing, so the box button is inactive.
            Assert.Contains("(inactive)", player.Look(button));

            // Pay answers unpaid: what a paid recharge would leave in the stand-in, and its state push.
            user.Recharged = 60;
            // Main id 170, sub-id 1 carries the RechargeDrawState built from the account, after
            // which the button's image appears.
            user.Hall.Send(170, 1, 0, new[] { PlatformServer.RechargeDrawState(user) });
            Assert.True(player.Until(button + "/Image"), player.Log.ToString());
            player.Click(button);
            var window = Hall + "/Activity/Root/RechargeBox(Clone)/";
            // Progress shows the 60 recharged against 1000.
            Assert.True(player.Until(window + "Progress", "当前进度:60/1000"), player.Log.ToString());
            var gold = user.Money;
            player.Click(window + "Boxes/Box0(Clone)/Closed");
            // Box 0 gives 888 gold, after which it shows as opened.
            Assert.True(player.Until(Reward, "x888"), player.Log.ToString());
            Assert.Equal(gold + 888, user.Money);
            Assert.True(player.Until(window + "Boxes/Box0(Clone)/Opened"), player.Log.ToString());
            // Once the box is drawn, the top button's image goes away.
            Gone(player, button + "/Image");
        }
    }
}
