using System.Linq;
using ServerStandIn;
using Xunit;
using static Games.Tests.FishTable;

namespace Games.Tests
{
    /// <summary>WuKongWithSeaEx (fish shooter, NameID 121, six seats): its jobs from the hall through the room to the
    /// table and back. The mouse button is the key Mouse0; the pointer stays at the screen's corner.</summary>
    public class WuKongWithSeaTests
    {
        const int NameID = 121;
        const string Ui = "FishGameUI/";

        [Fact]
        public void FireTakesTheCannonMultipleAndACatchPaysTheShooter()
        {
            using var player = new Player();
            var user = Enter(player, NameID);
            var before = user.Account.Money;
            Fire(player, user);
            Assert.Equal(before - 10, user.Account.Money);
            Assert.Contains("ProcessNotify:104", player.Log.ToString());
            // Bullets bounce off the screen's edges until they hit a fish; a hit is caught with odds 1 in its multiple.
            for (var i = 0; i < 60 && !player.Log.ToString().Contains("ProcessNotify:105"); i++)
            {
                player.Do("key Mouse0");
                player.Do("wait 0.5");
            }
            Assert.Contains("ProcessNotify:105", player.Log.ToString());
            var shown = false;
            for (var i = 0; i < 40 && !shown; i++)
            {
                shown = player.Look(Platform(user) + "Money").Contains("\"" + user.Account.Money + "\"");
                if (!shown) player.Do("wait 0.5");
            }
            Assert.True(shown, player.Log.ToString());
        }

        [Fact]
        public void CannonMultipleWrapsLockTakesAFishAndLeaveReturnsToTheHall()
        {
            using var player = new Player();
            var user = Enter(player, NameID);
            player.Click(Platform(user) + "mulripleBut/Plus");
            Assert.True(player.Until(Platform(user) + "Multiple", "\"20\""), player.Log.ToString());
            player.Click(Platform(user) + "mulripleBut/Minus");
            player.Click(Platform(user) + "mulripleBut/Minus");
            Assert.True(player.Until(Platform(user) + "Multiple", "\"100\""), player.Log.ToString());
            var before = user.Account.Money;
            Fire(player, user);
            Assert.Equal(before - 100, user.Account.Money);

            ((WuKongWithSeaHook)user.Room.Hook).Random = new Dice(Enumerable.Repeat(1, 400).ToArray());
            player.Click(Ui + "Buttons/Lock");
            Assert.True(player.Until(Ui + "LockedBg"), player.Log.ToString());
            // A shot in lock mode locks the fish of the highest kind on the screen and shows it by the cannon (until it is lost).
            var locked = false;
            for (var i = 0; i < 40 && !locked; i++)
            {
                player.Do("key Mouse0");
                player.Do("wait 0.1");
                locked = !player.Look(Platform(user) + "lockFish").Contains("(inactive)") && !player.Look(Platform(user) + "lockFish/fish").Contains("(inactive)");
            }
            Assert.True(locked, player.Log.ToString());
            // No catch now: the lock's shots fly straight at the fish, so no bounce off an edge drops the lock.
            player.Do("wait 2");
            Assert.DoesNotContain("(inactive)", player.Look(Platform(user) + "lockFish/fish"));

            player.Click(Ui + "Buttons/Setting");
            const string options = "UIRoot/PopupRoot/CellInteraction.PopGameSetting/Options/";
            Assert.True(player.Until(options + "btn_return"), player.Log.ToString());
            player.Click(options + "btn_return");
            Assert.True(player.Until("UIRoot/NormalRoot/HallInterface.HallView", null, 60), player.Log.ToString());
            Assert.DoesNotContain(Player.World.Catalog.FindGame(NameID).Rooms.SelectMany(r => r.Users), u => u.Account == user.Account && u.Seated);
        }
    }
}
