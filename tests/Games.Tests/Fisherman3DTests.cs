using System.Linq;
using ServerStandIn;
using Xunit;

namespace Games.Tests
{
    /// <summary>Fisherman3D (3D fish shooter, NameID 120): each job from the hall through the room to the table and back.
    /// The mouse button is the key Mouse0; the pointer stays at the screen's corner.</summary>
    public class Fisherman3DTests
    {
        const int NameID = 120;
        const string Ui = "UIBase/";
        const string Buttons = Ui + "Buttons/";
        const string Box = "UIRoot/PopupRoot/MessageBox/Panel/";

        /// <summary>Goes from the login through the hall and a room to the table; answers the user in the room.</summary>
        static RoomUser Enter(Player player)
        {
            var user = player.EnterGame(NameID);
            // The score on the seat's own platform must equal the account money before any test
            // measures a change from it.
            Assert.True(player.Until(Platform(user) + "Score", "\"" + user.Account.Money + "\"", 60), player.Log.ToString());
            // Pins the starting multiple at 10, which the cost checks in the fire and wrap tests
            // rely on.
            Assert.True(player.Until(Platform(user) + "GunTran/Gun1/Num", "\"10\""), player.Log.ToString());
            return user;
        }

        /// <summary>Holds the mouse button down a frame at a time until the stand-in has taken a shot
        /// (the gun fires at most every 0.4 s after the scene loads).</summary>
        static void Fire(Player player, RoomUser user)
        {
            var before = user.Account.Money;
            // Each pass presses once and waits 0.25 s, less than the 0.4 s gun interval, so the
            // loop ends after a single shot; 20 passes give about 5 s.
            for (var i = 0; i < 20 && user.Account.Money == before; i++)
            {
                player.Do("key Mouse0");
                player.Do("wait 0.25");
            }
        }

        static string Platform(RoomUser user)
        {
            // The platform index is the seat itself, with no view turning as in the 2D tables:
            // seat 4 gives "UIBase/Platforms/Platform4/".
            return Ui + "Platforms/Platform" + user.Seat + "/";
        }

        [Fact]
        public void FireTakesTheCannonMultipleAndShowsTheScoreLeft()
        {
            using var player = new Player();
            var user = Enter(player);
            var before = user.Account.Money;
            Fire(player, user);
            // One shot at multiple 10 costs exactly 10.
            Assert.Equal(before - 10, user.Account.Money);
            Assert.True(player.Until(Platform(user) + "Score", "\"" + (before - 10) + "\""), player.Log.ToString());
            // The first bullet object appears in the scene and the log carries notify 104 for the
            // shot.
            Assert.True(player.Until("GameScene/BullectList/bullect_1"), player.Log.ToString());
            Assert.Contains("ProcessNotify:104", player.Log.ToString());
        }

        [Fact]
        public void ACaughtFishCountsInTheKillStatistics()
        {
            using var player = new Player();
            var user = Enter(player);
            // Presses once a second until the log shows notify 105, for at most 60 tries.
            for (var i = 0; i < 60 && !player.Log.ToString().Contains("ProcessNotify:105"); i++)
            {
                player.Do("key Mouse0");
                player.Do("wait 1");
            }
            Assert.Contains("ProcessNotify:105", player.Log.ToString());
            // The win's coins land and stack at the seat's coin frames (CoinItem) until they go.
            Assert.True(player.Until(Platform(user) + "GunTran/CoinItem"), player.Log.ToString());
            // Waits up to 20 frames for the coin frames to go; the log must then hold no line
            // naming the Fisherman3D.CoinItem type.
            for (var t = 0; t < 20 && player.Look(Platform(user) + "GunTran/CoinItem") != null; t++) player.Do("wait 0.25");
            Assert.DoesNotContain("Fisherman3D.CoinItem", player.Log.ToString());
            player.Click(Buttons + "Calc");
            Assert.True(player.Until(Ui + "CalcPanel/TotalMoney"), player.Log.ToString());
            // Passes when at least one count in the fish list starts with "x" and is not "x0".
            Assert.Contains(player.Do("tree " + Ui + "CalcPanel/FishList"), l => l.Contains("\"x") && !l.Contains("\"x0\""));
        }

