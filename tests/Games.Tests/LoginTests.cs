/*
 * Exercises the login view and the hall through Player against Player.World, the in-process world
 * whose accounts the tests create and read directly. NewAccount stores an account whose password
 * is hashed with MD5Encrypt, the same hash later compared against what the UI sent. Boot waits for
 * the login main UI, Login fills and submits the normal form, and LoggedIn chains both and waits
 * for the hall's name. After UI steps, the tests read the stored account back to check the
 * password hash, the hall connection or the seating. Popped and WaitFor poll by stepping the
 * player in 0.25 waits.
 */
using System;
using System.Linq;
using ServerStandIn;
using Tools;
using Xunit;

namespace Games.Tests
{
    /// <summary>
    /// The account side from the start: guest, account, WeChat login, register, find and change
    /// password, other login, relogin, the game list, rooms and the way into a game.
    /// </summary>
    public class LoginTests
    {
        const string View = "UIRoot/NormalRoot/UserInterface.LoginView";
        const string Hall = "UIRoot/NormalRoot/HallInterface.HallView";
        const string UserName = Hall + "/Main/Top/UserInfoRoot/UserInfo/UserName";
        const string Box = "UIRoot/PopupRoot/MessageBox/Panel";
        const string Pop = "UIRoot/PopupRoot/PopMessageView/Template(Clone)/Text";

        /// <summary>
        /// One shared generator supplies the random phone numbers for every test in the class.
        /// </summary>
        static readonly Random random = new Random();

        static Player Boot()
        {
            var player = new Player();
            Assert.True(player.Until(View + "/LoginMainUI"), player.Log.ToString());
            return player;
        }

        /// <summary>A phone number no other test uses, for an account the stand-in holds.</summary>
        static string NewAccount(string password)
        {
            // Next's upper bound is exclusive, so this gives 8 digits after "139": for example
            // 12345678 yields 13912345678.
            var phone = "139" + random.Next(10000000, 99999999);
            // The name passed to Create is what the login form takes, and Phone is set to the same
            // value so the code-by-phone flows find this account.
            Player.World.Accounts.Create(phone, HNEnctryptTools.MD5Encrypt(password), null).Phone = phone;
            return phone;
        }

        static void Login(Player player, string account, string password)
        {
            player.Click(View + "/LoginMainUI/Root/Button_Normal");
            player.Type(View + "/NormalLoginUI/Inputs/AccountInputField", account);
            player.Type(View + "/NormalLoginUI/Inputs/PasswordInputField", password);
            // Callers wait for the outcome themselves, since it differs per test: hall, message
            // box or floating message.
            player.Click(View + "/NormalLoginUI/Others/ButtonLogin");
        }

        static Player LoggedIn(string account, string password)
        {
            var player = Boot();
            Login(player, account, password);
            // Accounts logged in this way show a name containing "player", while guest logins show
            // "guest".
            Assert.True(player.Until(UserName, "player"), player.Log.ToString());
            return player;
        }

        /// <summary>The floating message shows TEXT, then goes (PopMessageView drops a message while one shows).</summary>
        static bool Popped(Player player, string text)
        {
            // Both waits must succeed: first the text appears, then Look returns null once the
            // message has gone.
            return player.Until(Pop, text) && WaitFor(player, () => player.Look(Pop) == null);
        }

        static bool WaitFor(Player player, Func<bool> condition, double seconds = 30)
        {
            // The limit is counted in steps: 30 gives 120 checks, each followed by a 0.25 wait.
            for (var t = 0.0; t < seconds; t += 0.25)
            {
                if (condition()) return true;
                player.Do("wait 0.25");
            }
            // A last check after the final wait counts a condition that became true during that
            // wait.
            return condition();
        }

        [Fact]
        public void GuestLoginRegistersTheDeviceAndOpensTheHall()
        {
            using var player = Boot();
            // shown because the server list marks the review (ServerConfig.ShowFastLogin)
            Assert.True(player.Until(View + "/LoginMainUI/Root/Button_Fast"), player.Log.ToString());
            player.Click(View + "/LoginMainUI/Root/Button_Fast");
            Assert.True(player.Until(UserName, "guest"), player.Log.ToString());
            // Look returns the value between the first pair of quotes, and the shown name is used
            // to find the stored account.
            var guest = Player.World.Accounts.Find(player.Look(UserName).Split('"')[1]);
            // A non-empty HardID shows the guest login sent a device id that the server stored.
            Assert.NotEqual("", guest.HardID);
        }

