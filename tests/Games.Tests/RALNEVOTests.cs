using ServerStandIn;
using Xunit;

namespace Games.Tests
{
    /// <summary>RALNEVO (hundred-player bull game with a robot banker, NameID 107): the jobs from the hall through the room to the table and back.</summary>
    public class RALNEVOTests
    {
        const string Root = "RALNEVO/";
        const string Tips = Root + "WindowPage/SmallTips/Text";
        const string Chips = Root + "Buttom/BetButtons/";
        const string Buttons = Root + "Buttom/FunButtons/";
        const string Pop = "UIRoot/PopupRoot/PopMessageView";
        const string Users = Root + "WindowPage/UserPanel/";

        /// <summary>Goes from the login through the hall and a room to the table and waits for its snapshot (the robot banker named); answers the account.</summary>
        static Account Enter(Player player)
        {
            var user = player.EnterGame(107).Account;
            Assert.True(player.Until(Root + "Top/Text", "系统庄家", 60), player.Log.ToString());
            return user;
        }

        static bool Shows(Player player, string label, string start)
        {
            var seen = player.Look(Root + "Desk/MyBet/2/" + label);
            return seen != null && !seen.Contains("(inactive)") && seen.Contains(start);
        }

        /// <summary>Runs frames until the object at PATH is active and its tree (objects under "Scroll View" included: a typed path holds no space) holds TEXT.</summary>
        static bool Holds(Player player, string path, string text, double seconds)
        {
            for (var t = 0.0; t < seconds; t += 0.25)
            {
                var tree = player.Do("tree " + path).FindAll(l => !l.StartsWith("["));
                if (tree.Count > 0 && !tree[0].Contains("(inactive)") && string.Join("\n", tree).Contains(text)) return true;
                player.Do("wait 0.25");
            }
            return false;
        }

        static void OpenSettings(Player player)
        {
            player.Click(Buttons + "Setting");
            Assert.True(player.Until(Root + "WindowPage/Settings", null, 5), player.Log.ToString());
        }

        static string Money(long money) { return "\"" + UtilsTool.GetMoneyStringByLong(money) + "\""; }

        [Fact]
        public void BetSettleRepeatAndLeave()
        {
            using var player = new Player();
            var user = Enter(player);
            Assert.True(player.Until(Tips, "下注剩余时间", 60), player.Log.ToString());
            // 50000 is past 1/8 of the player's gold: refused by the table
            player.Click(Chips + "Button4");
            player.Click(Root + "Desk/BetArea/Button0");
            Assert.True(Holds(player, Pop, "已达自身下注上限", 10), player.Log.ToString());
            Assert.Equal(100000, user.Money);
            player.Click(Chips + "Button1");
            player.Click(Root + "Desk/BetArea/Button2");
            Assert.True(player.Until(Root + "Desk/MyBet/2/goldText", "\"1000\"", 10), player.Log.ToString());
            Assert.True(player.Until(Root + "Desk/TotalBet/2", "\"1000\"", 10), player.Log.ToString());
            Assert.Equal(99000, user.Money);
            Assert.True(player.Until(Root + "Buttom/UserPanel/Player0/money", Money(99000), 10), player.Log.ToString());

            // the round's result: the area shows what the player won or lost, the money follows
            for (var t = 0; t < 120 && !Shows(player, "goldText", "\"+") && !Shows(player, "sliverText", "\"-"); t++) player.Do("wait 0.25");
            var change = user.Money - 100000;
            Assert.NotEqual(0, change);
            Assert.True(change > 0
                ? player.Until(Root + "Desk/MyBet/2/goldText", "\"+" + UtilsTool.GetMoneyStringByLong(change) + "\"", 5)
                : player.Until(Root + "Desk/MyBet/2/sliverText", "\"" + UtilsTool.GetMoneyStringByLongWithSymbol(change) + "\"", 5), player.Log.ToString());
            Assert.True(player.Until(Root + "Buttom/UserPanel/Player0/money", Money(user.Money), 10), player.Log.ToString());
            // the settle page shows the round's change
            Assert.True(player.Until(Root + "WindowPage/WinOrLose/changeMoney", UtilsTool.GetMoneyStringByLongWithSymbol(change) + "\"", 10), player.Log.ToString());

            // the history page holds the round: one row, the areas won and lost
            player.Click(Buttons + "history");
            Assert.True(player.Until(Root + "WindowPage/HistoryPanel/HistoryPage/content/clone", null, 5), player.Log.ToString());
            player.Click(Root + "WindowPage/HistoryPanel/bg/ReturnBtn");
            Assert.Contains("(inactive)", player.Look(Root + "WindowPage/HistoryPanel"));

            // repeat: the next bet phase places the last round's bets again
            var settled = user.Money;
            player.Click(Chips + "Repeat");
            Assert.True(player.Until(Root + "Desk/MyBet/2/goldText", "\"1000\"", 40), player.Log.ToString());
            Assert.Equal(settled - 1000, user.Money);

            OpenSettings(player);
            player.Click(Root + "WindowPage/Settings/Exit");
            Assert.True(player.Until("UIRoot/PopupRoot/MessageBox/Panel/ButtonSure"), player.Log.ToString());
            player.Click("UIRoot/PopupRoot/MessageBox/Panel/ButtonSure");
            Assert.True(player.Until("UIRoot/NormalRoot/HallInterface.HallView", null, 30), player.Log.ToString());
            Assert.Null(player.Look("RALNEVO"));
        }

