using System.Linq;
using ServerStandIn;
using Xunit;
using static Games.Tests.FishTable;

namespace Games.Tests
{
    /// <summary>BelveNia (2D fish shooter, 6 seats, NameID 103): from the hall through the room to the table and back.
    /// The mouse button is the key Mouse0; the pointer stays at the screen's corner, where shots bounce off the edges.</summary>
    public class BelveNiaTests
    {
        const int NameID = 103;
        const string Ui = "FishGameUI/";
        const string Box = "UIRoot/PopupRoot/MessageBox/Panel/";

        /// <summary>Holds the mouse button down a moment at a time until the condition holds (a shot at most every 0.3 s).</summary>
        static bool Shoot(Player player, System.Func<bool> until, int times = 60)
        {
            for (var i = 0; i < times && !until(); i++)
            {
                player.Do("key Mouse0");
                player.Do("wait 0.5");
            }
            return until();
        }

        [Fact]
        public void CannonMultipleSetsTheShotsCostAndACaughtFishPays()
        {
            using var player = new Player();
            var user = Enter(player, NameID);
            var hook = (BelveNiaHook)user.Room.Hook;
            hook.Random = new Dice(Enumerable.Repeat(1, 100).ToArray());
            player.Click(Platform(user) + "mulripleBut/Plus");
            Assert.True(player.Until(Platform(user) + "Multiple", "\"20\""), player.Log.ToString());
            var before = user.Account.Money;
            Assert.True(Shoot(player, () => user.Account.Money != before), player.Log.ToString());
            Assert.Equal(before - 20, user.Account.Money);
            Assert.True(ShowsMoney(player, Platform(user) + "Money", user), player.Log.ToString());
            Assert.Contains("ProcessNotify:104", player.Log.ToString());

            // Below the least multiple the gun wraps to the most; the next hit catches its fish.
            player.Click(Platform(user) + "mulripleBut/Minus");
            player.Click(Platform(user) + "mulripleBut/Minus");
            Assert.True(player.Until(Platform(user) + "Multiple", "\"100\""), player.Log.ToString());
            hook.Random = new Dice(Enumerable.Repeat(0, 10).ToArray());
            Assert.True(Shoot(player, () => player.Log.ToString().Contains("ProcessNotify:105")), player.Log.ToString());
            Assert.True(user.Account.Won > 0, player.Log.ToString());
            Assert.True(player.Until(Platform(user) + "TipText/Template(Clone)", "\"+"), player.Log.ToString());
            // The win is counted in when the coins land; the next shots' echoes keep the money shown in step.
            hook.Random = new Dice(Enumerable.Repeat(1, 100).ToArray());
            player.Do("wait 3");
            var now = user.Account.Money;
            Assert.True(Shoot(player, () => user.Account.Money <= now - 200), player.Log.ToString());
            Assert.True(ShowsMoney(player, Platform(user) + "Money", user), player.Log.ToString());
        }

        [Fact]
        public void LockedShotsCatchASweepFishWhoseSweepIsAnsweredThenLeaveReachesTheHall()
        {
            using var player = new Player();
            var user = Enter(player, NameID);
            var hook = (BelveNiaHook)user.Room.Hook;
            player.Click(Ui + "Buttons/Lock");
            Assert.True(player.Until(Ui + "LockedBg"), player.Log.ToString());
            // Every fifth fish is a sweep fish (the sweep bomb 22 or the eight toad 23): the lock takes the biggest on screen;
            // its catch (108) has the client send its sweep's catch list (4), answered with the sweep's result (109).
            for (var t = 0; t < 60 && player.Look("FishGameScene/FishList/fish_22")?.Contains("(inactive)") != false
                && player.Look("FishGameScene/FishList/fish_23")?.Contains("(inactive)") != false; t++) player.Do("wait 0.5");
            player.Do("wait 2");
            hook.Random = new Dice(Enumerable.Repeat(0, 20).ToArray());
            // One shot at a time, the next once its catch is in: no shot's echo (104, the money left) comes between the sweep
            // fish's catch and its coins.
            int Catches() => System.Text.RegularExpressions.Regex.Matches(player.Log.ToString(), "ProcessNotify:10[58]").Count;
            for (var i = 0; i < 20 && !player.Log.ToString().Contains("ProcessNotify:108"); i++)
            {
                var caught = Catches();
                player.Do("key Mouse0");
                for (var t = 0; t < 16 && Catches() == caught; t++) player.Do("wait 0.25");
            }
            Assert.Contains("ProcessNotify:108", player.Log.ToString());
            Assert.True(player.Until(Platform(user) + "lockFish"), player.Log.ToString());
            Assert.True(user.Account.Won > 0, player.Log.ToString());
            for (var t = 0; t < 20 && !player.Log.ToString().Contains("ProcessNotify:109"); t++) player.Do("wait 0.25");
            Assert.Contains("ProcessNotify:109", player.Log.ToString());
            // The sweep's win lands on the own platform's money (FishManager.SweepFishReq reads it through the view seat).
            Assert.True(ShowsMoney(player, Platform(user) + "Money", user), player.Log.ToString());

            player.Click(Ui + "Buttons/Return");
            Assert.True(player.Until(Box + "Content", "确定退出到大厅"), player.Log.ToString());
            player.Click(Box + "ButtonSure");
            Assert.True(player.Until("UIRoot/NormalRoot/HallInterface.HallView", null, 60), player.Log.ToString());
            Assert.DoesNotContain(Player.World.Catalog.FindGame(NameID).Rooms.SelectMany(r => r.Users), u => u.Account == user.Account && u.Seated);
        }
    }
}