        [Fact]
        public void CannonMultipleGoesUpAndDownInStepsAndWraps()
        {
            using var player = new Player();
            var user = Enter(player);
            // Plus takes 10 to 20; the two Minus clicks take 20 to 10 and then wrap to 100, so the
            // next shot costs 100.
            player.Click(Platform(user) + "Plus");
            Assert.True(player.Until(Platform(user) + "GunTran/Gun1/Num", "\"20\""), player.Log.ToString());
            player.Click(Platform(user) + "Minus");
            player.Click(Platform(user) + "Minus");
            Assert.True(player.Until(Platform(user) + "GunTran/Gun1/Num", "\"100\""), player.Log.ToString());
            var before = user.Account.Money;
            Fire(player, user);
            Assert.Equal(before - 100, user.Account.Money);
        }

        [Fact]
        public void LockAndAutoFireTurnOnAndSpeedIsRefusedWithoutVip()
        {
            using var player = new Player();
            var user = Enter(player);
            var before = user.Account.Money;
            player.Click(Buttons + "Lock");
            Assert.True(player.Until(Ui + "LockedBg"), player.Log.ToString());
            Assert.DoesNotContain("(inactive)", player.Look(Ui + "LockFishTip"));
            player.Click(Buttons + "Auto");
            Assert.True(player.Until(Ui + "AutoAttackedBg"), player.Log.ToString());
            // Auto fire shoots on its own every 0.4 s.
            for (var i = 0; i < 40 && user.Account.Money > before - 20; i++) player.Do("wait 0.25");
            Assert.True(user.Account.Money <= before - 20, player.Log.ToString());
            player.Click(Buttons + "Auto");
            // Auto is turned off first; Speed without the privilege shows the shop message and
            // leaves SpeedAttackedBg inactive.
            player.Click(Buttons + "Speed");
            Assert.True(player.Until(Box + "Content", "请在商城购买对应特权"), player.Log.ToString());
            Assert.Contains("(inactive)", player.Look(Ui + "SpeedAttackedBg"));
        }

        [Fact]
        public void PayoutTableShowsEachFishMultiple()
        {
            using var player = new Player();
            Enter(player);
            player.Click(Buttons + "Rate");
            Assert.True(player.Until(Ui + "RatePanel"), player.Log.ToString());
            var shown = player.Do("tree " + Ui + "RatePanel/FishList").Where(l => l.Contains("倍")).ToList();
            // Each label holding 倍 is split on quotes, so its text is the element at index 1;
            // these texts must match the config's fish multiples in order, as "5倍" for 5.
            Assert.Equal(new Fisherman3D.GameConfig().fish_multiple.Select(m => m + "倍"), shown.Select(l => l.Split('"')[1]));
        }

        [Fact]
        public void SettingsOpenAndLeaveReturnsToTheHall()
        {
            using var player = new Player();
            var user = Enter(player);
            player.Click(Buttons + "Setting");
            Assert.True(player.Until("UIRoot/PopupRoot/CellInteraction.PopGameSetting/Options/btn_close"), player.Log.ToString());
            player.Click("UIRoot/PopupRoot/CellInteraction.PopGameSetting/Options/btn_close");
            player.Click(Buttons + "Return");
            Assert.True(player.Until(Box + "Content", "确定退出到大厅"), player.Log.ToString());
            player.Click(Box + "ButtonSure");
            Assert.True(player.Until("UIRoot/NormalRoot/HallInterface.HallView", null, 60), player.Log.ToString());
            // After leaving, no room of the game may still hold this account as seated.
            Assert.DoesNotContain(Player.World.Catalog.FindGame(NameID).Rooms.SelectMany(r => r.Users), u => u.Account == user.Account && u.Seated);
        }
    }
}