        [Fact]
        public void AccountLoginOpensTheHallWithTheGameList()
        {
            var account = NewAccount("abc123");
            using var player = Boot();
            // the login fields filled, then the register fields typed in and cancelled: the login still sends the login fields
            player.Click(View + "/LoginMainUI/Root/Button_Normal");
            player.Type(View + "/NormalLoginUI/Inputs/AccountInputField", account);
            player.Type(View + "/NormalLoginUI/Inputs/PasswordInputField", "abc123");
            player.Click(View + "/NormalLoginUI/Others/ButtonRegister");
            player.Type(View + "/RegisterUI/Inputs/PasswordInputField", "xyz789");
            player.Click(View + "/RegisterUI/Others/ButtonCancel");
            // Savepsd turns on saving the password; its stored value is inspected after switching
            // accounts.
            player.Click(View + "/NormalLoginUI/Others/Savepsd");
            player.Click(View + "/NormalLoginUI/Others/ButtonLogin");
            Assert.True(player.Until(UserName, "player"), player.Log.ToString());
            foreach (var game in Player.World.Catalog.Games)
            {
                // Every catalog game must have a hall item named by its NameID, and the failure
                // message carries the game's name.
                Assert.True(player.Until(game.NameID.ToString(), null, 5), game.Name + "\n" + player.Log);
            }
            // the saved password is the hash, not the typed one, and fills the next login
            player.Click(Hall + "/Main/Bottom/BottomBannerRoot/BottomPanel/ButtonRoot/ButtonSetting");
            // Switching the account leads back to the login view with the saved fields.
            player.Click("switch_count");
            player.Click(View + "/LoginMainUI/Root/Button_Normal");
            // The dumped input tree must not hold the typed password, yet the next login still
            // succeeds, so the saved value is accepted as it is.
            Assert.DoesNotContain("abc123", string.Join("\n", player.Do("tree " + View + "/NormalLoginUI/Inputs")));
            player.Click(View + "/NormalLoginUI/Others/ButtonLogin");
            Assert.True(player.Until(UserName, "player"), player.Log.ToString());
        }

        [Fact]
        public void WrongPasswordUnknownAccountAndEmptyAccountAreRefused()
        {
            var account = NewAccount("abc123");
            using var player = Boot();
            Login(player, account, "wrong1");
            Assert.True(player.Until(Box + "/Content", "账号密码不对"), player.Log.ToString());
            player.Click(Box + "/ButtonSure");

            // Typing replaces the account field, so the wrong password from the first case is kept
            // and the number is simply unknown.
            player.Type(View + "/NormalLoginUI/Inputs/AccountInputField", "13700000000");
            player.Click(View + "/NormalLoginUI/Others/ButtonLogin");
            Assert.True(player.Until(Box + "/Content", "账号不存在"), player.Log.ToString());
            player.Click(Box + "/ButtonSure");

            player.Type(View + "/NormalLoginUI/Inputs/AccountInputField", "");
            player.Click(View + "/NormalLoginUI/Others/ButtonLogin");
            // An empty account is refused on the client as a floating message, not a message box,
            // and the hall never opens.
            Assert.True(player.Until(Pop, "手机号或密码不能为空"), player.Log.ToString());
            Assert.Null(player.Look(Hall));
        }

        [Fact]
        public void RegisterWithThePhoneCodeCreatesTheAccountAndLogsIn()
        {
            var phone = "138" + random.Next(10000000, 99999999);
            using var player = Boot();
            player.Click(View + "/LoginMainUI/Root/Button_Normal");
            player.Click(View + "/NormalLoginUI/Others/ButtonRegister");
            player.Type(View + "/RegisterUI/Inputs/AccountInputField", phone);
            player.Click(View + "/RegisterUI/Others/ButtonSend");
            Assert.True(Popped(player, "短信发送成功"), player.Log.ToString());
            player.Type(View + "/RegisterUI/Inputs/PasswordInputField", "abc123");
            player.Type(View + "/RegisterUI/Inputs/PasswordAgainInputField", "abc123");
            // Picks a code certain to differ from the one sent: if the real code is "000000",
            // "111111" is typed instead.
            player.Type(View + "/RegisterUI/Inputs/VerifyCodeInput", Servers.SmsCode(phone) == "000000" ? "111111" : "000000");
            player.Click(View + "/RegisterUI/Others/ButtonSure");
            Assert.True(Popped(player, "验证码错误"), player.Log.ToString());
            // A wrong code must not create the account.
            Assert.Null(Player.World.Accounts.Find(phone));

            player.Type(View + "/RegisterUI/Inputs/VerifyCodeInput", Servers.SmsCode(phone));
            player.Click(View + "/RegisterUI/Others/ButtonSure");
            Assert.True(player.Until(UserName, "player"), player.Log.ToString());
            // The stored password is the MD5 hash of the typed one, not the plain text.
            Assert.Equal(HNEnctryptTools.MD5Encrypt("abc123"), Player.World.Accounts.Find(phone).Password);
        }

