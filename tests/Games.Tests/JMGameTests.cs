using System.Linq;
using System.Text.RegularExpressions;
using ServerStandIn;
using Xunit;

namespace Games.Tests
{
    /// <summary>JMGame (8x8 jewel maze, NameID 122): each job from the hall through the room to the game and back.</summary>
    public class JMGameTests
    {
        const int NameID = 122;
        // The game UI is the prefab JewelsMazeGameUI, loaded from the game's bundle games/122/res0.
        const string Ui = "res0(Clone)/";
        const string Top = Ui + "Root/FrontUI/TopUI/";
        const string Bottom = Ui + "Root/FrontUI/ButtomUI/";
        const string Bet = Ui + "Root/FrontUI/BetPanel/";
        const string Play = Ui + "Root/GamePlay/";
        const string Help = Ui + "HelpPanel/Root/";

        /// <summary>Goes from the hall into the game and waits for its station: the money and the five bets of 10.</summary>
        static RoomUser Enter(Player player)
        {
            var user = player.EnterGame(NameID);
            Assert.True(player.Until(Bet + "Gold/TextGold", Money(user.Account.Money), 60), player.Log.ToString());
            Assert.True(player.Until(Bet + "TotalBet/TextTotalBet", "\"50\""), player.Log.ToString());
            return user;
        }

        static string Money(long money)
        {
            return "\"" + UtilsTool.GetMoneyStringByLongWithSymbol(money) + "\"";
        }

        static int Rounds(Player player)
        {
            return Regex.Matches(player.Log.ToString(), "游戏开始了！").Count;
        }

        /// <summary>Steps frames until a round's board shows and the round is played out back to the standby.</summary>
        static void PlayedOut(Player player)
        {
            Assert.True(player.Until(Play + "Mask/Play"), player.Log.ToString());
            Assert.True(player.Until(Play + "StandBy", null, 90), player.Log.ToString());
        }

        [Fact]
        public void StartPlaysARoundThatTakesTheBetsAndPaysTheGroups()
        {
            using var player = new Player();
            var user = Enter(player);
            // Jewel 0 on cells 1 to 3 (row x 8 + column; no other two alike side by side) makes one group of five with
            // cells 0 and 11, paying 10 x 100%; the five jewels filling in make none.
            var board = Enumerable.Range(0, 64).Select(i => i >= 1 && i <= 3 ? 0 : (i % 8 + i / 8 * 2) % 5);
            ((JMGameHook)user.Room.Hook).Random = new Dice(board.Concat(new[] { 1, 2, 3, 0, 4 }).ToArray());
            var before = user.Account.Money;
            player.Click(Bottom + "ButtonStart");
            PlayedOut(player);
            Assert.Equal(before - 50 + 10, user.Account.Money);
            Assert.Contains(Money(10), player.Look(Ui + "Root/FrontUI/RewardPanel/Gold/TextGold"));
            Assert.True(player.Until(Bet + "Gold/TextGold", Money(user.Account.Money)), player.Log.ToString());
        }

        [Fact]
        public void AStartThePlayerCannotPayIsRefused()
        {
            using var player = new Player();
            var user = Enter(player);
            lock (user.Account.Lock) user.Account.Money = 49;
            player.Click(Bottom + "ButtonStart");
            player.Do("wait 3");
            Assert.Equal(0, Rounds(player));
            Assert.Equal(49, user.Account.Money);
            Assert.DoesNotContain("(inactive)", player.Look(Play + "StandBy"));
        }

        [Fact]
        public void BetsStepPerJewelAndForAllWithinTheLevels()
        {
            using var player = new Player();
            Enter(player);
            player.Click(Bet + "SingleBet/Blue/ButtonBetPlus");
            Assert.True(player.Until(Bet + "SingleBet/Blue/TextBet", "\"20\""), player.Log.ToString());
            Assert.True(player.Until(Bet + "TotalBet/TextTotalBet", "\"60\""), player.Log.ToString());
            player.Click(Bet + "TotalBet/ButtonBetPlus");
            Assert.True(player.Until(Bet + "SingleBet/Blue/TextBet", "\"50\""), player.Log.ToString());
            Assert.True(player.Until(Bet + "TotalBet/TextTotalBet", "\"130\""), player.Log.ToString());
            // The lowest level is 10: a step down from it stays there.
            player.Click(Bet + "SingleBet/Yellow/ButtonBetMinus");
            player.Click(Bet + "SingleBet/Yellow/ButtonBetMinus");
            Assert.True(player.Until(Bet + "SingleBet/Yellow/TextBet", "\"10\""), player.Log.ToString());
            Assert.True(player.Until(Bet + "TotalBet/TextTotalBet", "\"120\""), player.Log.ToString());
            // All down: each jewel one level lower, the lowest staying at 10.
            player.Click(Bet + "TotalBet/ButtonBetMinus");
            Assert.True(player.Until(Bet + "SingleBet/Blue/TextBet", "\"20\""), player.Log.ToString());
            Assert.True(player.Until(Bet + "TotalBet/TextTotalBet", "\"60\""), player.Log.ToString());
        }

        [Fact]
        public void AutoPlaysRoundsUntilTurnedOff()
        {
            using var player = new Player();
            Enter(player);
            player.Click(Bottom + "ButtonAuto");
            for (var t = 0; t < 360 && Rounds(player) < 2; t++) player.Do("wait 0.25");
            Assert.True(Rounds(player) >= 2, player.Log.ToString());
            player.Click(Bottom + "ButtonAuto");
            Assert.True(player.Until(Play + "StandBy", null, 90), player.Log.ToString());
            var rounds = Rounds(player);
            player.Do("wait 5");
            Assert.Equal(rounds, Rounds(player));
        }

        [Fact]
        public void HelpShowsTheRulesAndTheOddsAndCloses()
        {
            using var player = new Player();
            Enter(player);
            player.Click(Top + "ButtonHelp");
            Assert.True(player.Until(Help.TrimEnd('/')), player.Log.ToString());
            Assert.Contains("(inactive)", player.Look(Help + "Rate"));
            player.Click(Help + "ButtonSettleRule");
            Assert.True(player.Until(Help + "Rate/TextRate4", "30"), player.Log.ToString());
            player.Click(Help + "ButtonExit");
            Assert.Contains("(inactive)", player.Look(Help.TrimEnd('/')));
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
