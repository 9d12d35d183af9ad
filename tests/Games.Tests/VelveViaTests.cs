using ServerStandIn;
using Xunit;

namespace Games.Tests
{
    /// <summary>VelveVia (the animal wheel, NameID 109) from the start: hall, room, game, act, read, leave.</summary>
    public class VelveViaTests
    {
        const string Ui = "VelveVia/";
        const string Bottom = Ui + "Root/FrontUI/Buttom/";
        const string Top = Ui + "Root/FrontUI/Top/";
        const string Middle = Ui + "Root/MiddleUI/";
        const string Self3 = Middle + "BetInfo/Item3/Self";
        const string Pop = "UIRoot/PopupRoot/PopMessageView/Template(Clone)/Text";

        /// <summary>Enters the game through the hall; answers the player's account.</summary>
        static Account Enter(Player player)
        {
            var user = player.EnterGame(109);
            Assert.True(player.Until(Bottom + "UserInfo/TextName", "guest", 60), player.Log.ToString());
            return user.Account;
        }

        /// <summary>Waits for a bet phase with time enough to act in it.</summary>
        static void WaitBetPhase(Player player)
        {
            // It waits for the exact text "14", not just any count; if the current phase is
            // already below that, the wait runs on into the next bet phase.
            Assert.True(player.Until(Middle + "BetTime/TextbetTime", "\"14\"", 60), player.Log.ToString());
        }

        [Fact]
        public void ABetIsSettledThenRepeatedAndCleared()
        {
            using var player = new Player();
            var account = Enter(player);
            WaitBetPhase(player);
            var gold = account.Money;
            player.Click(Bottom + "Chips/ButtonChip1");
            player.Click(Middle + "BetArea/ButtonArea3");
            // With ButtonChip1 chosen, one click on area 3 shows 100 as both the user's own bet
            // and the area's total, and the account drops by that 100.
            Assert.True(player.Until(Self3 + "/TextBetMoney", "\"100\""), player.Log.ToString());
            Assert.Contains("\"100\"", player.Look(Middle + "BetInfo/Item3/Total/TextBetMoney"));
            Assert.Equal(gold - 100, account.Money);

            Assert.True(player.Until(Middle + "RecordList/Mask/Content/Item0", null, 40), player.Log.ToString());
            WaitBetPhase(player);
            // Once a round has passed, the own-bet row of area 3 is hidden at the new bet phase,
            // so a repeat has something to restore while the table starts empty.
            Assert.Contains("(inactive)", player.Look(Self3));
            gold = account.Money;
            player.Click(Bottom + "ButtonRepeat");
            Assert.True(player.Until(Self3 + "/TextBetMoney", "\"100\""), player.Log.ToString());
            Assert.Equal(gold - 100, account.Money);
            player.Click(Bottom + "ButtonClear");
            // The row is polled up to 40 times at 0.25 steps until hidden; clearing must also
            // refund the repeated 100, bringing money back to its value before the repeat.
            for (var t = 0; t < 40 && !player.Look(Self3).Contains("(inactive)"); t++) player.Do("wait 0.25");
            Assert.Contains("(inactive)", player.Look(Self3));
            Assert.Equal(gold, account.Money);
        }

        [Fact]
        public void HelpRankNothingToRepeatAndLeave()
        {
            using var player = new Player();
            Enter(player);
            player.Click(Top + "ButtonHelp");
            Assert.True(player.Until(Ui + "HelpPanel/Root/Rate/Text11", "\"100\""), player.Log.ToString());
            player.Click(Ui + "HelpPanel/Root/ButtonExit");
            Assert.Contains("(inactive)", player.Look(Ui + "HelpPanel/Root"));

            player.Click(Top + "ButtonRank");
            Assert.True(player.Until(Ui + "RankPanel/Root/RankList/Mask/Content/Item/TextName", "guest"), player.Log.ToString());
            player.Click(Ui + "RankPanel/Root/ButtonExit");
            Assert.Contains("(inactive)", player.Look(Ui + "RankPanel/Root"));

            WaitBetPhase(player);
            player.Click(Bottom + "ButtonRepeat");
            Assert.True(player.Until(Pop, "上一局无下注数据"), player.Log.ToString());

            player.Click(Top + "ButtonExit");
            Assert.True(player.Until("UIRoot/PopupRoot/CellInteraction.PopGameSetting/Options/btn_return"), player.Log.ToString());
            player.Click("UIRoot/PopupRoot/CellInteraction.PopGameSetting/Options/btn_return");
            Assert.True(player.Until("UIRoot/NormalRoot/HallInterface.HallView", null, 60), player.Log.ToString());
            // Trimming the slash gives the game's root path; once back in the hall, Look finds
            // nothing there.
            Assert.Null(player.Look(Ui.TrimEnd('/')));
        }
    }
}
