using ServerStandIn;
using Xunit;

namespace Games.Tests
{
    /// <summary>Forest (the animal wheel, NameID 110) from the start: hall, room, game, act, read, leave.</summary>
    public class ForestTests
    {
        const string Hall = "UIRoot/NormalRoot/HallInterface.HallView";
        const string UserName = Hall + "/Main/Top/UserInfoRoot/UserInfo/UserName";
        const string Pop = "UIRoot/PopupRoot/PopMessageView/Template(Clone)/Text";
        const string UI = "ForestGameUI";
        const string Middle = UI + "/MoveUI/MiddleUI";
        const string Exchange = UI + "/FrontUI/ExchangeChips";
        const string Total = Middle + "/BetArea/BetMessage/TotalBetNum/ChipNum_Text";

        /// <summary>Enters the game through the hall and waits for the wheel's bet phase to begin.</summary>
        static Account EnterForest(Player player)
        {
            var user = player.EnterGame(110);
            Assert.True(player.Until(UI + "/UpUI/TimeTick/TextTitle", "下注倒计时", 60), player.Log.ToString());
            return user.Account;
        }

        /// <summary>Waits for a bet phase with time enough to act in it.</summary>
        static void WaitBetPhase(Player player)
        {
            Assert.True(player.Until(UI + "/UpUI/TimeTick/Text", "\"14\"", 60), player.Log.ToString());
        }

        /// <summary>Buys chips: the slider at the share of the most the gold can buy (the panel opens with the game).</summary>
        static void BuyChips(Player player, string share)
        {
            if (player.Look(Exchange).Contains("(inactive)")) player.Click(Middle + "/Buttons/ExchangeButton");
            Assert.True(player.Until(Exchange + "/Slider"), player.Log.ToString());
            player.Type(Exchange + "/Slider", share);
            player.Click(Exchange + "/sureButton");
        }

        [Fact]
        public void ABetIsEchoedSpunAndSettled()
        {
            using var player = new Player();
            EnterForest(player);
            // settings: the options menu opens the game's settings page
            player.Click(UI + "/UpUI/BtnOption");
            player.Click(UI + "/UpUI/Options/Viewport/Content/Setting");
            Assert.True(player.Until("UIRoot/PopupRoot/CellInteraction.PopGameSetting/Options/btn_return"), player.Log.ToString());
            player.Click("UIRoot/PopupRoot/CellInteraction.PopGameSetting/Options/btn_return");

            BuyChips(player, "0.01");
            Assert.True(player.Until(Middle + "/BetArea/BetMessage/ChipNum/ChipNum_Text", "\"100\""), player.Log.ToString());
            WaitBetPhase(player);
            // bet all: the chosen chip on each of the 12 areas; clear: the table's answer gives them back
            player.Click(Middle + "/Chips/Chip0");
            player.Click(Middle + "/Buttons/AllBetButton");
            Assert.True(player.Until(Total, "\"12\""), player.Log.ToString());
            Assert.True(player.Until(Middle + "/BetArea/BetMessage/ChipNum/ChipNum_Text", "\"88\""), player.Log.ToString());
            player.Click(Middle + "/Buttons/ClearButton");
            Assert.True(player.Until(Total, "\"0\""), player.Log.ToString());
            Assert.True(player.Until(Middle + "/BetArea/BetMessage/ChipNum/ChipNum_Text", "\"100\""), player.Log.ToString());
            player.Click(Middle + "/Chips/Chip1");
            player.Click(Middle + "/BetArea/BetButton/Button3");
            Assert.True(player.Until(Total, "\"5\""), player.Log.ToString());
            Assert.True(player.Until(Middle + "/BetArea/BetMessage/ChipNum/ChipNum_Text", "\"95\""), player.Log.ToString());

            Assert.True(player.Until(UI + "/FrontUI/SettleUI", null, 60), player.Log.ToString());
            Assert.True(player.Until(UI + "/FrontUI/SettleUI/BetMoneyNum", "\"5\""), player.Log.ToString());
            Assert.True(player.Until(UI + "/MoveUI/DownUI/HistoryMessage/HistoryDemo0"), player.Log.ToString());

            // repeat: the next round places the last round's bet again (cleared first, so the echo shows)
            WaitBetPhase(player);
            player.Click(Middle + "/Buttons/ClearButton");
            Assert.True(player.Until(Total, "\"0\""), player.Log.ToString());
            player.Click(Middle + "/Chips/Repeat");
            Assert.True(player.Until(Total, "\"5\""), player.Log.ToString());
        }

        [Fact]
        public void ABetBeyondTheChipsIsRefused()
        {
            using var player = new Player();
            EnterForest(player);
            WaitBetPhase(player);
            player.Click(Middle + "/Chips/Chip0");
            player.Click(Middle + "/BetArea/BetButton/Button0");
            Assert.True(player.Until(Pop, "筹码不足"), player.Log.ToString());
            Assert.Contains("\"0\"", player.Look(Middle + "/BetArea/BetMessage/TotalBetNum/ChipNum_Text"));

            // 10 chips, bet all 12 areas at 1: the table takes the first ten and refuses the rest (70)
            for (var t = 0; t < 40 && player.Look(Pop) != null; t++) player.Do("wait 0.25");
            BuyChips(player, "0.001");
            Assert.True(player.Until(Middle + "/BetArea/BetMessage/ChipNum/ChipNum_Text", "\"10\""), player.Log.ToString());
            player.Click(Middle + "/Buttons/AllBetButton");
            Assert.True(player.Until(Pop, "下注失败"), player.Log.ToString());
            Assert.True(player.Until(Total, "\"10\""), player.Log.ToString());
            Assert.Contains("\"0\"", player.Look(Middle + "/BetArea/BetMessage/ChipNum/ChipNum_Text"));
        }

        [Fact]
        public void ChipsAreBoughtWithGoldAndGoBackWhenLeavingToTheHall()
        {
            using var player = new Player();
            var user = EnterForest(player);
            var gold = user.Money;
            BuyChips(player, "0.001");
            Assert.True(player.Until(Middle + "/BetArea/BetMessage/ChipNum/ChipNum_Text", "\"10\""), player.Log.ToString());
            Assert.Equal(gold - 100, user.Money);

            player.Click(UI + "/UpUI/BtnOption");
            player.Click(UI + "/UpUI/Options/Viewport/Content/Exit");
            for (var t = 0; t < 240 && player.Look(UI) != null; t++) player.Do("wait 0.25");
            Assert.True(player.Until(UserName, "guest"), player.Log.ToString());
            Assert.Equal(gold, user.Money);
        }
    }
}
