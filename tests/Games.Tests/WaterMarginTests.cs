using System;
using ServerStandIn;
using Xunit;

namespace Games.Tests
{
    /// <summary>WaterMargin (line slot, NameID 117) from the start: hall, room, game, act, read, leave.
    /// Its numbers are digit images: the stand-in holds the stake, the win and the money.</summary>
    public class WaterMarginTests
    {
        const string Ui = "res0(Clone)/";
        const string Buttons = Ui + "UI/SecBg/BottomUI/Buttons/";
        const string Win = Ui + "UI/SecBg/BottomUI/BetAndWinInfo/Winscore/Content/";
        /// <summary>Seeds of the stand-in's draw whose first spin loses / wins.</summary>
        const int Losing = 1, Winning = 8;

        /// <summary>Enters the game through the hall with the stand-in's draw seeded; answers the seated user.</summary>
        static RoomUser Enter(Player player, int seed)
        {
            var user = player.EnterGame(117);
            Assert.True(player.Until(Ui + "UI/SecBg/BottomUI/UserNameInfo/UserName", "guest", 60), player.Log.ToString());
            Hook(user).Draw = new Random(seed);
            return user;
        }

        static WaterMarginHook Hook(RoomUser user)
        {
            return (WaterMarginHook)user.Room.Hook;
        }

        /// <summary>The stand-in's table for the user, read with the room locked.</summary>
        static T Table<T>(RoomUser user, Func<WaterMarginHook.Table, T> read)
        {
            lock (user.Room.Users)
            {
                return Hook(user).Tables.TryGetValue(user.Account.UserID, out var table) ? read(table) : default;
            }
        }

        static void WaitFor(Player player, Func<bool> holds, string what)
        {
            for (var i = 0; i < 80 && !holds(); i++) player.Do("wait 0.25");
            Assert.True(holds(), what + "\n" + player.Log);
        }

        /// <summary>Spins: the reels turn (stop shown) until stopped by hand, then start is shown again.</summary>
        static void SpinAndStop(Player player)
        {
            player.Click(Buttons + "BeginBtn");
            Assert.True(player.Until(Buttons + "StopBtn"), player.Log.ToString());
            Assert.Contains("(inactive)", player.Look(Buttons + "BeginBtn"));
            player.Click(Buttons + "StopBtn");
            Assert.True(player.Until(Buttons + "BeginBtn"), player.Log.ToString());
        }

        [Fact]
        public void TheStakeIsRaisedAndALosingSpinPaysNineLines()
        {
            using var player = new Player();
            var user = Enter(player, Losing);
            var least = Table(user, t => t.Stake);
            player.Click(Ui + "UI/SecBg/BottomUI/BetAndWinInfo/BetMoney/plus");
            WaitFor(player, () => Table(user, t => t.Stake) == 2 * least, "stake raised");
            var gold = user.Account.Money;
            SpinAndStop(player);
            Assert.Equal(gold - 9 * 2 * least, user.Account.Money);
            Assert.Equal(0, Table(user, t => t.Win));
            Assert.Contains("(inactive)", player.Look(Win + "num1"));
        }

        [Fact]
        public void AWinIsHeldUntilAutoTakesItThenLeave()
        {
            using var player = new Player();
            var user = Enter(player, Winning);
            var gold = user.Account.Money;
            var stake = Table(user, t => t.Stake);
            SpinAndStop(player);
            var won = Table(user, t => t.Win);
            Assert.True(won > 0, player.Log.ToString());
            Assert.Equal(gold - 9 * stake, user.Account.Money);
            Assert.DoesNotContain("(inactive)", player.Look(Win + "num" + (won.ToString().Length - 1)));

            player.Click(Buttons + "AutoBtn");
            WaitFor(player, () => user.Account.Money == gold - 9 * stake + won, "the win taken");
            Assert.True(player.Until(Ui + "WinPanel/Panel"), player.Log.ToString());
            player.Click(Buttons + "QuxiaoBtn");
            Assert.True(player.Until(Buttons + "AutoBtn"), player.Log.ToString());

            player.Click(Ui + "UI/SecBg/Exit");
            Assert.True(player.Until("UIRoot/PopupRoot/CellInteraction.PopGameSetting/Options/btn_return"), player.Log.ToString());
            player.Click("UIRoot/PopupRoot/CellInteraction.PopGameSetting/Options/btn_return");
            Assert.True(player.Until("UIRoot/NormalRoot/HallInterface.HallView", null, 60), player.Log.ToString());
            Assert.Null(player.Look(Ui.TrimEnd('/')));
        }
    }
}
