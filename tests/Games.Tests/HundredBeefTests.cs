/*
 * Drives the HundredBeef table (NameID 106) through a Player and checks both what the screen shows
 * and the account the server side holds. Each test usually starts with Enter, which waits for the
 * table snapshot to name the guest. It then clicks paths built from the prefix constants and waits
 * with Player.Until, passing a larger limit where a round's timing is involved. Bet gates on the
 * countdown text, so betting tests follow the table's round clock. The restore test is different:
 * it seats a second user and feeds a bet straight into the room hook, bypassing that player's UI.
 */
using System.Linq;
using ServerStandIn;
using Xunit;

namespace Games.Tests
{
    /// <summary>HundredBeef (hundred-player bull game with a banker, NameID 106): each job from the hall through the room to the table and back.</summary>
    public class HundredBeefTests
    {
        const int NameID = 106;
        /// <summary>
        /// Scene paths are full hierarchy names, so each constant is a prefix joined to child
        /// names, spelled as the scene spells them.
        /// </summary>
        const string Front = "HundredBeef/FrontUI/";
        const string Time = Front + "MidUI/TimeTick/Text";
        const string Banker = Front + "UpUI/Shangzhuang/";
        const string Options = Front + "UpUI/OpitionUI/";
        const string Settle = Front + "PanelUI/SettleUI/SettleUI_context/";

        /// <summary>Goes from the login through the hall and a room to the table (Player.EnterGame) and waits for the
        /// table's snapshot (it names the player); answers the account.</summary>
        static Account Enter(Player player)
        {
            var user = player.EnterGame(NameID).Account;
            // The first wait has the largest limit (60) because it covers the hall, the room and
            // the scene load together.
            Assert.True(player.Until(Front + "DownUI/UserInfo/UserName", "guest", 60), player.Log.ToString());
            // The card peek's camera (camera_pai) with its canvas and card mesh is in the scene.
            Assert.DoesNotContain("camera_pai.Start", player.Log.ToString());
            Assert.DoesNotContain("pai2_0_3D.Awake", player.Log.ToString());
            return user;
        }

        /// <summary>Waits for the bet phase, chooses the chip and bets it on the area.</summary>
        static void Bet(Player player, string chip, string area)
        {
            // The chip and area clicks come only once the countdown shows the bet-phase text, so a
            // test that joins mid-round waits for the next bet phase.
            Assert.True(player.Until(Time, "下注时间", 60), player.Log.ToString());
            player.Click(Front + "DownUI/Chips/" + chip);
            player.Click("HundredBeef/DeskUI/BetMode/BetArea/" + area);
        }

        [Fact]
        public void BetIsTakenAndShownOnTheArea()
        {
            using var player = new Player();
            var user = Enter(player);
            Bet(player, "chip_1000", "South");
            // The South area is shown as BetArea1: Self holds this player's stake there and Totle
            // holds the area's total.
            Assert.True(player.Until("HundredBeef/DeskUI/BetArea/BetArea1/Self", "1000", 10), player.Log.ToString());
            Assert.True(player.Until("HundredBeef/DeskUI/BetArea/BetArea1/Totle", "1000", 10), player.Log.ToString());
            // The stake leaves the account as soon as the bet is placed, not at settlement: 100000
            // - 1000 = 99000.
            Assert.Equal(100000 - 1000, user.Money);
        }

        [Fact]
        public void AFullAreaRefusesTheBet()
        {
            using var player = new Player();
            var user = Enter(player);
            Bet(player, "chip_10w", "East");
            // The refusal shows as a floating message, and the unchanged 100000 proves nothing was
            // deducted.
            Assert.True(player.Until("UIRoot/PopupRoot/PopMessageView/Template(Clone)/Text", "区域下注已满", 10), player.Log.ToString());
            Assert.Equal(100000, user.Money);
        }

        [Fact]
        public void TheRoundDealsAndSettlesTheBet()
        {
            using var player = new Player();
            var user = Enter(player);
            Bet(player, "chip_100", "East");
            Assert.True(player.Until(Time, "开牌中", 20), player.Log.ToString());
            Assert.True(player.Until(Settle + "Text_Line2/Score_Text", null, 30), player.Log.ToString());
            // Score_Text is the net result including the stake already taken: a lost bet of 100
            // would show -100 and leave 99900, matching 100000 + won.
            var won = long.Parse(player.Look(Settle + "Text_Line2/Score_Text").Split('"')[1]);
            // A zero would mean the bet was not settled at all.
            Assert.NotEqual(0, won);
            Assert.Equal(100000 + won, user.Money);
            // The round ends by returning to the waiting text before the test finishes.
            Assert.True(player.Until(Time, "等待玩家上庄", 20), player.Log.ToString());
        }

