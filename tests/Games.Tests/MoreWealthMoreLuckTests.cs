using System.Linq;
using ServerStandIn;
using Xunit;

namespace Games.Tests
{
    /// <summary>MoreWealthMoreLuck (the 5x3 slot, NameID 115) from the start: hall, room, game, act, read.</summary>
    public class MoreWealthMoreLuckTests
    {
        const string Bottom = "MoreWealth/Root/UIFront/Buttom";

        /// <summary>Enters the game through the hall and waits for the station (the total bet shown); answers the account.</summary>
        static Account EnterGame(Player player)
        {
            var user = player.EnterGame(115).Account;
            Assert.True(player.Until(Bottom + "/TotalBetInfo/TextTotalBet", "\"25\"", 60), player.Log.ToString());
            return user;
        }

        [Fact]
        public void TheSpinPaysWhatTheResultShows()
        {
            using var player = new Player();
            var seat = player.EnterGame(115);
            var user = seat.Account;
            Assert.True(player.Until(Bottom + "/TotalBetInfo/TextTotalBet", "\"25\"", 60), player.Log.ToString());
            // symbol 1 on the first three of the top row (index column x 3 + row) wins 2; then a spin of rows 1,2,3,4,5 wins nothing
            var dice = new Dice(1, 1, 1, 1, 2, 2, 1, 3, 3, 4, 4, 4, 5, 5, 5, 1, 1, 1, 2, 2, 2, 3, 3, 3, 4, 4, 4, 5, 5, 5);
            ((MoreWealthHook)seat.Room.Hook).Random = dice;
            var before = user.Money;
            player.Click(Bottom + "/ButtonStart/ImageArea");
            // the reels turn (start hidden), stop and the result lines fly in: start shows again with the win and the money
            for (var t = 0; t < 80 && !player.Look(Bottom + "/ButtonStart").Contains("(inactive)"); t++) player.Do("wait 0.25");
            Assert.True(player.Until(Bottom + "/ButtonStart", null, 20), player.Log.ToString());
            Assert.Contains("\"2\"", player.Look(Bottom + "/WinScoreInfo/TextWinScore"));
            Assert.Equal(before - 25 + 2, user.Money);
            Assert.Contains("\"" + UtilsTool.GetMoneyStringByLongWithSymbol(user.Money) + "\"", player.Look(Bottom + "/MyInfo/TextMoney"));
            // the win panel shows the win and, closing, lets the next spin start
            Assert.True(player.Until("MoreWealth/WinPanel/Root", null, 10), player.Log.ToString());
            for (var t = 0; t < 40 && !player.Look("MoreWealth/WinPanel/Root").Contains("(inactive)"); t++) player.Do("wait 0.25");
            player.Click(Bottom + "/ButtonStart/ImageArea");
            for (var t = 0; t < 40 && dice.Draws < 30; t++) player.Do("wait 0.25");
            Assert.Equal(before - 25 + 2 - 25, user.Money);
        }

        [Fact]
        public void FiveTopSymbolsOnARowWinThePondAndTheWinnerShowsInTheJackpotRank()
        {
            using var player = new Player();
            var seat = player.EnterGame(115);
            Assert.True(player.Until(Bottom + "/TotalBetInfo/TextTotalBet", "\"25\"", 60), player.Log.ToString());
            // symbol 9 across the first row (index column x 3 + row), nothing on the others
            ((MoreWealthHook)seat.Room.Hook).Random = new Dice(9, 1, 2, 9, 3, 4, 9, 5, 6, 9, 7, 8, 9, 1, 2);
            var before = seat.Account.Money;
            player.Click(Bottom + "/ButtonStart/ImageArea");
            for (var t = 0; t < 80 && seat.Account.Money == before; t++) player.Do("wait 0.25");
            Assert.True(seat.Account.Money > before + 10000, player.Log.ToString());
            player.Click("MoreWealth/Root/UIFront/Top/ButtonRecord");
            Assert.True(player.Until("MoreWealth/RankPanel/Root/List/Mask/Content/Item/TextName", seat.Account.NickName), player.Log.ToString());
            player.Click("MoreWealth/RankPanel/Root/ButtonExit");
            Assert.Contains("(inactive)", player.Look("MoreWealth/RankPanel/Root"));
        }

        [Fact]
        public void HelpPagesThroughAndCloses()
        {
            using var player = new Player();
            EnterGame(player);
            player.Click("MoreWealth/Root/UIFront/Top/ButtonHelp");
            Assert.True(player.Until("MoreWealth/HelpPanel/Root"), player.Log.ToString());
            player.Click("MoreWealth/HelpPanel/Root/ButtonRight");
            player.Click("MoreWealth/HelpPanel/Root/ButtonExit");
            Assert.Contains("(inactive)", player.Look("MoreWealth/HelpPanel/Root"));
        }

