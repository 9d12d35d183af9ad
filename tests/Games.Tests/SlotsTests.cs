using System;
using System.Linq;
using ServerStandIn;
using Xunit;

namespace Games.Tests
{
    /// <summary>Slots (slot machine, NameID 116): each job from the hall through the room to the machine and back.
    /// The stand-in holds the lines and the stake; the machine shows what it answers.</summary>
    public class SlotsTests
    {
        const int NameID = 116;
        const string Ui = "res0(Clone)/UIRoot/";
        const string Lines = "BottomUI/BetLineBtn/LineText", Stake = "BottomUI/ChangeBtn/BetText", Money = "TopUI/UserInfo/MoneyText";

        /// <summary>Goes from the login through the hall and a room to the machine; answers the user in the room.</summary>
        static RoomUser Enter(Player player)
        {
            var user = player.EnterGame(NameID);
            Assert.True(player.Until(Ui + "MidUI/StartBtn", null, 60), player.Log.ToString());
            return user;
        }

        /// <summary>Clicks the button and waits until the stand-in's bet for the user holds what is asked.</summary>
        static void Press(Player player, RoomUser user, string button, Func<SlotsHook.Bet, bool> holds)
        {
            player.Click(Ui + button);
            var hook = (SlotsHook)user.Room.Hook;
            for (var i = 0; i < 40; i++)
            {
                lock (user.Room.Users)
                {
                    if (hook.Bets.TryGetValue(user.Account.UserID, out var bet) && holds(bet)) return;
                }
                player.Do("wait 0.25");
            }
            Assert.Fail(button + "\n" + player.Log);
        }

        /// <summary>Runs frames until the text at PATH shows exactly TEXT.</summary>
        static void Shows(Player player, string path, object text)
        {
            Assert.True(player.Until(Ui + path, "\"" + text + "\""), path + "\n" + player.Log);
        }

        [Fact]
        public void LinesUpDownAllAndResetChangeTheLinesPlayed()
        {
            using var player = new Player();
            var user = Enter(player);
            Shows(player, Lines, 1);
            Press(player, user, "BottomUI/BetLineBtn/AddBtn", b => b.Lines == 2);
            Shows(player, Lines, 2);
            Press(player, user, "BottomUI/BetLineBtn/MinusBtn", b => b.Lines == 1);
            Press(player, user, "BottomUI/BetLineBtn/MinusBtn", b => b.Lines == SlotsHook.MaxLines);
            Shows(player, Lines, SlotsHook.MaxLines);
            Press(player, user, "BottomUI/ResetBtn", b => b.Lines == 1 && b.Stake == 0);
            Shows(player, Lines, 1);
            Press(player, user, "BottomUI/AllLineBtn", b => b.Lines == SlotsHook.MaxLines);
            Shows(player, Lines, SlotsHook.MaxLines);
        }

        [Fact]
        public void ChangeBetAndMaxBetChangeTheStake()
        {
            using var player = new Player();
            var user = Enter(player);
            Shows(player, Stake, user.Room.BasePoint);
            Press(player, user, "BottomUI/ChangeBtn", b => b.Stake == 1);
            Shows(player, Stake, 2 * user.Room.BasePoint);
            Press(player, user, "BottomUI/MostBetBtn", b => b.Lines == SlotsHook.MaxLines && b.Stake > 1);
            Shows(player, Stake, 100 * user.Room.BasePoint);
        }

        [Fact]
        public void SpinPaysTheLinesPlayedAndShowsTheWinUntilItIsTaken()
        {
            using var player = new Player();
            var user = Enter(player);
            var before = user.Account.Money;
            Shows(player, Money, before);
            Press(player, user, "BottomUI/AllLineBtn", b => b.Lines == SlotsHook.MaxLines);
            // A grid of one icon: each of the 9 lines pays five alike at the least stake (odds 10).
            ((SlotsHook)user.Room.Hook).Random = new Dice(new int[15]);
            Press(player, user, "MidUI/StartBtn", b => b.Spins == 1);
            var won = ((SlotsHook)user.Room.Hook).Bets[user.Account.UserID].Won;
            Assert.Equal(SlotsHook.MaxLines * 10 * user.Room.BasePoint, won);
            Assert.Equal(before - SlotsHook.MaxLines * user.Room.BasePoint + won, user.Account.Money);
            Shows(player, Money, user.Account.Money);
            // The win's digits show on the bonus panel once the reels stop; it closes on its own after 5 s.
            Assert.True(player.Until(Ui + "Panels/CaijinPanel/Panel", null, 10), player.Log.ToString());
            Assert.DoesNotContain("(inactive)", player.Look(Ui + "Panels/CaijinPanel/Panel/Num" + (won.ToString().Length - 1)));
            Assert.Contains("(inactive)", player.Look(Ui + "Panels/CaijinPanel/Panel/Num" + won.ToString().Length));
            for (var i = 0; i < 40 && !player.Look(Ui + "Panels/CaijinPanel/Panel").Contains("(inactive)"); i++) player.Do("wait 0.25");
            Assert.Contains("(inactive)", player.Look(Ui + "Panels/CaijinPanel/Panel"));
        }

        [Fact]
        public void LeaveReturnsToTheHall()
        {
            using var player = new Player();
            var user = Enter(player);
            player.Click(Ui + "TopUI/OpitionBtn");
            player.Click(Ui + "TopUI/OpitionBtn/OpitionBG/ReturnBtn");
            Assert.True(player.Until("UIRoot/PopupRoot/MessageBox/Panel/Content", "确定退出到大厅"), player.Log.ToString());
            player.Click("UIRoot/PopupRoot/MessageBox/Panel/ButtonSure");
            Assert.True(player.Until("UIRoot/NormalRoot/HallInterface.HallView", null, 60), player.Log.ToString());
            Assert.DoesNotContain(Player.World.Catalog.FindGame(NameID).Rooms.SelectMany(r => r.Users), u => u.Account == user.Account && u.Seated);
        }
    }
}
