using System.Linq;
using ServerStandIn;
using Xunit;

namespace Games.Tests
{
    /// <summary>RFB (red against black, NameID 108) from the start: hall, room, game, a round's jobs, leave.</summary>
    public class RFBTests
    {
        const int NameID = 108;
        const string Hall = "UIRoot/NormalRoot/HallInterface.HallView";
        const string UserName = Hall + "/Main/Top/UserInfoRoot/UserInfo/UserName";
        const string Pop = "UIRoot/PopupRoot/PopMessageView/Template(Clone)/Text";
        const string Sure = "UIRoot/PopupRoot/MessageBox/Panel/ButtonSure";
        // The game's UI is the prefab NewGameUI from the game's bundle.
        const string Ui = "NewGameUI/";
        const string State = Ui + "Desk/State";
        const string MyBlack = Ui + "Desk/BetCount/MyBlack/Text";

        /// <summary>The last text line of `tree PATH`.</summary>
        static string LastText(Player player, string path)
        {
            return player.Do("tree " + path).Last(l => l.Contains("\""));
        }

        [Fact]
        public void BetsRoundJackpotRepeatAndLeave()
        {
            using var player = new Player();
            var seat = player.EnterGame(NameID);
            var user = seat.Account;
            Assert.True(player.Until(Ui + "UserInfo/My/Name", user.NickName, 60), player.Log.ToString());

            // seats (95) and the player list (96)
            Assert.True(player.Until(Ui + "Desk/Players/Player0/Name", user.NickName), player.Log.ToString());
            player.Click(Ui + "UserInfo/others/PlayerList");
            Assert.True(player.Until(Ui + "PlayerListPanel/Page/List/LuckyStar/Name", user.NickName), player.Log.ToString());
            player.Click(Ui + "PlayerListPanel/Page/Return");

            // the next deal gives black three aces: black wins, lucky area, jackpot round
            Assert.True(player.Until(State, "等待开局", 60), player.Log.ToString());
            ((RFBHook)seat.Room.Hook).Random = new Dice(0, 12, 24);
            var before = user.Money;
            // auto-repeat on: with no bets of a last round it is refused as the bets open
            player.Click(Ui + "UserInfo/clips/repeated");
            Assert.True(player.Until(State, "开始下注", 20), player.Log.ToString());
            Assert.True(player.Until(Pop, "暂无上局押注数据"), player.Log.ToString());
            player.Click(Ui + "UserInfo/clips/Chip0");
            player.Click(Ui + "Desk/BetArea/0Black");
            Assert.True(player.Until(MyBlack, "100"), player.Log.ToString());
            Assert.Equal(before - 100, user.Money);
            for (var t = 0; t < 40 && player.Look(Pop) != null; t++) player.Do("wait 0.25");
            player.Click(Ui + "Desk/BetArea/1Red");
            Assert.True(player.Until(Pop, "不可同时下注红黑两个区域"), player.Log.ToString());

            // cards (102), settle (103): the winning area lights, the win shows, the seat's money (97), the history gets the hand
            Assert.True(player.Until(State, "正在开牌", 20), player.Log.ToString());
            Assert.True(player.Until(Ui + "Desk/WinArea/CenterLight", null, 20), player.Log.ToString());
            Assert.True(player.Until(State, "正在结算", 20), player.Log.ToString());
            Assert.True(player.Until(Ui + "BigWin/Win/Money"), player.Log.ToString());
            Assert.Equal(before + 100, user.Money);
            Assert.True(player.Until(Ui + "Desk/Players/Player0/Money", "\"" + UtilsTool.GetMoneyStringByLong(user.Money) + "\""), player.Log.ToString());
            Assert.Contains("豹子", LastText(player, Ui + "Desk/History/Shapes"));
            player.Click(Ui + "UserInfo/bk/history");
            Assert.True(player.Until(Ui + "HistoryPanel/Page/WinRate/Black", "%"), player.Log.ToString());
            player.Click(Ui + "HistoryPanel/Page/Return");

            // jackpot (104) and its record (98)
            Assert.True(player.Until(State, "正在开奖", 20), player.Log.ToString());
            var won = user.Money;
            Assert.True(won > before + 100, player.Log.ToString());
            // the jackpot is shared out as its phase opens: the pool set now shows in the next round
            ((RFBHook)seat.Room.Hook).Pool = 1000000000;
            player.Click(Ui + "Desk/Button");
            Assert.True(player.Until(Ui + "JackpotPanel/Page/List/Demo(Clone)/Name", user.NickName), player.Log.ToString());
            player.Click(Ui + "JackpotPanel/Page/Return");
            Assert.True(player.Until(Ui + "Reward/Page/Describe", "恭喜您获得彩金", 20), player.Log.ToString());
            Assert.True(player.Until(Ui + "Reward/Page/Top0/Name", user.NickName), player.Log.ToString());

            // the next round repeats the last round's bets by itself; the pool shows at its most
            Assert.True(player.Until(State, "开始下注", 20), player.Log.ToString());
            Assert.True(player.Until(Ui + "Desk/Jackpot/Num", "999999999"), player.Log.ToString());
            Assert.True(player.Until(MyBlack, "100"), player.Log.ToString());
            Assert.Equal(won - 100, user.Money);
            // its chip is the last round's, taken again from the pool and shown
            Assert.True(player.Until(Ui + "Desk/Chips/Parent/chipPrefab(Clone)"), player.Log.ToString());
            Assert.Single(player.Do("tree " + Ui + "Desk/Chips/Parent"), l => l.Contains("chipPrefab(Clone)"));

            // leave to the hall
            player.Click(Ui + "Desk/btn_return");
            Assert.True(player.Until(Sure), player.Log.ToString());
            player.Click(Sure);
            Assert.True(player.Until(UserName, "guest", 60), player.Log.ToString());
            Assert.DoesNotContain(Player.World.Catalog.FindGame(NameID).Rooms.SelectMany(r => r.Users), u => u.Account == user && u.Seated);
        }
    }
}
