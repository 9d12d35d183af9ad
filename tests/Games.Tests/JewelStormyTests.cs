using System.Text.RegularExpressions;
using ServerStandIn;
using Xunit;

namespace Games.Tests
{
    /// <summary>JewelStormy (6x6 gem board over a wall, NameID 114): each job from the hall through the room to the game and back.</summary>
    public class JewelStormyTests
    {
        const int NameID = 114;
        // GameResource (the scene's entry) makes the game UI from the prefab GameUI.
        const string Ui = "GameUI/";
        const string Top = Ui + "Top/";
        const string Lines = Ui + "LineNum/";
        const string Bet = Ui + "BetAndAuto/";

        /// <summary>Goes from the hall into the game and waits for its station: the money, 5 lines at 10.</summary>
        static RoomUser Enter(Player player)
        {
            var user = player.EnterGame(NameID);
            // The value is wrapped in quotes so that the shown text must contain the whole number,
            // not just part of it; the 60-second limit covers the scene load.
            Assert.True(player.Until(Top + "GamePointTotal", "\"" + user.Account.Money + "\"", 60), player.Log.ToString());
            Assert.True(player.Until(Lines + "LineNumText", "\"5\""), player.Log.ToString());
            Assert.True(player.Until(Lines + "LineMoneyText", "\"10\""), player.Log.ToString());
            return user;
        }

        static int Rounds(Player player)
        {
            // The log only grows, so this counts every occurrence since the client started, never
            // just those since the last call.
            return Regex.Matches(player.Log.ToString(), "BeginGameDropOver").Count;
        }

        /// <summary>Steps frames until the shown money and game points are the stand-in's after the round (the wins since `start`).</summary>
        static void Settled(Player player, RoomUser user, long start)
        {
            // 240 waits of 0.25 s allow up to 60 seconds of frames.
            for (var t = 0; t < 240; t++)
            {
                var money = user.Account.Money;
                // A missing object reads as "", so the loop keeps waiting instead of throwing. For
                // example, with start 950 and money 1030, the total must show 1030 and the current
                // points 80.
                if ((player.Look(Top + "GamePointTotal") ?? "").Contains("\"" + money + "\"")
                    && (player.Look(Top + "GamePointCurrent") ?? "").Contains("\"" + (money - start) + "\"")) return;
                player.Do("wait 0.25");
            }
            Assert.Fail(player.Log.ToString());
        }

        [Fact]
        public void StartPlaysTheBoardOutStepByStepAndShowsTheWins()
        {
            using var player = new Player();
            var user = Enter(player);
            var before = user.Account.Money;
            player.Click(Bet + "StartButton");
            Assert.True(player.Until(Top + "PassText", "第一关"), player.Log.ToString());
            // The default bet is 5 lines × 10 = 50, taken when the round starts.
            Assert.True(player.Until(Top + "GamePointTotal", "\"" + (before - 50) + "\""), player.Log.ToString());
            for (var t = 0; t < 120 && Rounds(player) < 1; t++) player.Do("wait 0.25");
            // Passing before - 50 makes the current points equal only the wins of this round.
            Settled(player, user, before - 50);
        }

        [Fact]
        public void LinesAndLineStakeMakeTheBet()
        {
            using var player = new Player();
            var user = Enter(player);
            // Two reductions take 5 lines to 3 and one raise takes 10 to 20, so the bet checked
            // below is 3 × 20 = 60.
            player.Click(Lines + "ReduceLineNum");
            player.Click(Lines + "ReduceLineNum");
            player.Click(Lines + "AddLineMoney");
            Assert.True(player.Until(Lines + "LineNumText", "\"3\""), player.Log.ToString());
            Assert.True(player.Until(Lines + "LineMoneyText", "\"20\""), player.Log.ToString());
            Assert.DoesNotContain("(inactive)", player.Look(Lines + "Lines/Line4/UnSelect"));
            var before = user.Account.Money;
            player.Click(Bet + "StartButton");
            Assert.True(player.Until(Top + "GamePointTotal", "\"" + (before - 60) + "\""), player.Log.ToString());
        }

        [Fact]
        public void AutoPlaysRoundsUntilTurnedOff()
        {
            using var player = new Player();
            Enter(player);
            player.Click(Bet + "AutoButton");
            // This allows up to 120 seconds for two rounds.
            for (var t = 0; t < 480 && Rounds(player) < 2; t++) player.Do("wait 0.25");
            Assert.True(Rounds(player) >= 2, player.Log.ToString());
            player.Click(Bet + "UnAutoButton");
            Assert.True(player.Until(Bet + "AutoButton"), player.Log.ToString());
            // The 20-second wait lets any round already running finish; the count must then stay
            // the same over the next 8 seconds.
            player.Do("wait 20");
            var rounds = Rounds(player);
            player.Do("wait 8");
            Assert.Equal(rounds, Rounds(player));
        }

        [Fact]
        public void HelpOpensAndCloses()
        {
            using var player = new Player();
            Enter(player);
            player.Click(Top + "ButtonHelp");
            Assert.True(player.Until(Ui + "Help/CurrentPage", "\"1\""), player.Log.ToString());
            player.Click(Ui + "Help/Close");
            Assert.Contains("(inactive)", player.Look(Ui + "Help"));
            player.Click(Top + "ButtonSetting");
            Assert.True(player.Until(Ui + "Setting"), player.Log.ToString());
            player.Click(Ui + "Setting/Close");
            Assert.Contains("(inactive)", player.Look(Ui + "Setting"));
        }

        [Fact]
        public void DrillsBreakTheWallsUpToTheTreasureSearchThenTheSettleLeavesToTheHall()
        {
            using var player = new Player();
            Enter(player);
            player.Click(Bet + "AutoButton");
            // The long limits cover several auto rounds needed to reach the second stage and then
            // the search.
            Assert.True(player.Until(Top + "PassText", "第二关", 300), player.Log.ToString());
            Assert.True(player.Until(Ui + "Search/Box2", null, 400), player.Log.ToString());
            Assert.Contains("(inactive)", player.Look(Ui + "Board"));
            player.Click(Ui + "Search/Box2");
            Assert.True(player.Until(Ui + "Search/Box2/Text", "0\""), player.Log.ToString());
            Assert.True(player.Until(Ui + "Settle/ReturnHall"), player.Log.ToString());
            player.Click(Ui + "Settle/ReturnHall");
            Assert.True(player.Until("UIRoot/NormalRoot/HallInterface.HallView", null, 60), player.Log.ToString());
            // GameUI without its trailing slash is the root object; it must be gone after
            // returning to the hall.
            Assert.Null(player.Look(Ui.TrimEnd('/')));
        }
    }
}
