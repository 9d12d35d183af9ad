using System.Linq;
using System.Text.RegularExpressions;
using ServerStandIn;
using Xunit;

namespace Games.Tests
{
    /// <summary>FiveBlessing (5x3 reel slot, NameID 118): each job from the hall through the room to the game and back.</summary>
    public class FiveBlessingTests
    {
        const int NameID = 118;
        // The game UI is the prefab FiveBlessings, loaded from the game's bundle games/118/res0.
        const string Ui = "res0(Clone)/";
        const string Bottom = Ui + "Root/FrontUI/ButtomUI/";
        const string Top = Ui + "Root/FrontUI/TopUI/";
        const string Bet = Bottom + "Bet/BetInfo/";
        const string Help = Ui + "HelpPanel/Root/";

        /// <summary>Goes from the hall through the first room into the game (Player.EnterGame) and waits for the
        /// station; answers the user's account.</summary>
        static Account Enter(Player player, Dice dice = null)
        {
            var seat = player.EnterGame(NameID);
            var user = seat.Account;
            if (dice != null) ((FiveBlessingHook)seat.Room.Hook).Random = dice;
            Assert.True(player.Until(Bottom + "UserInfo/TextMoney", null, 60), player.Log.ToString());
            Assert.True(player.Until(Bottom + "UserInfo/TextMoney", Money(user.Money)), player.Log.ToString());
            Assert.True(player.Until(Bet + "TextTotalBet", "\"25\""), player.Log.ToString());
            return user;
        }

        static string Money(long money)
        {
            return "\"" + UtilsTool.GetMoneyStringByLongWithSymbol(money) + "\"";
        }

        static int Spins(Player player)
        {
            return Regex.Matches(player.Log.ToString(), "Send！").Count;
        }

        /// <summary>Steps frames until the round is over: the money shown is the stand-in's and start shows.</summary>
        static void RoundOver(Player player, Account user, long before)
        {
            for (var t = 0; t < 80 && user.Money == before; t++) player.Do("wait 0.25");
            Assert.NotEqual(before, user.Money);
            Assert.True(player.Until(Bottom + "UserInfo/TextMoney", Money(user.Money), 20), player.Log.ToString());
            Assert.True(player.Until(Bottom + "ButtonStart"), player.Log.ToString());
        }

        [Fact]
        public void SpinTakesTheStakeAndShowsTheMoneyAfterTheResult()
        {
            using var player = new Player();
            var user = Enter(player);
            var before = user.Money;
            player.Click(Bottom + "ButtonStart");
            Assert.True(player.Until(Bottom + "ButtonStop"), player.Log.ToString());
            RoundOver(player, user, before);
        }

        [Fact]
        public void ThreeScattersBringFreeGamesWithTheBlessingChosen()
        {
            using var player = new Player();
            var seat = player.EnterGame(NameID);
            var user = seat.Account;
            Assert.True(player.Until(Bet + "TextTotalBet", "\"25\"", 60), player.Log.ToString());
            // A scatter (11) in each of the first three columns, no line.
            ((FiveBlessingHook)seat.Room.Hook).Random = new Dice(11, 0, 1, 2, 3, 4, 11, 5, 6, 7, 8, 9, 11, 0, 1);
            var before = user.Money;
            player.Click(Bottom + "ButtonStart");
            Assert.True(player.Until(Ui + "FiveBlessingPanel/Root", null, 60), player.Log.ToString());
            Assert.Equal(before - 25 + 6, user.Money);
            player.Click(Ui + "FiveBlessingPanel/Root/ButtonPink");
            Assert.True(player.Until(Bottom + "Bet/FreeTime/TextTime", "10"), player.Log.ToString());
            player.Click(Bottom + "ButtonStart");
            Assert.True(player.Until(Bottom + "Bet/FreeTime/TextTime", "9"), player.Log.ToString());
            Assert.True(user.Money >= before - 25 + 6, player.Log.ToString());
        }

        [Fact]
        public void BetUpAndDownStepTheMultipleAndWrapAtTheLimits()
        {
            using var player = new Player();
            var user = Enter(player);
            player.Click(Bet + "ButtonPlus");
            Assert.True(player.Until(Bet + "TextTotalBet", "\"50\""), player.Log.ToString());
            player.Click(Bet + "ButtonMinus");
            player.Click(Bet + "ButtonMinus");
            Assert.True(player.Until(Bet + "TextTotalBet", "\"250\""), player.Log.ToString());
            // A spin at multiple 10 stakes 250 (the stand-in refuses what is out of the limits).
            var before = user.Money;
            player.Click(Bottom + "ButtonStart");
            RoundOver(player, user, before);
        }

