using System.Linq;
using ServerStandIn;
using Xunit;
using static Games.Tests.FishTable;

namespace Games.Tests
{
    /// <summary>EastSeaCatching (2D fish shooter, six seats, NameID 119): the jobs from the hall through the room to the
    /// table and back. The mouse button is the key Mouse0; the pointer stays at the screen's corner.</summary>
    public class EastSeaCatchingTests
    {
        const int NameID = 119;
        const string Ui = "FishGameUI/";
        const string Buttons = Ui + "Buttons/";
        const string Box = "UIRoot/PopupRoot/MessageBox/Panel/";

        [Fact]
        public void FireAndCannonMultipleTakeTheShotsThenHelpAndLeaveToTheHall()
        {
            using var player = new Player();
            var user = Enter(player, NameID);
            // The table's dice let no fish be caught here: only shots move the money.
            ((EastSeaCatchingHook)user.Room.Hook).Random = new Dice(Enumerable.Repeat(1, 400).ToArray());
            var money = user.Account.Money;
            Fire(player, user);
            Assert.Equal(money - 10, user.Account.Money);
            Assert.True(player.Until(Platform(user) + "Money", "\"" + (money - 10) + "\""), player.Log.ToString());
            Assert.True(player.Until("FishGameScene/BulletList/bullet_1"), player.Log.ToString());
            Assert.Contains("ProcessNotify:104", player.Log.ToString());

            // The multiple steps by the table's 10 and wraps from its least (10) to its most (100).
            player.Click(Platform(user) + "mulripleBut/Plus");
            Assert.True(player.Until(Platform(user) + "Multiple", "\"20\""), player.Log.ToString());
            player.Click(Platform(user) + "mulripleBut/Minus");
            player.Click(Platform(user) + "mulripleBut/Minus");
            Assert.True(player.Until(Platform(user) + "Multiple", "\"100\""), player.Log.ToString());
            money = user.Account.Money;
            Fire(player, user);
            Assert.Equal(money - 100, user.Account.Money);

            player.Click(Buttons + "Help");
            Assert.True(player.Until(Ui + "Help"), player.Log.ToString());
            player.Click(Ui + "Help/Close");
            Assert.Contains("(inactive)", player.Look(Ui + "Help"));

            player.Click(Buttons + "Quit");
            Assert.True(player.Until(Box + "Content", "确定退出到大厅"), player.Log.ToString());
            player.Click(Box + "ButtonSure");
            Assert.True(player.Until("UIRoot/NormalRoot/HallInterface.HallView", null, 60), player.Log.ToString());
            Assert.DoesNotContain(Player.World.Catalog.FindGame(NameID).Rooms.SelectMany(r => r.Users), u => u.Account == user.Account && u.Seated);
        }

        [Fact]
        public void SpeedLockAndAutoFireTurnOnAndLockedShotsCatchAFish()
        {
            using var player = new Player();
            var user = Enter(player, NameID);
            player.Click(Buttons + "Speed");
            Assert.True(player.Until(Ui + "SpeedAttackedBg"), player.Log.ToString());
            player.Click(Buttons + "Lock");
            Assert.True(player.Until(Ui + "LockedBg"), player.Log.ToString());

            // Every twentieth fish is the sweep bomb (22), the biggest the lock takes: its catch (108) is counted in on the own
            // platform's money (FishManager.SweepFishReq reads it through the view seat) and its sweep is answered (109).
            for (var t = 0; t < 60 && player.Look("FishGameScene/FishList/fish_22")?.Contains("(inactive)") != false; t++) player.Do("wait 0.5");
            ((EastSeaCatchingHook)user.Room.Hook).Random = new Dice(Enumerable.Repeat(0, 400).ToArray());
            for (var i = 0; i < 60 && !player.Log.ToString().Contains("ProcessNotify:108"); i++)
            {
                player.Do("key Mouse0");
                player.Do("wait 0.5");
            }
            Assert.Contains("ProcessNotify:108", player.Log.ToString());
            // No shot still in flight catches another fish meanwhile.
            ((EastSeaCatchingHook)user.Room.Hook).Random = new Dice(Enumerable.Repeat(1, 400).ToArray());
            Assert.True(ShowsMoney(player, Platform(user) + "Money", user), player.Log.ToString());
            Assert.Contains("ProcessNotify:109", player.Log.ToString());

            // Auto fire (a permission every user holds) shoots on its own at the fish locked on; the table's dice catch each fish hit.
            ((EastSeaCatchingHook)user.Room.Hook).Random = new Dice(Enumerable.Repeat(0, 400).ToArray());
            player.Click(Buttons + "Auto");
            Assert.True(player.Until(Ui + "AutoAttackedBg"), player.Log.ToString());
            Assert.True(player.Until(Platform(user) + "lockFish"), player.Log.ToString());
            for (var i = 0; i < 80 && !player.Log.ToString().Contains("ProcessNotify:105"); i++) player.Do("wait 0.25");
            Assert.Contains("ProcessNotify:105", player.Log.ToString());
            player.Click(Buttons + "Auto");
            Assert.Contains("(inactive)", player.Look(Ui + "AutoAttackedBg"));

            // The win lands on the money shown once the coins have flown.
            var shown = false;
            for (var t = 0; t < 60 && !shown; t++)
            {
                shown = player.Look(Platform(user) + "Money").Contains("\"" + user.Account.Money + "\"");
                if (!shown) player.Do("wait 0.25");
            }
            Assert.True(shown, player.Log.ToString());

            player.Click(Buttons + "Lock");
            Assert.Contains("(inactive)", player.Look(Ui + "LockedBg"));
        }
    }
}
