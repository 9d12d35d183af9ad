using System.Linq;
using ServerStandIn;
using Xunit;

namespace Games.Tests
{
    /// <summary>Baccarat (3D baccarat table, NameID 101): each job from the hall through the room to the table and back.</summary>
    public class BaccaratTests
    {
        const int NameID = 101;
        const string Ui = "BJL/Baccarat/";
        const string Areas = "BJL/Desk/DeskTop/";
        const string Tick = Ui + "UpUI/TimeTick/Text";
        const string Settle = Ui + "SettleMentUI/";
        const string Options = Ui + "UpUI/Options/Viewport/Content/";
        const string Pop = "UIRoot/PopupRoot/PopMessageView/Template(Clone)/Text";

        /// <summary>Goes from the login through the hall and a room to the table (Player.EnterGame); answers the seat.</summary>
        static RoomUser Enter(Player player)
        {
            var user = player.EnterGame(NameID);
            Assert.True(player.Until(Tick, null, 60), player.Log.ToString());
            return user;
        }

        /// <summary>True when the countdown shows a bet phase with time enough to bet in it.</summary>
        static bool Betting(string tick)
        {
            var at = tick == null ? -1 : tick.IndexOf("下注时间剩余:");
            return at >= 0 && int.TryParse(tick.Substring(at + 7).Trim('"'), out var left) && left >= 9;
        }

        static long Shown(Player player, string path)
        {
            return long.Parse(player.Look(path).Split('"')[1]);
        }

        [Fact]
        public void BetIsDealtSettledAndDrawnOnTheRoadThenTheBankerSeatIsApplied()
        {
            using var player = new Player();
            var user = Enter(player);
            var account = user.Account;
            var hook = (BaccaratHook)user.Room.Hook;
            // every round a tie while the dice last: six tens, 0 to 0
            hook.Random = new Dice(Enumerable.Repeat(new[] { 0, 10 }, 6 * 12).SelectMany(c => c).ToArray());

            // the banker seat asks for more gold than a guest holds: refused before anything is sent
            player.Click(Ui + "UpUI/BtnList");
            Assert.True(player.Until(Pop, "金币不足"), player.Log.ToString());
            Assert.DoesNotContain(user.Seat, hook.ZhuangQueue);

            for (var t = 0; t < 240 && !Betting(player.Look(Tick)); t++) player.Do("wait 0.25");
            Assert.True(Betting(player.Look(Tick)), player.Log.ToString());
            // a bet beyond the gold is refused and shown so; with the gold back it is taken and shown on its area
            long before;
            lock (account.Lock) { before = account.Money; account.Money = 50; }
            player.Click(Ui + "DownUI/Chips/Chip100");
            player.Click(Areas + "xian");
            Assert.True(player.Until(Pop, "您的金币不足", 10), player.Log.ToString());
            Assert.Equal(50, account.Money);
            lock (account.Lock) account.Money = before;
            player.Click(Areas + "xian");
            Assert.True(player.Until(Ui + "BetMoney/Area0/mine", "\"100\"", 10), player.Log.ToString());
            Assert.Equal(before - 100, account.Money);

            long rich;
            lock (account.Lock) rich = account.Money += 1000000;
            Assert.True(player.Until("BJL/Desk/Pokers/Poker", null, 30), player.Log.ToString());
            Assert.True(player.Until(Settle.TrimEnd('/'), null, 30), player.Log.ToString());
            var total = Shown(player, Settle + "Total");
            Assert.Equal(total, Shown(player, Settle + "Area0"));
            // on the tie the stake comes back alone
            Assert.Equal(0, total);
            Assert.Equal(rich + 100, account.Money);

            var dots = player.Do("tree " + Ui + "DownUI/Dots").Where(l => l.StartsWith("  dot_") && !l.Contains("(inactive)")).ToList();
            Assert.True(dots.Count >= 1, player.Log.ToString());
            // the tie count counts the road's ties (dot_2), not the end marker after the last round
            var ties = dots.Count(l => l.StartsWith("  dot_2"));
            Assert.True(ties >= 1, player.Log.ToString());
            Assert.Equal(ties, Shown(player, Ui + "DownUI/CurveData/win_count_3"));
            // from here a banker win (0 to 9, a natural) and a player win in turn
            hook.Random = new Dice(Enumerable.Repeat(new[] { 0, 10, 0, 9, 0, 10, 0, 10, 0, 9, 0, 10, 0, 10, 0, 10 }, 6).SelectMany(c => c).ToArray());

            // the settled gold now meets the banker seat's limit: the request reaches the stand-in's queue
            player.Click(Ui + "UpUI/BtnList");
            for (var t = 0; t < 40 && !hook.ZhuangQueue.Contains(user.Seat); t++) player.Do("wait 0.25");
            Assert.Contains(user.Seat, hook.ZhuangQueue);
            // queued, the button asks to step down; between rounds the seat is taken and shown
            Assert.True(player.Until(Ui + "UpUI/BtnList/Text", "下庄", 10), player.Log.ToString());
            Assert.True(player.Until(Pop, "本局庄家是：" + account.NickName + ",ID:" + account.UserID, 60), player.Log.ToString());
            // while the player is the banker the wait between rounds does not wait for a banker
            var ticks = "";
            for (var t = 0; t < 60 && !ticks.Contains("下注时间剩余"); t++) { player.Do("wait 0.25"); ticks += player.Look(Tick); }
            Assert.Contains("游戏即将开始", ticks);
            Assert.DoesNotContain("等待上庄", ticks);
            // the banker asks to step down and leaves the seat at the round's end
            player.Click(Ui + "UpUI/BtnList");
            Assert.True(player.Until(Ui + "UpUI/BtnList/Text", "上庄", 60), player.Log.ToString());
            // each road dot is its result's marker: banker (0) the zhuang dot, player (1) the xian dot
            var road = player.Do("tree " + Ui + "DownUI/Dots").ToList();
            var marks = road.Select((l, i) => l.StartsWith("  dot_") && !l.Contains("(inactive)") ? l.Substring(2, 5) + road[i + 1].Trim() : null).Where(m => m != null).ToList();
            Assert.Contains("dot_0Text \"zhuang\"", marks);
            Assert.All(marks, m => Assert.Contains(m, new[] { "dot_0Text \"zhuang\"", "dot_1Text \"xian\"", "dot_2Text \"he\"" }));
        }

