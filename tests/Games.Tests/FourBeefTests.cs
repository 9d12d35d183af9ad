/*
 * Drives the four-seat bull poker client through a scripted Player, from entering the table to
 * settling a round, reading history and rules, and quitting. Each test reaches the desk through
 * Enter or Player.EnterGame, then moves phase by phase by waiting on the State text before it
 * clicks paths built from the constants below. The grab-the-banker test also reads the room hook's
 * Taken list of message ids, to prove that what the screen did reached the desk. Every assertion
 * passes the player's log as its message, so a failed wait shows what the client did up to then.
 */
using System.Linq;
using ServerStandIn;
using Xunit;

namespace Games.Tests
{
    /// <summary>FourBeef (four-seat bull poker, NameID 105): each job from the hall through the room to the desk and back.</summary>
    public class FourBeefTests
    {
        /// <summary>
        /// The game id given to EnterGame, EnterRoom and Catalog.FindGame; every UI path below
        /// starts from the game's root object FBGameUI_New.
        /// </summary>
        const int NameID = 105;
        const string Ui = "FBGameUI_New/";
        const string Buttons = Ui + "BottomUI/FunctionButtons/";
        const string Up = Ui + "BottomUI/UpUI/";
        /// <summary>
        /// The text whose content names the current phase; Enter, Ready and the tests wait on its
        /// phase strings to know when a click will be answered.
        /// </summary>
        const string State = Ui + "BottomUI/GameState/Text";
        const string Popups = Ui + "TopUI/PopUpWindow/";

        /// <summary>Goes from the login through the hall and a room to the table (Player.EnterGame); answers the account.</summary>
        static Account Enter(Player player)
        {
            // EnterGame answers the room seat; only its Account is kept here, while the grab test
            // keeps the seat itself to reach the room hook.
            var user = player.EnterGame(NameID).Account;
            // The desk is counted as loaded once the state text exists at all, whatever it shows,
            // with up to 60 seconds for the login, hall and room steps.
            Assert.True(player.Until(State, null, 60), player.Log.ToString());
            return user;
        }

        /// <summary>Waits for the ready phase and presses ready.</summary>
        static void Ready(Player player)
        {
            // The Prepare click waits for the ready-phase text, because the table may still show
            // another phase (a previous settlement, for example) when a test calls this.
            Assert.True(player.Until(State, "玩家准备", 60), player.Log.ToString());
            player.Click(Buttons + "Prepare");
        }

        [Fact]
        public void ReadyIsToldToTheDeskAndShown()
        {
            using var player = new Player();
            Enter(player);
            Ready(player);
            // The seat-0 prepare marker shows that the client drew its own readiness, and the
            // banker-call phase that follows shows the desk accepted it.
            Assert.True(player.Until(Ui + "BottomUI/UserInfo/User0/PrepareText", null, 10), player.Log.ToString());
            Assert.True(player.Until(State, "玩家叫庄", 20), player.Log.ToString());
        }

        [Fact]
        public void AutoPlayReadiesForTheRound()
        {
            using var player = new Player();
            Enter(player);
            // AutoPlay is pressed without Ready; the round reaching banker call and the AskZhuang
            // button appearing show that auto play readied by itself.
            player.Click(Buttons + "AutoPlay");
            Assert.True(player.Until(State, "玩家叫庄", 60), player.Log.ToString());
            Assert.True(player.Until(Buttons + "AskZhuang", null, 10), player.Log.ToString());
        }

