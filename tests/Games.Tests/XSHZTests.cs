using System.Linq;
using ServerStandIn;
using Xunit;

namespace Games.Tests
{
    /// <summary>XSHZ (cascading line slot, NameID 111): each job from the hall through the room to the reels and back.</summary>
    public class XSHZTests
    {
        const int NameID = 111;
        const string Ui = "NewWaterMarginUI/Canvas/Root/UIPanel/Users/";
        const string Money = Ui + "UserInfo/MoneyText";
        const string Infos = Ui + "ShowInfos/";
        const string Anime = "NewWaterMarginUI/Canvas/Root/AnimePanel/";
        const string Pop = "UIRoot/PopupRoot/PopMessageView/Template(Clone)/Text";

        /// <summary>Goes from the login through the hall and a room to the reels; answers the user in the room.</summary>
        static RoomUser Enter(Player player)
        {
            var user = player.EnterGame(NameID);
            Assert.True(player.Until(Money, "\"" + XSHZ.Util.ConvertMoney(user.Account.Money) + "\"", 60), player.Log.ToString());
            Assert.True(player.Until(Infos + "PerScore/BetValue", "\"" + user.Room.BasePoint + "\""), player.Log.ToString());
            return user;
        }

        [Fact]
        public void SpinPaysTheBetAndTheWinsOfEachCascadeStep()
        {
            using var player = new Player();
            var entered = Enter(player);
            var user = entered.Account;
            var before = user.Money;
            var bet = 30 * entered.Room.BasePoint;
            // the big-win panel waits hidden until a big win
            Assert.Contains("(inactive)", player.Look(Anime + "BigWinAnime"));
            Assert.Contains("(inactive)", player.Look(Anime + "BigWinAnime/ImageBigWin"));
            ((XSHZHook)entered.Room.Hook).Random = new Dice(BigWin.Concat(new[] { 4, 5, 6, 7, 8 }).ToArray());
            player.Click(Infos + "ButtonStart");
            // five 9s on the top line pay 10 x the bet: the big win counts up to its four digits
            Assert.True(player.Until(Anime + "BigWinAnime/NumberGrid/Num3"), player.Log.ToString());
            // The round is over when the money shown is the stand-in's and the win shown is what it paid.
            var settled = false;
            for (var i = 0; i < 120 && !settled; i++)
            {
                player.Do("wait 0.5");
                var money = user.Money;
                settled = money != before && player.Log.ToString().Contains("收到服务器数据") && (player.Look(Money) ?? "").Contains("\"" + XSHZ.Util.ConvertMoney(money) + "\"")
                    && (player.Look(Infos + "GainScore/WinValue") ?? "").Contains("\"" + (money - before + bet) + "\"");
            }
            Assert.True(settled, player.Log.ToString());
            Assert.Equal(before - bet + 10 * bet, user.Money);
        }

        [Fact]
        public void BetUpAndDownStepByTheBaseAndWrapAndTheSpinPaysTheBetChosen()
        {
            using var player = new Player();
            var entered = Enter(player);
            var unit = entered.Room.BasePoint;
            player.Click(Infos + "PerScore/ButtonAdd");
            Assert.True(player.Until(Infos + "PerScore/BetValue", "\"" + 2 * unit + "\""), player.Log.ToString());
            Assert.True(player.Until(Infos + "TotalScore/BetTotalValue", "\"" + 60 * unit + "\""), player.Log.ToString());
            player.Click(Infos + "PerScore/ButtonMinus");
            player.Click(Infos + "PerScore/ButtonMinus");
            Assert.True(player.Until(Infos + "PerScore/BetValue", "\"" + 10 * unit + "\""), player.Log.ToString());

            // A losing spin (55) takes the bet chosen on all 30 lines.
            var user = entered.Account;
            var before = user.Money;
            ((XSHZHook)entered.Room.Hook).Random = new Dice(Losing);
            player.Click(Infos + "ButtonStart");
            for (var i = 0; i < 40 && user.Money == before; i++) player.Do("wait 0.25");
            Assert.Equal(before - 300 * unit, user.Money);
            Assert.True(player.Until(Money, "\"" + XSHZ.Util.ConvertMoney(user.Money) + "\""), player.Log.ToString());

            // A win (its three digits shown) leaves less than the stake: the next spin is refused and the bet still steps.
            lock (user.Lock) user.Money = 305 * unit;
            var dice = new Dice(Winning.Concat(Refill).ToArray());
            ((XSHZHook)entered.Room.Hook).Random = dice;
            for (var i = 0; i < 40 && dice.Draws == 0; i++) { player.Click(Infos + "ButtonStart"); player.Do("wait 0.25"); }
            Assert.True(player.Until(Anime + "WinAnime/Grid/Num2"), player.Log.ToString());
            Assert.Contains("(inactive)", player.Look(Anime + "WinAnime/Grid/Num3"));
            for (var i = 0; i < 80 && !(player.Look(Pop) ?? "").Contains("金钱不足"); i++) { player.Click(Infos + "ButtonStart"); player.Do("wait 0.25"); }
            Assert.Equal(25 * unit, user.Money);
            player.Click(Infos + "PerScore/ButtonMinus");
            Assert.True(player.Until(Infos + "PerScore/BetValue", "\"" + 9 * unit + "\""), player.Log.ToString());
        }

