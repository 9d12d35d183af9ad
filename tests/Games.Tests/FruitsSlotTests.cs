using System.Linq;
using System.Text.RegularExpressions;
using ServerStandIn;
using Xunit;

namespace Games.Tests
{
    /// <summary>FruitsSlot (fruit slot on 9 lines, NameID 112): each job from the hall through the room to the game and back.</summary>
    public class FruitsSlotTests
    {
        const int NameID = 112;
        // The game UI is the prefab FruitGameUI, loaded from the game's bundle games/112/res0.
        const string Ui = "res0(Clone)/";
        const string Bottom = Ui + "Root/FrontUI/ButtomUI/";
        const string Top = Ui + "Root/FrontUI/TopUI/";
        const string Bet = Bottom + "Bet/BetInfo/";
        const string Start = Ui + "Root/FrontUI/MiddleUI/ButtonStart";

        /// <summary>Goes from the hall through the first room into the game (Player.EnterGame) and waits for the
        /// station; the stand-in then holds 5000 for the user (money under 10000 shows to the unit).</summary>
        static Account Enter(Player player, Dice dice = null)
        {
            var seat = player.EnterGame(NameID);
            var user = seat.Account;
            if (dice != null) ((FruitsSlotHook)seat.Room.Hook).Random = dice;
            Assert.True(player.Until(Bet + "Total/TextTotalBet", "\"9\"", 60), player.Log.ToString());
            lock (user.Lock) user.Money = 5000;
            return user;
        }

        static int Spins(Player player)
        {
            return Regex.Matches(player.Log.ToString(), "Send！").Count;
        }

        /// <summary>Steps frames until the stake is taken and the money shown is the stand-in's.</summary>
        static void RoundOver(Player player, Account user, long before)
        {
            for (var t = 0; t < 80 && user.Money == before; t++) player.Do("wait 0.25");
            Assert.NotEqual(before, user.Money);
            for (var t = 0; t < 80 && !(player.Look(Bottom + "UserInfo/TextMoney") ?? "").Contains("\"" + user.Money + "\""); t++) player.Do("wait 0.25");
            Assert.Contains("\"" + user.Money + "\"", player.Look(Bottom + "UserInfo/TextMoney"));
        }

        [Fact]
        public void SpinTakesTheStakeAndShowsTheMoneyAfterTheWinIsCollected()
        {
            using var player = new Player();
            var seat = player.EnterGame(NameID);
            Assert.True(player.Until(Bet + "Total/TextTotalBet", "\"9\"", 60), player.Log.ToString());
            var user = seat.Account;
            lock (user.Lock) user.Money = 5000;
            // Fruit 0 across the middle row: line 1 wins 2 x 3; the stand-in keeps the 6 until the client collects it (85).
            ((FruitsSlotHook)seat.Room.Hook).Random = new Dice(1, 2, 3, 4, 5, 0, 0, 0, 0, 0, 6, 7, 8, 9, 1);
            player.Click(Start);
            RoundOver(player, user, 5000);
            Assert.True(user.Money >= 4991, player.Log.ToString());
            for (var t = 0; t < 80 && user.Money != 4997; t++) player.Do("wait 0.25");
            Assert.Equal(4997, user.Money);
            Assert.True(player.Until(Bottom + "UserInfo/TextMoney", "\"4997\""), player.Log.ToString());
        }

        [Fact]
        public void BetUpAndDownAreAnsweredByTheTableAndWrap()
        {
            using var player = new Player();
            var user = Enter(player);
            player.Click(Bet + "Single/ButtonPlus");
            Assert.True(player.Until(Bet + "Single/TextSingleBet", "\"2\""), player.Log.ToString());
            Assert.True(player.Until(Bet + "Total/TextTotalBet", "\"18\""), player.Log.ToString());
            player.Click(Bet + "Single/ButtonMinus");
            Assert.True(player.Until(Bet + "Single/TextSingleBet", "\"1\""), player.Log.ToString());
            player.Click(Bet + "Single/ButtonMinus");
            Assert.True(player.Until(Bet + "Single/TextSingleBet", "\"10\""), player.Log.ToString());
            player.Click(Start);
            RoundOver(player, user, 5000);
            Assert.True(user.Money >= 4910, player.Log.ToString());
        }

        [Fact]
        public void BetUpIsRefusedWhenTheStakeIsMoreThanTheMoney()
        {
            using var player = new Player();
            var user = Enter(player);
            lock (user.Lock) user.Money = 10;
            player.Click(Bet + "Single/ButtonPlus");
            player.Do("wait 2");
            Assert.Contains("\"1\"", player.Look(Bet + "Single/TextSingleBet"));
        }

