using Xunit;

namespace Games.Tests
{
    /// <summary>MoreWealthMoreLuck (the 5x3 slot, NameID 115) from the start: hall, room, game, act, read.</summary>
    public class MoreWealthMoreLuckTests
    {
        const string Bottom = "MoreWealth/Root/UIFront/Buttom";

        /// <summary>Enters the game through the hall and waits for the station (the total bet shown).</summary>
        static void EnterGame(Player player)
        {
            player.EnterGame(115);
            Assert.True(player.Until(Bottom + "/TotalBetInfo/TextTotalBet", "\"25\"", 60), player.Log.ToString());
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
