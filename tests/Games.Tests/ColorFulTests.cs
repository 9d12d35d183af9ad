using System.Linq;
using System.Text.RegularExpressions;
using ServerStandIn;
using Xunit;

namespace Games.Tests
{
    /// <summary>ColorFul (3x3 fruit slot, NameID 104): each job from the hall through the room to the game and back.</summary>
    public class ColorFulTests
    {
        const int NameID = 104;
        // The game UI is the prefab ColorfulFruitGameUI, loaded from the game's bundle games/104/res0.
        const string Ui = "res0(Clone)/";
        const string Bottom = Ui + "Root/FrontUI/Buttom/";
        const string Top = Ui + "Root/FrontUI/Top/";
        const string Bet = Bottom + "Bet/";
        const string Help = Ui + "HelpPanel/Root/";

        /// <summary>Goes from the hall through the first room into the game (Player.EnterGame) and waits for the
        /// station; answers the user's account.</summary>
        static Account Enter(Player player, Dice dice = null)
        {
            var seat = player.EnterGame(NameID);
            var user = seat.Account;
            // Set right after the seat is taken and before the station is waited for, so even the
            // first spin draws from these dice.
            if (dice != null) ((ColorFulHook)seat.Room.Hook).Random = dice;
            Assert.True(player.Until(Bottom + "UserInfo/TextMoney", null, 60), player.Log.ToString());
            // The label must equal the account's money in the client's own format, so a wrong
            // amount or a wrong format both fail here.
            Assert.True(player.Until(Bottom + "UserInfo/TextMoney", Money(user.Money)), player.Log.ToString());
            // A single bet of 1 is the start state that the bet tests step from.
            Assert.True(player.Until(Bet + "TextSingleBet", "\"1\""), player.Log.ToString());
            return user;
        }

        static string Money(long money)
        {
            // Looked-up text values appear in quotes, so the quotes make Until match the whole
            // value; without them "1" would also match inside "10".
            return "\"" + UtilsTool.GetMoneyStringByLongWithSymbol(money) + "\"";
        }

        static int Spins(Player player)
        {
            // Each spin request writes one Send！ line to the log, so the count rises by one for
            // each spin sent.
            return Regex.Matches(player.Log.ToString(), "Send！").Count;
        }

        /// <summary>Steps frames until the round is over: the money shown is the stand-in's and start shows.</summary>
        static void RoundOver(Player player, Account user, long before)
        {
            for (var t = 0; t < 80 && user.Money == before; t++) player.Do("wait 0.25");
            Assert.NotEqual(before, user.Money);
            // The label must then catch up with the account's new value.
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
            // The stop button shows while the reels spin.
            Assert.True(player.Until(Bottom + "ButtonStop"), player.Log.ToString());
            RoundOver(player, user, before);
        }

        [Fact]
        public void BetUpAndDownStepTheMultipleAndWrapAtTheLimits()
        {
            using var player = new Player();
            // Nine fruits all unlike: no line pays.
            var user = Enter(player, new Dice(0, 1, 2, 3, 4, 5, 6, 7, 8));
            player.Click(Bet + "ButtonPlus");
            Assert.True(player.Until(Bet + "TextSingleBet", "\"2\""), player.Log.ToString());
            // One step up from 1 gives a single bet of 2 and a total of 80, so the total is 40
            // times the single bet.
            Assert.True(player.Until(Bet + "TextTotalbet", "\"80\""), player.Log.ToString());
            player.Click(Bet + "ButtonMinus");
            player.Click(Bet + "ButtonMinus");
            // Two steps down go from 2 to 1, then below the least value wrap to the most, 10, with
            // a total of 400.
            Assert.True(player.Until(Bet + "TextSingleBet", "\"10\""), player.Log.ToString());
            Assert.True(player.Until(Bet + "TextTotalbet", "\"400\""), player.Log.ToString());
            // A spin at multiple 10 stakes 400 (the stand-in refuses what is out of the limits).
            var before = user.Money;
            player.Click(Bottom + "ButtonStart");
            RoundOver(player, user, before);
            // Nine unlike fruits pay nothing, so the whole stake of 400 is lost.
            Assert.Equal(before - 400, user.Money);
        }