        [Fact]
        public void FindPasswordResetsItWithThePhoneCode()
        {
            var account = NewAccount("abc123");
            using var player = Boot();
            player.Click(View + "/LoginMainUI/Root/Button_Normal");
            player.Click(View + "/NormalLoginUI/Others/Forgetpassword");
            var find = View + "/FindPasswordWindow/bg";
            // The same value goes in both fields because NewAccount uses the phone number as the
            // account name.
            player.Type(find + "/InputPanel/PhoneInputField", account);
            player.Type(find + "/InputPanel/AccountInputField", account);
            player.Click(find + "/InputPanel/GetCodeButton");
            Assert.True(Popped(player, "短信发送成功"), player.Log.ToString());
            player.Type(find + "/InputPanel/VerifyCodeInputField", Servers.SmsCode(account));
            player.Click(find + "/ButtonSure");
            // The reset window opens only after the code is accepted, and it shows the account it
            // will change.
            Assert.True(player.Until(View + "/ResetPassWindow/bg/InputPanel/Text", account), player.Log.ToString());

            var reset = View + "/ResetPassWindow/bg";
            player.Type(reset + "/InputPanel/NewPassInputField", "new456");
            player.Type(reset + "/InputPanel/SurePassInputField", "new456");
            player.Click(reset + "/ButtonSure");
            Assert.True(player.Until(Pop, "修改密码成功"), player.Log.ToString());
            Assert.Equal(HNEnctryptTools.MD5Encrypt("new456"), Player.World.Accounts.Find(account).Password);
            // the new password goes in the request's body, not in its URL
            Assert.DoesNotContain(Player.World.UserCallUrls, url => url.Contains(HNEnctryptTools.MD5Encrypt("new456")));
        }

        [Fact]
        public void ChangePasswordFromSettingsChecksTheOldOne()
        {
            var account = NewAccount("abc123");
            using var player = LoggedIn(account, "abc123");
            player.Click(Hall + "/Main/Bottom/BottomBannerRoot/BottomPanel/ButtonRoot/ButtonSetting");
            Assert.True(player.Until("UIRoot/FixedRoot/HallInterface.SettingView/Buttons/Change_code"), player.Log.ToString());
            player.Click("UIRoot/FixedRoot/HallInterface.SettingView/Buttons/Change_code");
            var form = "UIRoot/FixedRoot/HallInterface.ChangePassordView/ChangePasswordUI";
            Assert.True(player.Until(form), player.Log.ToString());

            // The wrong old password goes first and must leave the stored password alone; the
            // right one then changes it, and each message box is closed before the next attempt.
            foreach (var old in new[] { "wrong1", "abc123" })
            {
                player.Type(form + "/OldPassword/InputField", old);
                player.Type(form + "/NewPassword/InputField", "xyz789");
                player.Type(form + "/NewPassword1/InputField", "xyz789");
                player.Click(form + "/Buttons/sure");
                Assert.True(player.Until(Box + "/Content", old == "abc123" ? "修改密码成功" : "原始密码输入不正确"), player.Log.ToString());
                player.Click(Box + "/ButtonSure");
            }
            Assert.Equal(HNEnctryptTools.MD5Encrypt("xyz789"), Player.World.Accounts.Find(account).Password);
        }

        [Fact]
        public void ASecondLoginElsewhereShowsTheOtherLoginDialog()
        {
            var account = NewAccount("abc123");
            using var first = LoggedIn(account, "abc123");
            // Disposing the second player at the end of the block happens only after the first
            // client has shown the dialog.
            using (var second = LoggedIn(account, "abc123"))
            {
                Assert.True(first.Until(Box + "/Content", "其他人登陆"), first.Log.ToString());
            }
        }