        [Fact]
        public void TheBankerSeatIsTakenAndLeft()
        {
            using var player = new Player();
            Enter(player);
            // The same button both joins and leaves: the first click queues the player, the status
            // then moves to the banker text and the name shows on the banker area; the second
            // click gives the seat up.
            player.Click(Banker + "ShangzhuangBtn");
            Assert.True(player.Until(Banker + "ZhuangStatus", "等待上庄", 10), player.Log.ToString());
            Assert.True(player.Until(Banker + "ZhuangStatus", "庄主", 60), player.Log.ToString());
            Assert.True(player.Until("HundredBeef/DeskUI/Area/Zhuang/ZhuangName", "guest", 10), player.Log.ToString());
            player.Click(Banker + "ShangzhuangBtn");
            Assert.True(player.Until(Banker + "ShangzhuangBtn/statusText", "上庄", 60), player.Log.ToString());
        }

        [Fact]
        public void AnotherPlayersBetIsRestoredAsTheirs()
        {
            using var player = new Player();
            var user = player.EnterGame(NameID);
            var hall = user.Account.Hall;
            Assert.True(player.Until(Front + "UpUI/BtnOpition", null, 60), player.Log.ToString());
            player.Click(Front + "UpUI/BtnOpition");
            player.Click(Options + "Exit");
            // Polls up to 80 quarter-second waits until Account.Hall is a new, non-null
            // connection, so the player is back in the hall before the other user is seated.
            for (var t = 0; t < 80 && (user.Account.Hall == null || user.Account.Hall == hall); t++) player.Do("wait 0.25");
            // another player in seat 1 bets while this one is away; back in seat 0, the bet snapshot restores that coin
            var other = GameMasterTests.Seat(user.Room.RoomID, 0, 1);
            try
            {
                var hook = (HundredBeefHook)user.Room.Hook;
                // Polls real thread time (up to 400 × 100 ms, 40 s) rather than frame waits. The
                // injected bet therefore lands in the bet phase with at least 9 left on the other
                // seat's wait time.
                for (var t = 0; t < 400 && !(hook.Station(other) == (byte)HundredBeef.GameState.GS_BET && hook.WaitTime(other) >= 9); t++) System.Threading.Thread.Sleep(100);
                // The arrays are allocated at lengths 5, 4 and 4 with all values zero, so the
                // struct converts to bytes with every field present.
                var bet = new HundredBeef.TagXiaZhu { iUserXiaZhu = new long[5], iQuYuZhu = new long[4], iQuYuZhuTrue = new long[4] };
                // Main id 180 with SUB_S_PLAY_BET is handed to the hook as if the other seat had
                // sent it.
                hook.OnGameMessage(other, new Sockets.NetPackage(180, (uint)HundredBeef.CowCow_SUB_S.SUB_S_PLAY_BET, 0, Tools.HNNetToolKit.Instance.StructToBytes(bet)));
                player.EnterRoom(NameID);
                // The coin under CoinFirst shows only if the table snapshot sent on re-entry
                // carries the other seat's bet.
                Assert.True(player.Until("HundredBeef/DeskUI/BetMode/CoinFirst/coinDemo"), player.Log.ToString());
            }
            finally
            {
                // Runs even when an assertion fails, so the second user never stays seated for
                // later tests.
                GameMasterTests.Leave(other);
            }
        }

        [Fact]
        public void HelpShowsTheOddsAndSettingsOpen()
        {
            using var player = new Player();
            Enter(player);
            player.Click(Front + "UpUI/Help");
            Assert.True(player.Until(Front + "UpUI/Help/Beishu/BeishuBG/NiuBeishu/10", "4", 10), player.Log.ToString());
            player.Click(Front + "UpUI/Help");
            // A second click on Help closes the odds panel again.
            Assert.Contains("(inactive)", player.Look(Front + "UpUI/Help/Beishu/BeishuBG"));
            player.Click(Front + "UpUI/BtnOpition");
            player.Click(Options + "Setting");
            Assert.True(player.Until("UIRoot/PopupRoot/CellInteraction.PopGameSetting/Options/btn_return"), player.Log.ToString());
        }

        [Fact]
        public void ExitReturnsToTheHall()
        {
            using var player = new Player();
            var user = Enter(player);
            player.Click(Front + "UpUI/BtnOpition");
            player.Click(Options + "Exit");
            Assert.True(player.Until("UIRoot/NormalRoot/HallInterface.HallView", null, 30), player.Log.ToString());
            // After exit, no room of the game may still list this account as seated.
            Assert.DoesNotContain(Player.World.Catalog.FindGame(NameID).Rooms.SelectMany(r => r.Users), u => u.Account == user && u.Seated);
        }
    }
}
