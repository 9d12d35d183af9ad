using System.Linq;
using ServerStandIn;
using Xunit;

namespace Games.Tests
{
    /// <summary>Baccarat_New (2D baccarat table, NameID 102): each job from the hall through the room to the table and back.</summary>
    public class Baccarat_NewTests
    {
        const int NameID = 102;
        const string Ui = "NEW_BJLGAMEUI/";
        /// <summary>
        /// The countdown text that Betting parses; between rounds it switches to the rest text,
        /// which the repeat and history tests wait on.
        /// </summary>
        const string Tip = Ui + "OtherPages/SmallTips/Text";
        /// <summary>
        /// Chip buttons are children named by index (in these tests 0 stakes 100 and 1 stakes 500),
        /// and the Repeat button sits beside them.
        /// </summary>
        const string Chips = Ui + "MyInfo/BetButtons/";
        /// <summary>
        /// Per-area stake labels, named by the same index that DesKButtons uses; for example
        /// MyBet/2/Text reads "100" after chip 0 is placed on area 2.
        /// </summary>
        const string MyBet = Ui + "BetInfo/MyBet/";
        const string Settings = Ui + "OtherPages/Settings/";
        const string Pop = "UIRoot/PopupRoot/PopMessageView/Template(Clone)/Text";

        /// <summary>Goes from the login through the hall and a room to the table (Player.EnterGame); answers the account.</summary>
        static Account Enter(Player player)
        {
            var user = player.EnterGame(NameID).Account;
            // The money icon appearing is the sign that the table has been drawn; a failure prints
            // the Player log.
            Assert.True(player.Until(Ui + "MyInfo/Icon/money", null, 60), player.Log.ToString());
            return user;
        }

        /// <summary>Waits for a bet phase with a few seconds left, then bets one chip of the type on the area.</summary>
        static void Bet(Player player, int chip, int area)
        {
            // Polls in quarter-second waits, 240 at most, so a round in its rest or dealing phase
            // is waited out until the next bet phase.
            for (var t = 0; t < 240 && !Betting(player.Look(Tip)); t++) player.Do("wait 0.25");
            Assert.True(Betting(player.Look(Tip)), player.Log.ToString());
            // The chip is chosen before the area; clicking the area then places one chip of that
            // value.
            player.Click(Chips + chip);
            player.Click(Ui + "DesKButtons/" + area);
        }

        static bool Betting(string tip)
        {
            // A null look (the tip not in the scene) counts as no bet phase.
            var at = tip == null ? -1 : tip.IndexOf("赶紧下注:");
            // The five characters of the marker are skipped and the closing quote trimmed, so a
            // tip ending "赶紧下注:7" gives 7, enough to bet, while 3 gives false and the wait goes on
            // to the next phase; a hidden tip still holding old text is rejected.
            return at >= 0 && !tip.Contains("(inactive)") && int.TryParse(tip.Substring(at + 5).Trim('"'), out var left) && left >= 4;
        }

        [Fact]
        public void BetWithAChipOnAnAreaTakesTheStakeAndShowsIt()
        {
            using var player = new Player();
            var user = Enter(player);
            var before = user.Money;
            Bet(player, 1, 0);
            // Chip 1 stakes 500: the area 0 label must read "500" and the account must lose
            // exactly that.
            Assert.True(player.Until(MyBet + "0/Text", "\"500\"", 10), player.Log.ToString());
            Assert.Equal(before - 500, user.Money);
        }

        [Fact]
        public void BetOnZhuangAfterXianIsRefused()
        {
            using var player = new Player();
            var user = Enter(player);
            var before = user.Money;
            Bet(player, 0, 0);
            // The first bet on area 0 must land before the opposite area is tried.
            Assert.True(player.Until(MyBet + "0/Text", "\"100\"", 10), player.Log.ToString());
            player.Click(Ui + "DesKButtons/1");
            // The refusal comes as a popup, and the money still at before - 100 shows that the
            // refused bet took nothing.
            Assert.True(player.Until(Pop, "不可同时下注庄闲两个区域", 10), player.Log.ToString());
            Assert.Equal(before - 100, user.Money);
        }