        [Fact]
        public void AutoSpinsUntilTurnedOffAndStopShowsStartAgain()
        {
            using var player = new Player();
            var seat = player.EnterGame(115);
            Assert.True(player.Until(Bottom + "/TotalBetInfo/TextTotalBet", "\"25\"", 60), player.Log.ToString());
            // 15 symbols a spin (index column x 3 + row): rows 1,2,3,4,5 win nothing, so no win panel holds a round up.
            var dice = new Dice(Enumerable.Range(0, 15 * 40).Select(i => i / 3 % 5 + 1).ToArray());
            ((MoreWealthHook)seat.Room.Hook).Random = dice;
            player.Click(Bottom + "/ButtonAuto/ImageArea");
            for (var t = 0; t < 400 && dice.Draws < 2 * 15; t++) player.Do("wait 0.25");
            Assert.True(dice.Draws >= 2 * 15, player.Log.ToString());
            player.Click(Bottom + "/ButtonAuto/ImageArea");
            // the round running ends, and no other starts
            Assert.True(player.Until(Bottom + "/ButtonStart", null, 40), player.Log.ToString());
            player.Do("wait 4");
            var draws = dice.Draws;
            player.Do("wait 8");
            Assert.Equal(draws, dice.Draws);
            // a hand spin stopped at once shows start again
            player.Click(Bottom + "/ButtonStart/ImageArea");
            Assert.True(player.Until(Bottom + "/ButtonStop", null, 10), player.Log.ToString());
            player.Click(Bottom + "/ButtonStop/ImageArea");
            Assert.True(player.Until(Bottom + "/ButtonStart", null, 10), player.Log.ToString());
            Assert.Equal(draws + 15, dice.Draws);
        }

        /// <summary>
        /// Coming back, the game sends the table the multiple of the earlier visit (96) before it shows
        /// the station (the table forgot it and says 1); the table's answer shows that multiple and the
        /// next raise goes on from it.
        /// </summary>
        [Fact]
        public void LeaveReturnsToTheHallAndComingBackSyncsTheMultiple()
        {
            using var player = new Player();
            var user = EnterGame(player);
            player.Click(Bottom + "/SingleBetInfo/ButtonPlus");
            Assert.True(player.Until(Bottom + "/TotalBetInfo/TextTotalBet", "\"50\""), player.Log.ToString());
            Assert.Contains("\"2\"", player.Look(Bottom + "/SingleBetInfo/TextBetSingle"));
            var hall = user.Hall;
            player.Click("MoreWealth/Root/UIFront/Top/ButtonReturn");
            Assert.True(player.Until("UIRoot/PopupRoot/CellInteraction.PopGameSetting/Options/btn_return"), player.Log.ToString());
            player.Click("UIRoot/PopupRoot/CellInteraction.PopGameSetting/Options/btn_return");
            Assert.True(player.Until("UIRoot/NormalRoot/HallInterface.HallView", null, 60), player.Log.ToString());
            Assert.Null(player.Look("MoreWealth"));
            // the hall logs in to the platform again; what it asks before that is not answered
            for (var t = 0; t < 80 && (user.Hall == null || user.Hall == hall); t++) player.Do("wait 0.25");
            Assert.True(user.Hall != null && user.Hall != hall, player.Log.ToString());
            // back in: the table has been told 2 and shows what it will charge
            player.EnterRoom(115);
            Assert.True(player.Until(Bottom + "/TotalBetInfo/TextTotalBet", "\"50\"", 60), player.Log.ToString());
            Assert.Contains("\"2\"", player.Look(Bottom + "/SingleBetInfo/TextBetSingle"));
            player.Click(Bottom + "/SingleBetInfo/ButtonPlus");
            // without the sync the table would answer 2 (50)
            Assert.True(player.Until(Bottom + "/TotalBetInfo/TextTotalBet", "\"75\""), player.Log.ToString());
            Assert.Contains("\"3\"", player.Look(Bottom + "/SingleBetInfo/TextBetSingle"));
        }

        [Fact]
        public void TheBetGoesUpAndDownByTheServersAnswer()
        {
            using var player = new Player();
            EnterGame(player);
            player.Click(Bottom + "/SingleBetInfo/ButtonPlus");
            Assert.True(player.Until(Bottom + "/TotalBetInfo/TextTotalBet", "\"50\""), player.Log.ToString());
            Assert.Contains("\"2\"", player.Look(Bottom + "/SingleBetInfo/TextBetSingle"));
            player.Click(Bottom + "/SingleBetInfo/ButtonMinus");
            Assert.True(player.Until(Bottom + "/TotalBetInfo/TextTotalBet", "\"25\""), player.Log.ToString());
            player.Click(Bottom + "/SingleBetInfo/ButtonMinus");
            player.Do("wait 1");
            Assert.Contains("\"1\"", player.Look(Bottom + "/SingleBetInfo/TextBetSingle"));
        }
    }
}
