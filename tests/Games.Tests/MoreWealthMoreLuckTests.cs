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
            var user = EnterGame(player);
            var before = user.Money;
            player.Click(Bottom + "/ButtonStart/ImageArea");
            // the reels turn (start hidden), stop and the result lines fly in: start shows again with the win and the money
            for (var t = 0; t < 80 && !player.Look(Bottom + "/ButtonStart").Contains("(inactive)"); t++) player.Do("wait 0.25");
            Assert.True(player.Until(Bottom + "/ButtonStart", null, 20), player.Log.ToString());
            var shown = player.Look(Bottom + "/WinScoreInfo/TextWinScore").Split('"')[1];
            var win = shown.Length == 0 ? 0 : long.Parse(shown); // no win leaves the win text as it was (blank)
            Assert.Equal(before - 25 + win, user.Money);
            Assert.Contains("\"" + UtilsTool.GetMoneyStringByLongWithSymbol(user.Money) + "\"", player.Look(Bottom + "/MyInfo/TextMoney"));
        }

        [Fact]
        public void LeaveReturnsToTheHall()
        {
            using var player = new Player();
            EnterGame(player);
            player.Click("MoreWealth/Root/UIFront/Top/ButtonReturn");
            Assert.True(player.Until("UIRoot/PopupRoot/CellInteraction.PopGameSetting/Options/btn_return"), player.Log.ToString());
            player.Click("UIRoot/PopupRoot/CellInteraction.PopGameSetting/Options/btn_return");
            Assert.True(player.Until("UIRoot/NormalRoot/HallInterface.HallView", null, 60), player.Log.ToString());
            Assert.Null(player.Look("MoreWealth"));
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