        [Fact]
        public void AutoSpinsUntilTurnedOff()
        {
            using var player = new Player();
            // Each spin draws 15 symbols; rows 0,1,2,3,4 make no line, no scatter (no free games) and no pond.
            var dice = new Dice(Enumerable.Range(0, 15 * 40).Select(i => i % 5).ToArray());
            var user = Enter(player, dice);
            player.Click(Bottom + "ButtonAuto");
            for (var t = 0; t < 120 && Spins(player) < 2; t++) player.Do("wait 0.25");
            Assert.True(Spins(player) >= 2, player.Log.ToString());
            // Wait until the table answered the last spin and its round is over.
            player.Click(Bottom + "ButtonAuto");
            for (var t = 0; t < 80 && dice.Draws < 15 * Spins(player); t++) player.Do("wait 0.25");
            Assert.True(player.Until(Bottom + "UserInfo/TextMoney", Money(user.Money), 20), player.Log.ToString());
            Assert.True(player.Until(Bottom + "ButtonStart", null, 20), player.Log.ToString());
            var spins = Spins(player);
            player.Do("wait 5");
            Assert.Equal(spins, Spins(player));
        }

        [Fact]
        public void AutoTurnedOffAtOnceSpinsOnce()
        {
            using var player = new Player();
            // Rows 0,1,2,3,4 make no line, no scatter and no pond.
            var dice = new Dice(Enumerable.Range(0, 15 * 4).Select(i => i % 5).ToArray());
            var user = Enter(player, dice);
            var before = user.Money;
            // On and off again before the table answers: only the first click asks for a spin.
            player.Click(Bottom + "ButtonAuto");
            player.Click(Bottom + "ButtonAuto");
            RoundOver(player, user, before);
            player.Do("wait 5");
            Assert.Equal(1, Spins(player));
            Assert.Equal(before - 25, user.Money);
        }

        [Fact]
        public void StopShowsStartAgainAndTheRoundEnds()
        {
            using var player = new Player();
            var user = Enter(player);
            var before = user.Money;
            player.Click(Bottom + "ButtonStart");
            Assert.True(player.Until(Bottom + "ButtonStop"), player.Log.ToString());
            player.Click(Bottom + "ButtonStop");
            Assert.DoesNotContain("(inactive)", player.Look(Bottom + "ButtonStart"));
            Assert.Contains("(inactive)", player.Look(Bottom + "ButtonStop"));
            RoundOver(player, user, before);
        }

        [Fact]
        public void HelpPagesThroughTheRulesAndCloses()
        {
            using var player = new Player();
            Enter(player);
            player.Click(Top + "ButtonHelp");
            Assert.True(player.Until(Help + "Content/Content1"), player.Log.ToString());
            player.Click(Help + "ButtonRight");
            Assert.True(player.Until(Help + "Content/Content2"), player.Log.ToString());
            Assert.Contains("(inactive)", player.Look(Help + "Content/Content1"));
            player.Click(Help + "ButtonExit");
            Assert.Contains("(inactive)", player.Look(Ui + "HelpPanel/Root"));
        }

        [Fact]
        public void JackpotRankingOpensAndCloses()
        {
            using var player = new Player();
            var seat = player.EnterGame(NameID);
            var user = seat.Account;
            Assert.True(player.Until(Bet + "TextTotalBet", "\"25\"", 60), player.Log.ToString());
            // Five of symbol 10 on the top row win the pond: the winner leads the ranking (100).
            ((FiveBlessingHook)seat.Room.Hook).Random = new Dice(10, 10, 10, 10, 10, 0, 1, 2, 3, 4, 5, 6, 7, 8, 9);
            var before = user.Money;
            player.Click(Bottom + "ButtonStart");
            // The pond win asks whether to share it; without sharing the round ends.
            Assert.True(player.Until(Ui + "WinPanel/Root/ButtonNoShare", null, 60), player.Log.ToString());
            player.Click(Ui + "WinPanel/Root/ButtonNoShare");
            RoundOver(player, user, before);
            player.Click(Top + "ButtonCaijinPanel");
            Assert.True(player.Until(Ui + "CaiJingPanel/Root"), player.Log.ToString());
            Assert.True(player.Until(Ui + "CaiJingPanel/Root/CaijinContent/Mask/Content/Temp/TextName", "\"" + user.NickName + "\""), player.Log.ToString());
            // the win's day shows on the month label, its time of day on the time label
            Assert.Contains("日", player.Look(Ui + "CaiJingPanel/Root/CaijinContent/Mask/Content/Temp/TextMonth"));
            Assert.DoesNotContain("日", player.Look(Ui + "CaiJingPanel/Root/CaijinContent/Mask/Content/Temp/TextTime"));
            player.Click(Ui + "CaiJingPanel/Root/ButtonExit");
            Assert.Contains("(inactive)", player.Look(Ui + "CaiJingPanel/Root"));
        }

        [Fact]
        public void LeaveReturnsToTheHall()
        {
            using var player = new Player();
            Enter(player);
            player.Click(Top + "ButtonReturn");
            Assert.True(player.Until("UIRoot/PopupRoot/CellInteraction.PopGameSetting/Options/btn_return"), player.Log.ToString());
            player.Click("UIRoot/PopupRoot/CellInteraction.PopGameSetting/Options/btn_return");
            Assert.True(player.Until("UIRoot/NormalRoot/HallInterface.HallView", null, 60), player.Log.ToString());
            Assert.Null(player.Look(Ui.TrimEnd('/')));
        }
    }
}
