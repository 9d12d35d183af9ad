using System;
using System.Linq;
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
        /// <summary>The take and double-up buttons of a held win; the double-up's guesses and take.</summary>
        const string Held = Buttons + "GetOrBigSmall/", BigSmall = Ui + "BigSmall/Panel/";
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

        /// <summary>Dice for a grid of one icon (each of the 9 lines pays five alike: stake x 90), then the double-up's dice.</summary>
        static Dice OneIcon(params int[] dice)
        {
            return new Dice(new int[15].Concat(dice).ToArray());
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

        /// <summary>Spins: the reels turn (stop shown) until stopped by hand, then start is shown again.
        /// Start answers from the frame after a round ends, so it is pressed until the reels turn.</summary>
        static void SpinAndStop(Player player)
        {
            for (var i = 0; i < 8; i++)
            {
                player.Click(Buttons + "BeginBtn");
                if (player.Until(Buttons + "StopBtn", null, 1)) break;
            }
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
        public void AWinIsTakenOrDoubledByHandOrTakenByAutoThenLeave()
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

            // By hand: take it.
            Assert.True(player.Until(Held + "GetBtn"), player.Log.ToString());
            player.Click(Held + "GetBtn");
            WaitFor(player, () => user.Account.Money == gold - 9 * stake + won, "the win taken");
            Assert.True(player.Until(Ui + "WinPanel/Panel"), player.Log.ToString());
            WaitFor(player, () => player.Look(Held + "GetBtn").Contains("(inactive)"), "the round over");

            // Double it on big: two sixes (12) double it, two ones (2) lose it and the round ends.
            gold = user.Account.Money;
            Hook(user).Draw = OneIcon(6, 6, 1, 1);
            SpinAndStop(player);
            var held = Table(user, t => t.Win);
            Assert.Equal(90 * stake, held);
            Assert.True(player.Until(Held + "BigSmallBtn"), player.Log.ToString());
            player.Click(Held + "BigSmallBtn");
            Assert.True(player.Until(BigSmall + "BigBtn"), player.Log.ToString());
            player.Click(BigSmall + "BigBtn");
            WaitFor(player, () => Table(user, t => t.Win) == 2 * held, "the win doubled");
            WaitFor(player, () => !player.Look(Win + "num" + ((2 * held).ToString().Length - 1)).Contains("(inactive)"), "the doubled win shown");
            player.Click(BigSmall + "BigBtn");
            WaitFor(player, () => Table(user, t => t.Win) == 0, "the win lost");
            WaitFor(player, () => player.Look(BigSmall + "BigBtn").Contains("(inactive)"), "the double-up closed");
            Assert.Contains("(inactive)", player.Look(Win + "num1"));
            Assert.Equal(gold - 9 * stake, user.Account.Money);

            // Double it on middle: a seven pays four times; take it from the double-up.
            gold = user.Account.Money;
            Hook(user).Draw = OneIcon(3, 4);
            SpinAndStop(player);
            Assert.True(player.Until(Held + "BigSmallBtn"), player.Log.ToString());
            player.Click(Held + "BigSmallBtn");
            Assert.True(player.Until(BigSmall + "MiddleBtn"), player.Log.ToString());
            player.Click(BigSmall + "MiddleBtn");
            WaitFor(player, () => Table(user, t => t.Win) == 4 * held, "the win four times");
            player.Click(BigSmall + "GetBtn");
            WaitFor(player, () => user.Account.Money == gold - 9 * stake + 4 * held, "the win taken from the double-up");
            WaitFor(player, () => player.Look(BigSmall + "GetBtn").Contains("(inactive)"), "the double-up closed");

            // Auto takes a held win.
            gold = user.Account.Money;
            Hook(user).Draw = OneIcon();
            SpinAndStop(player);
            player.Click(Buttons + "AutoBtn");
            WaitFor(player, () => user.Account.Money == gold - 9 * stake + held, "the win taken by auto");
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