        [Fact]
        public void TheDealingSnapshotReadsTheBetSnapshotThenTheCards()
        {
            // state 21's bytes: the bet snapshot's, six card bytes, the banker's and the player's five ints each
            var bytes = new byte[System.Runtime.InteropServices.Marshal.SizeOf(typeof(Baccarat.GameStation_Bet)) + 6 + 40];
            bytes[bytes.Length - 16] = 7;
            Assert.True(Tools.HNNetToolKit.Instance.AssertSize(bytes.Length, typeof(Baccarat.GameStation_SendCard)));
            var snapshot = (Baccarat.GameStation_SendCard)Tools.HNNetToolKit.Instance.BytesToStruct(bytes, typeof(Baccarat.GameStation_SendCard));
            Assert.Equal(6, snapshot.byUserCard.Length);
            Assert.Equal(7, snapshot.iXPaiXing[1]);
        }

        [Fact]
        public void SettingsOpenAndLeaveReturnsToTheHall()
        {
            using var player = new Player();
            var user = Enter(player);
            player.Click(Ui + "UpUI/BtnOption");
            Assert.True(player.Until(Options + "Setting"), player.Log.ToString());
            player.Click(Options + "Setting");
            Assert.True(player.Until("UIRoot/PopupRoot/CellInteraction.PopGameSetting/Options/btn_return"), player.Log.ToString());

            player.Click(Ui + "UpUI/BtnOption");
            Assert.True(player.Until(Options + "Exit"), player.Log.ToString());
            player.Click(Options + "Exit");
            for (var t = 0; t < 240 && player.Look("BJL") != null; t++) player.Do("wait 0.25");
            Assert.True(player.Until("UIRoot/NormalRoot/HallInterface.HallView/Main/Top/UserInfoRoot/UserInfo/UserName", "guest", 30), player.Log.ToString());
            Assert.DoesNotContain(Player.World.Catalog.FindGame(NameID).Rooms.SelectMany(r => r.Users), u => u.Account == user.Account && u.Seated);
        }
    }
}