        [Fact]
        public void AutoSpinsUntilTurnedOff()
        {
            using var player = new Player();
            Enter(player);
            player.Click(Bottom + "ButtonAuto");
            // At most 120 quarter-second waits for two spin requests, which shows that auto starts
            // another spin on its own.
            for (var t = 0; t < 120 && Spins(player) < 2; t++) player.Do("wait 0.25");
            Assert.True(Spins(player) >= 2, player.Log.ToString());
            player.Click(Bottom + "ButtonAuto");
            // The wait lets a spin already sent finish; the count taken after it must not grow
            // over the next five seconds.
            player.Do("wait 8");
            var spins = Spins(player);
            player.Do("wait 5");
            Assert.Equal(spins, Spins(player));
        }

        [Fact]
        public void AfterAWinTheNextSpinIsTakenByHand()
        {
            using var player = new Player();
            // A spin of nine unlike fruits, one of three 0s on the top row (2), then nine unlike again.
            var user = Enter(player, new Dice(0, 1, 2, 3, 4, 5, 6, 7, 8, 0, 0, 0, 1, 2, 3, 4, 5, 6, 0, 1, 2, 3, 4, 5, 6, 7, 8));
            // Auto spins until a round wins; auto goes off while the win shows, so that round is the last.
            player.Click(Bottom + "ButtonAuto");
            // Polls in tenth-second steps, 400 at most, until the win label shows 2, the payout
            // for the second spin's three 0s.
            for (var t = 0; t < 400; t++)
            {
                var won = player.Look(Bet + "TextWinScore");
                if (won != null && won.Contains("\"2\"")) break;
                player.Do("wait 0.1");
            }
            player.Click(Bottom + "ButtonAuto");
            // The win label must not read 0 within the short limit of 1, which the test takes to
            // mean that no further automatic spin began.
            Assert.True(player.Until(Bet + "TextWinScore", "\"0\"", 1) == false, player.Log.ToString());
            // The wait lets the win display end before start is pressed by hand.
            player.Do("wait 4");
            var before = user.Money;
            player.Click(Bottom + "ButtonStart");
            RoundOver(player, user, before);
            // A hand spin at single bet 1 stakes 40, and the third spin's unlike fruits win
            // nothing, leaving before - 40.
            Assert.Equal(before - 40, user.Money);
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
            // Stop switches the buttons at once, before RoundOver waits for the money to settle.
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
            Assert.True(player.Until(Help + "Rule1"), player.Log.ToString());
            player.Click(Help + "ButtonRight");
            Assert.True(player.Until(Help + "Rule2"), player.Log.ToString());
            // Paging right hides the first rule page.
            Assert.Contains("(inactive)", player.Look(Help + "Rule1"));
            player.Click(Help + "ButtonExit");
            // Exit hides the page in view and the whole help root.
            Assert.Contains("(inactive)", player.Look(Help + "Rule2"));
            Assert.Contains("(inactive)", player.Look(Ui + "HelpPanel/Root"));
        }

        [Fact]
        public void LeaveReturnsToTheHall()
        {
            using var player = new Player();
            Enter(player);
            player.Click(Top + "ButtonReturn");
            // Return opens the game settings popup, and its return option is what leaves the game.
            Assert.True(player.Until("UIRoot/PopupRoot/CellInteraction.PopGameSetting/Options/btn_return"), player.Log.ToString());
            player.Click("UIRoot/PopupRoot/CellInteraction.PopGameSetting/Options/btn_return");
            Assert.True(player.Until("UIRoot/NormalRoot/HallInterface.HallView", null, 60), player.Log.ToString());
            // Back in the hall the game's UI object is gone from the scene, so Look gives null.
            Assert.Null(player.Look(Ui.TrimEnd('/')));
        }
    }
}