        [Fact]
        public void AMaryFruitOnEveryReelPlaysTheLittleMaryUntilACornerTakesTheLastChance()
        {
            using var player = new Player();
            var seat = player.EnterGame(NameID);
            Assert.True(player.Until(Bet + "Total/TextTotalBet", "\"9\"", 60), player.Log.ToString());
            var user = seat.Account;
            lock (user.Lock) user.Money = 5000;
            // No line wins, fruit 10 on every reel (one chance); then cell 5 (fruit 4, one centre fruit like it) and the corner 0.
            ((FruitsSlotHook)seat.Room.Hook).Random = new Dice(10, 0, 10, 0, 10, 1, 2, 3, 4, 5, 6, 10, 7, 10, 8, 5, 1, 2, 3, 4, 0, 0, 0, 0, 0);
            player.Click(Start);
            Assert.True(player.Until(Ui + "Little/Root/Panel/Money", null, 90), player.Log.ToString());
            Assert.Equal(5000 - 9 + 8, user.Money);
            player.Click(Ui + "Little/Root/Panel/ButtonReturn");
            Assert.Contains("(inactive)", player.Look(Ui + "Little/Root"));
            Assert.True(player.Until(Bottom + "UserInfo/TextMoney", "\"4999\""), player.Log.ToString());
        }

        [Fact]
        public void MaxBetTakesTheHighestMultiple()
        {
            using var player = new Player();
            Enter(player);
            player.Click(Bottom + "ButtonMostBet");
            Assert.True(player.Until(Bet + "Single/TextSingleBet", "\"10\""), player.Log.ToString());
            Assert.True(player.Until(Bet + "Total/TextTotalBet", "\"90\""), player.Log.ToString());
        }

        [Fact]
        public void AutoSpinsUntilStopped()
        {
            using var player = new Player();
            // Each spin draws 15 fruits; rows 0,1,2,3,4 make no line and no little Mary (fruit 10), which would spin on its own.
            Enter(player, new Dice(Enumerable.Range(0, 15 * 40).Select(i => i % 5).ToArray()));
            player.Click(Bottom + "ButtonStartAuto");
            Assert.True(player.Until(Bottom + "ButtonStopAuto"), player.Log.ToString());
            for (var t = 0; t < 160 && Spins(player) < 2; t++) player.Do("wait 0.25");
            Assert.True(Spins(player) >= 2, player.Log.ToString());
            player.Click(Bottom + "ButtonStopAuto");
            Assert.True(player.Until(Bottom + "ButtonStartAuto"), player.Log.ToString());
            player.Do("wait 8");
            var spins = Spins(player);
            player.Do("wait 5");
            Assert.Equal(spins, Spins(player));
        }

        [Fact]
        public void HelpOpensAndCloses()
        {
            using var player = new Player();
            Enter(player);
            player.Click(Top + "ButtonHelp");
            Assert.True(player.Until(Ui + "HelpPanel/Root"), player.Log.ToString());
            player.Click(Ui + "HelpPanel/Root/ButtonRight");
            player.Click(Ui + "HelpPanel/Root/ButtonReturn");
            Assert.Contains("(inactive)", player.Look(Ui + "HelpPanel/Root"));
        }

        /// <summary>
        /// A dropped room connection: the room reconnects and the table, which forgot the player, gives the
        /// station with multiple 1; the game sends it the multiple it held (91, 2), so the next raise makes 3.
        /// Leaving, coming back and leaving again: the hall lists every game each time.
        /// </summary>
        [Fact]
        public void ADroppedRoomConnectionResyncsTheMultipleAndLeavingTwiceBringsBackTheWholeGameList()
        {
            using var player = new Player();
            var seat = player.EnterGame(NameID);
            Assert.True(player.Until(Bet + "Total/TextTotalBet", "\"9\"", 60), player.Log.ToString());
            player.Click(Bet + "Single/ButtonPlus");
            Assert.True(player.Until(Bet + "Total/TextTotalBet", "\"18\""), player.Log.ToString());
            seat.Connection.Close();
            Assert.True(player.Until(Bet + "Total/TextTotalBet", "\"9\"", 60), player.Log.ToString());
            player.Click(Bet + "Single/ButtonPlus");
            // without the resync the table would answer 2
            Assert.True(player.Until(Bet + "Single/TextSingleBet", "\"3\""), player.Log.ToString());
            void Leave()
            {
                var hall = seat.Account.Hall;
                player.Click(Top + "ButtonReturn");
                Assert.True(player.Until("UIRoot/PopupRoot/CellInteraction.PopGameSetting/Options/btn_return"), player.Log.ToString());
                player.Click("UIRoot/PopupRoot/CellInteraction.PopGameSetting/Options/btn_return");
                Assert.True(player.Until("UIRoot/NormalRoot/HallInterface.HallView", null, 60), player.Log.ToString());
                Assert.Null(player.Look(Ui.TrimEnd('/')));
                // the hall logs in again and lists the games anew
                for (var t = 0; t < 80 && (seat.Account.Hall == null || seat.Account.Hall == hall); t++) player.Do("wait 0.25");
                foreach (var game in Player.World.Catalog.Games)
                {
                    for (var t = 0; t < 40 && player.Look(game.NameID.ToString()) == null; t++) player.Do("wait 0.25");
                    Assert.True(player.Look(game.NameID.ToString()) != null, game.NameID + "\n" + player.Log);
                }
            }
            Leave();
            player.EnterRoom(NameID);
            Assert.True(player.Until(Bet + "Total/TextTotalBet", "\"9\"", 60), player.Log.ToString());
            Leave();
        }
    }
}