        [Fact]
        public void GrabTheBankerShowTheCardsAndSettle()
        {
            using var player = new Player();
            // EnterGame is called directly instead of Enter because the test needs the seat's room
            // to reach its FourBeefHook.
            var user = player.EnterGame(NameID);
            var hook = (FourBeefHook)user.Room.Hook;
            // Clearing Taken before Ready means any message id found later was sent in this round
            // and not left over from an earlier test in the same room.
            hook.Taken.Clear();
            Ready(player);
            Assert.True(player.Until(State, "玩家叫庄", 20), player.Log.ToString());
            player.Click(Buttons + "AskZhuang");
            Assert.True(player.Until(State, "发牌", 20), player.Log.ToString());
            // The ask-banker id must already be in Taken once dealing starts, since the deal only
            // follows the banker call.
            Assert.Contains((uint)FourBeef.NNCowMessage.HN_C_USER_ASK_ZHUANG, hook.Taken);
            Assert.True(player.Until(Buttons + "ShowTip"), player.Log.ToString());
            // the hint names the hand's bull (or none) before anything is shown
            player.Click(Buttons + "ShowTip");
            Assert.True(player.Until("UIRoot/PopupRoot/PopMessageView/Template(Clone)/Text", "牛", 10), player.Log.ToString());
            player.Click(Buttons + "ShowCard");
            Assert.True(player.Until(Ui + "TopUI/CompleteText_0"), player.Log.ToString());
            // The show-hand message reaches the hook on its own schedule, so the test polls Taken
            // for up to 40 × 0.25 = 10 seconds before the hard check below.
            for (var t = 0; t < 40 && !hook.Taken.Contains((uint)FourBeef.NNCowMessage.HN_C_TAN_PAI_HANDLE); t++) player.Do("wait 0.25");
            Assert.Contains((uint)FourBeef.NNCowMessage.HN_C_TAN_PAI_HANDLE, hook.Taken);
            // The settlement row for seat 0 and the money-change label must both show "0" for this
            // round.
            Assert.True(player.Until(Popups + "SettlePanel/User0/Money", "\"0\"", 30), player.Log.ToString());
            Assert.True(player.Until(Ui + "TopUI/MoneyChange_0", "\"0\"", 10), player.Log.ToString());
        }

        [Fact]
        public void HistoryKeepsThePlayedRound()
        {
            using var player = new Player();
            Enter(player);
            Ready(player);
            // The whole round, with nothing but Ready pressed, has to reach the settlement phase
            // within 60 seconds before the history can hold it.
            Assert.True(player.Until(State, "游戏结算", 60), player.Log.ToString());
            player.Click(Up + "History");
            // The first history entry's NiuNo text must name a bull, which shows the round just
            // played was recorded.
            Assert.True(player.Until(Popups + "HistoryRecord/HistoryList/Viewport/Content/Demo/NiuNo", "牛", 20), player.Log.ToString());
        }

        [Fact]
        public void RulesShowTheOddsAndSettingsOpen()
        {
            using var player = new Player();
            Enter(player);
            player.Click(Up + "Rules");
            // Row 10 of the rules' odds table must show 4; the panel is filled once it opens, so
            // the wait allows 20 seconds.
            Assert.True(player.Until(Popups + "RulesPanel/NiuBeishu/10", "4", 20), player.Log.ToString());
            player.Click(Up + "Setting");
            Assert.True(player.Until(Up + "OptionPanel/MusicSetting"), player.Log.ToString());
            player.Click(Up + "OptionPanel/MusicSetting");
            Assert.True(player.Until("UIRoot/PopupRoot/CellInteraction.PopGameSetting/Options/btn_return"), player.Log.ToString());
        }

        [Fact]
        public void QuitReturnsToTheHall()
        {
            using var player = new Player();
            var user = Enter(player);
            // The hall connection is kept before quitting so the wait below can tell the re-login
            // apart from the old connection.
            var hall = user.Hall;
            player.Click(Up + "Setting");
            player.Click(Up + "OptionPanel/Quit");
            Assert.True(player.Until("UIRoot/NormalRoot/HallInterface.HallView", null, 30), player.Log.ToString());
            // After quitting, no room of this game may hold this account as a seated user.
            Assert.DoesNotContain(Player.World.Catalog.FindGame(NameID).Rooms.SelectMany(r => r.Users), u => u.Account == user && u.Seated);
            // Back at the table once the hall has logged in again: the own stand-up was taken by the table's screen as it
            // went, and that screen, gone with its listeners, answers none of the new one's events.
            for (var t = 0; t < 80 && (user.Hall == null || user.Hall == hall); t++) player.Do("wait 0.25");
            // EnterRoom re-enters from the hall; reaching the ready phase again shows the new
            // table screen answers events.
            player.EnterRoom(NameID);
            Assert.True(player.Until(State, "玩家准备", 60), player.Log.ToString());
            // The check runs on the log of both visits, so any line that names
            // FB_UIActionController fails the test.
            Assert.DoesNotContain("FB_UIActionController", player.Log.ToString());
        }
    }
}