        [Fact]
        public void PagesListsAndTheBankerSeat()
        {
            using var player = new Player();
            var user = Enter(player);
            OpenSettings(player);
            player.Click(Root + "WindowPage/Settings/Rules");
            Assert.True(Holds(player, Root + "WindowPage/HistoryPanel/RulesPage", "牛九3倍", 10), player.Log.ToString());
            player.Click(Root + "WindowPage/HistoryPanel/bg/ReturnBtn");
            OpenSettings(player);
            player.Click(Root + "WindowPage/Settings/Setting");
            Assert.True(player.Until("UIRoot/PopupRoot/CellInteraction.PopGameSetting/Options/btn_return"), player.Log.ToString());

            player.Click(Buttons + "players");
            Assert.True(player.Until(Users + "playerPage/Nums/Text", "当前桌子玩家共有：0人"), player.Log.ToString());
            player.Click(Buttons + "ShangZhuang/openzhuang");
            Assert.True(Holds(player, Users + "zhuangPage", "Name \"系统庄家\"", 10), player.Log.ToString());
            Assert.Contains("上庄最少需要5万", player.Look(Users + "zhuangPage/tips/Text"));

            // apply: queued, then the banker at the next round; leaving steps down at the round's end
            player.Click(Users + "zhuangPage/Bottom/Zhuang");
            Assert.True(Holds(player, Pop, "申请上庄成功", 10), player.Log.ToString());
            Assert.True(Holds(player, Users + "zhuangPage", "Name \"" + user.NickName + "\"", 10), player.Log.ToString());
            Assert.True(player.Until(Buttons + "ShangZhuang/shangzhuang/Text", "下庄", 10), player.Log.ToString());
            Assert.True(player.Until(Root + "Top/Text", user.NickName, 60), player.Log.ToString());
            Assert.True(player.Until(Tips, "下注剩余时间", 30), player.Log.ToString());
            player.Click(Chips + "Button0");
            player.Click(Root + "Desk/BetArea/Button1");
            Assert.True(Holds(player, Pop, "庄家自己不能下注", 10), player.Log.ToString());
            // a message is not shown while another is
            for (var t = 0; t < 40 && player.Look(Pop + "/Template(Clone)") != null; t++) player.Do("wait 0.25");
            player.Click(Buttons + "ShangZhuang/shangzhuang");
            Assert.True(Holds(player, Pop, "本局游戏结束后自动下庄", 10), player.Log.ToString());
            Assert.True(player.Until(Root + "Top/Text", "系统庄家", 60), player.Log.ToString());
            Assert.True(player.Until(Buttons + "ShangZhuang/shangzhuang/Text", "上庄", 10), player.Log.ToString());
        }
    }
}