        [Fact]
        public void ADroppedHallConnectionLogsInAgain()
        {
            var account = NewAccount("abc123");
            using var player = LoggedIn(account, "abc123");
            var user = Player.World.Accounts.Find(account);
            var dropped = user.Hall;
            // Closing the hall connection on the server side makes the client show the reconnect
            // tip.
            dropped.Close();
            Assert.True(player.Until("UIRoot/PopupRoot/TextTipView/Text", "正在重"), player.Log.ToString());
            // The reconnect counts only when Hall is a new connection object, not the one closed
            // above.
            Assert.True(WaitFor(player, () => user.Hall != null && user.Hall != dropped), player.Log.ToString());
            Assert.True(player.Until(UserName, "player"), player.Log.ToString());
        }

        [Fact]
        public void ARoomIsEnteredByQuickSitAndTheGameSceneLoads()
        {
            // a game whose scene the start's table holds (scene name = NameID, then its object)
            var scenes = System.IO.File.ReadAllLines(System.IO.Path.Combine(AppContext.BaseDirectory, "scenes.txt"))
                .Select(l => l.Split(' ', StringSplitOptions.RemoveEmptyEntries)).Where(l => l.Length > 2).ToList();
            // Lines are split on spaces, and only lines with more than two parts are kept; the
            // first catalog game listed there is chosen, and its second field names the scene
            // object to wait for.
            var game = Player.World.Catalog.Games.First(g => scenes.Any(l => l[0] == g.NameID.ToString()));
            var scene = scenes.First(l => l[0] == game.NameID.ToString())[1];
            using var player = Boot();
            player.Click(View + "/LoginMainUI/Root/Button_Fast");
            Assert.True(player.Until(UserName, "guest"), player.Log.ToString());
            var item = game.NameID.ToString();
            player.Click(item + "/DownItem/ButtonDown/ButtonStart");
            // Starting the download first asks for confirmation in a message box naming the game.
            Assert.True(player.Until(Box + "/Content", game.Name), player.Log.ToString());
            player.Click(Box + "/ButtonSure");
            // The download counts as finished when the item's DownItem goes inactive.
            Assert.True(WaitFor(player, () => player.Look(item + "/DownItem").Contains("(inactive)")), player.Log.ToString());

            player.Click(item);
            // The first room of the game is shown as a RoomItem whose text is its RoomID.
            var room = game.Rooms[0];
            Assert.True(player.Until("RoomItem/Text", room.RoomID.ToString()), player.Log.ToString());
            var name = player.Look(UserName).Split('"')[1];
            player.Click("RoomItem/Image");
            // The server must list a seated user whose account name matches the name shown in the
            // hall; ToArray takes a snapshot of the user list first.
            Assert.True(WaitFor(player, () => room.Users.ToArray().Any(u => u.Account.Name == name && u.Seated)), player.Log.ToString());
            // The scene object from the table appears only once the game scene has loaded.
            Assert.True(player.Until(scene), player.Log.ToString());
        }

        [Fact]
        public void ARoomLoginElsewhereShowsTheOtherLoginDialogAndDoesNotLogIntoTheRoomAgain()
        {
            using var player = new Player();
            var me = player.EnterGame(102);
            // what the room stand-in does to the older connection when the account enters the room elsewhere
            me.Connection.Send(100, 22, 0);
            me.Connection.Close();
            Assert.True(player.Until(Box + "/Content", "其他人登陆"), player.Log.ToString());
            // Until must fail here: the room-login tip must not appear within 3 after the dialog.
            Assert.False(player.Until("UIRoot/PopupRoot/TextTipView/Text", "正在登陆房间服务器", 3), player.Log.ToString());
        }

        [Fact]
        public void WeChatLoginSignsInThroughTheSocialStandIn()
        {
            using var player = Boot();
            player.Click(View + "/LoginMainUI/Root/Button_Weixin");
            Assert.True(player.Until(UserName, "weixin"), player.Log.ToString());
            var shown = player.Look(UserName).Split('"')[1];
            // The nickname shown must match exactly one stored account.
            var user = Player.World.Accounts.All().Single(a => a.NickName == shown);
            // Accounts created by this login are named "wx" followed by their WeiXinID.
            Assert.Equal("wx" + user.WeiXinID, user.Name);
        }

        [Fact]
        public void EscapeInTheHallOpensTheQuitDialog()
        {
            using var player = LoggedIn(NewAccount("abc123"), "abc123");
            // The Escape key is sent while the hall is showing, and it must open the quit message
            // box.
            player.Do("key Escape");
            Assert.True(player.Until(Box + "/Content", "退出游戏"), player.Log.ToString());
        }
    }
}