        /// <summary>A grid paying three 0s on the top line beside three scatters (11), the icons falling into the three
        /// cells its win removes, a grid paying nothing (no icon twice from the left) and one with three scatters paying nothing.</summary>
        static readonly int[] Cascade = { 0, 0, 0, 5, 6, 1, 2, 3, 11, 4, 11, 7, 8, 9, 11 };
        static readonly int[] Refill = { 4, 5, 6 };
        static readonly int[] Losing = { 0, 1, 2, 3, 4, 0, 1, 2, 3, 4, 0, 1, 2, 3, 4 };
        static readonly int[] Scatters = { 0, 1, 11, 3, 4, 0, 1, 11, 3, 4, 0, 1, 11, 3, 4 };
        /// <summary>Three 0s on the top line alone (refilled by Refill, paying nothing); five 9s on it alone.</summary>
        static readonly int[] Winning = { 0, 0, 0, 5, 6, 1, 2, 3, 7, 4, 7, 8, 9, 1, 2 };
        static readonly int[] BigWin = { 9, 9, 9, 9, 9, 0, 1, 2, 3, 4, 5, 6, 7, 8, 0 };

        [Fact]
        public void ACascadeStepThenTheFreeSpinsOfThreeScattersThenLeaveReturnsToTheHall()
        {
            using var player = new Player();
            var entered = Enter(player);
            var user = entered.Account;
            var before = user.Money;
            var unit = entered.Room.BasePoint;
            // the first free grid shows three scatters again: a run of free spins ends all the same
            var dice = new Dice(Cascade.Concat(Refill).Concat(Scatters).Concat(Enumerable.Repeat(Losing, 9).SelectMany(g => g)).ToArray());
            ((XSHZHook)entered.Room.Hook).Random = dice;
            player.Click(Infos + "ButtonStart");
            // The scatters show the free spins; the win's cells are refilled (57), then the free spins are drawn one at a time (58).
            Assert.True(player.Until("NewWaterMarginUI/Canvas/Root/UIPanel/FreeSpine", null, 60), player.Log.ToString());
            var twoFree = Cascade.Length + Refill.Length + 2 * Losing.Length;
            for (var i = 0; i < 60 && dice.Draws < twoFree; i++) player.Do("wait 0.5");
            Assert.True(dice.Draws >= twoFree, player.Log.ToString());
            Assert.DoesNotContain("(inactive)", player.Look("NewWaterMarginUI/Canvas/Root/UIPanel/FreeSpine"));
            var tenFree = Cascade.Length + Refill.Length + 10 * Losing.Length;
            for (var i = 0; i < 120 && !(dice.Draws >= tenFree && player.Look("NewWaterMarginUI/Canvas/Root/UIPanel/FreeSpine").Contains("(inactive)")); i++) player.Do("wait 0.5");
            Assert.Contains("(inactive)", player.Look("NewWaterMarginUI/Canvas/Root/UIPanel/FreeSpine"));
            Assert.Equal(tenFree, dice.Draws);
            // Only the paid spin cost: 30 lines at the least bet, won back 2 x the bet on the line.
            Assert.Equal(before - 30 * unit + 2 * unit, user.Money);
            Assert.Contains("\"" + 2 * unit + "\"", player.Look(Infos + "GainScore/WinValue"));
            Assert.Contains("\"" + XSHZ.Util.ConvertMoney(user.Money) + "\"", player.Look(Money));

            player.Click(Infos + "ButtonExit");
            Assert.True(player.Until("UIRoot/PopupRoot/CellInteraction.PopGameSetting/Options/btn_return"), player.Log.ToString());
            player.Click("UIRoot/PopupRoot/CellInteraction.PopGameSetting/Options/btn_return");
            Assert.True(player.Until("UIRoot/NormalRoot/HallInterface.HallView", null, 60), player.Log.ToString());
            Assert.DoesNotContain(Player.World.Catalog.FindGame(NameID).Rooms.SelectMany(r => r.Users), u => u.Account == user && u.Seated);
        }
    }
}