        [Fact]
        public void RoundDealsSettlesAndPaysWhatTheSettlementShows()
        {
            using var player = new Player();
            var user = Enter(player);
            var before = user.Money;
            Bet(player, 0, 0);
            Assert.True(player.Until(Ui + "OtherPages/WinOrLose/changeMoney", null, 60), player.Log.ToString());
            // The settlement's signed net change sits between the first pair of quotes; a lost 100
            // stake, for example, shows -100 and must leave before - 100 in the account.
            var shown = player.Look(Ui + "OtherPages/WinOrLose/changeMoney").Split('"')[1];
            Assert.Equal(before + long.Parse(shown), user.Money);
        }

        [Fact]
        public void RepeatBetPlacesLastRoundsBetsAtTheNextBetPhase()
        {
            using var player = new Player();
            var user = Enter(player);
            Bet(player, 0, 2);
            Assert.True(player.Until(MyBet + "2/Text", "\"100\"", 10), player.Log.ToString());
            // Repeat is pressed during the same bet phase that holds the bet; the rest phase that
            // follows comes after the round has settled.
            player.Click(Chips + "Repeat");
            Assert.True(player.Until(Tip, "休息一下", 60), player.Log.ToString());
            // Money is read between rounds, so the drop checked below is the repeated stake of 100
            // alone.
            var settled = user.Money;
            Assert.True(player.Until(Tip, "赶紧下注", 30), player.Log.ToString());
            Assert.True(player.Until(MyBet + "2/Text", "\"100\"", 10), player.Log.ToString());
            Assert.Equal(settled - 100, user.Money);
        }

        [Fact]
        public void HistoryShowsTheRoundsPlayed()
        {
            using var player = new Player();
            Enter(player);
            Assert.True(player.Until(Tip, "赶紧下注", 60), player.Log.ToString());
            // keys at the table leave the bet countdown shown
            player.Do("key A");
            player.Do("key W");
            player.Do("wait 0.5");
            Assert.Contains("赶紧下注", player.Look(Tip));
            Assert.True(player.Until(Tip, "休息一下", 60), player.Log.ToString());
            player.Click(Ui + "Buttons/History");
            var page = Ui + "OtherPages/HistoryPanel/HistoryPage/";
            Assert.True(player.Until(page + "zhuang/Text"), player.Log.ToString());
            // Each history label shows its count in quotes; the sum counts the rounds, so at least
            // one round must be recorded after the first rest phase.
            var count = new[] { "zhuang", "xian", "he" }.Sum(a => int.Parse(player.Look(page + a + "/Text").Split('"')[1]));
            Assert.True(count >= 1, player.Log.ToString());
        }

        [Fact]
        public void PlayerListRulesChangeDeskAndSettingsOpen()
        {
            using var player = new Player();
            Enter(player);
            player.Click(Ui + "Buttons/PlayerList");
            Assert.True(player.Until(Ui + "OtherPages/UserPanel/playerPage/Nums/Text", "当前无座玩家共有"), player.Log.ToString());
            // The dark backdrop is clicked to close the player list before the settings menu is
            // opened.
            player.Click(Ui + "OtherPages/blackBG");
            player.Click(Ui + "Buttons/Setting");
            player.Click(Settings + "Rules");
            Assert.True(player.Until(Ui + "OtherPages/HistoryPanel/RulesPage"), player.Log.ToString());
            // The settings menu is opened again before each of its options is clicked.
            player.Click(Ui + "Buttons/Setting");
            player.Click(Settings + "ChangeDesk");
            Assert.True(player.Until(Pop, "功能暂未开放"), player.Log.ToString());
            player.Click(Ui + "Buttons/Setting");
            player.Click(Settings + "Setting");
            Assert.True(player.Until("UIRoot/PopupRoot/CellInteraction.PopGameSetting/Options/btn_return"), player.Log.ToString());
        }

        [Fact]
        public void LeaveReturnsToTheHall()
        {
            using var player = new Player();
            var user = Enter(player);
            player.Click(Ui + "Buttons/Setting");
            player.Click(Settings + "Exit");
            // Leaving mid-game first asks for confirmation in a message box.
            Assert.True(player.Until("UIRoot/PopupRoot/MessageBox/Panel/Content", "强行退出"), player.Log.ToString());
            player.Click("UIRoot/PopupRoot/MessageBox/Panel/ButtonSure");
            Assert.True(player.Until("UIRoot/NormalRoot/HallInterface.HallView", null, 30), player.Log.ToString());
            // The server side must have freed the seat: no user of this account is left seated in
            // any room of game 102.
            Assert.DoesNotContain(Player.World.Catalog.FindGame(NameID).Rooms.SelectMany(r => r.Users), u => u.Account == user && u.Seated);
        }
    }
}
