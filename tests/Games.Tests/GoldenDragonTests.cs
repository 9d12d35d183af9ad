using System.Linq;
using System.Text.RegularExpressions;
using ServerStandIn;
using Xunit;

namespace Games.Tests
{
    /// <summary>GoldenDragon (line slot with a double-up, NameID 113): each job from the hall through the room to the game and back.</summary>
    public class GoldenDragonTests
    {
        const int NameID = 113;
        // The game UI is the prefab GameUI, loaded from the game's bundle games/113/res0.
        const string Ui = "res0(Clone)/";
        const string Bottom = Ui + "Bottom/";

        /// <summary>Goes from the hall through the first room into the game (Player.EnterGame) and waits for the
        /// station; answers the user's account.</summary>
        static Account Enter(Player player, Dice dice = null)
        {
            var seat = player.EnterGame(NameID);
            var user = seat.Account;
            if (dice != null) ((GoldenDragonHook)seat.Room.Hook).Random = dice;
            Assert.True(player.Until(Bottom + "MyMoney", null, 60), player.Log.ToString());
            Assert.True(player.Until(Bottom + "MyMoney", "\"" + user.Money + "\""), player.Log.ToString());
            Assert.True(player.Until(Bottom + "BetNum", "\"25\""), player.Log.ToString());
            return user;
        }

        /// <summary>One spin: steps frames until the reels stopped and the start button shows; answers the win shown (0: none).</summary>
        static long Spin(Player player)
        {
            player.Click(Bottom + "BeginBtn");
            Assert.True(player.Until(Bottom + "StopBtn"), player.Log.ToString());
            Assert.True(player.Until(Bottom + "BeginBtn", null, 20), player.Log.ToString());
            var win = player.Look(Ui + "Result/WinMoney");
            return win.Contains("(inactive)") ? 0 : long.Parse(win.Split('"')[1]);
        }

        [Fact]
        public void SpinTakesTheStakeAndAddsTheWin()
        {
            using var player = new Player();
            var seat = player.EnterGame(NameID);
            var user = seat.Account;
            Assert.True(player.Until(Bottom + "BetNum", "\"25\"", 60), player.Log.ToString());
            // The first spin wins 6 on the middle row, the second nothing; no phoenix, so no free games.
            ((GoldenDragonHook)seat.Room.Hook).Random = new Dice(5, 3, 1, 3, 5, 0, 0, 0, 0, 0, 4, 2, 5, 2, 4, 0, 3, 0, 3, 0, 1, 4, 1, 4, 1, 2, 5, 2, 5, 2);
            var before = user.Money;
            var win = Spin(player);
            Assert.Equal(6, win);
            // The stand-in keeps the win for the double-up until the next spin; the screen holds it apart till then.
            Assert.Equal(before - 25, user.Money);
            Assert.True(player.Until(Bottom + "MyMoney", "\"" + (before - 25) + "\""), player.Log.ToString());
            Assert.True(player.Until(Bottom + "WinMoney", "\"" + win + "\""), player.Log.ToString());
            // The jackpot display: a stake of 250 (multiple 10, wrapped down from 1) grows each pond by 2 (83 to the desk).
            // A win shows for 3 seconds before the next spin can start.
            for (var t = 0; t < 20 && !player.Look(Ui + "Result/WinMoney").Contains("(inactive)"); t++) player.Do("wait 0.25");
            player.Click(Bottom + "Multiple/CutBtn");
            Assert.True(player.Until(Bottom + "BetNum", "\"250\""), player.Log.ToString());
            var ponds = Enumerable.Range(0, 3).Select(i => Pond(player, i)).ToArray();
            Spin(player);
            for (var i = 0; i < 3; i++) Assert.Equal(ponds[i] + 2, Pond(player, i));
        }

        static long Pond(Player player, int i)
        {
            return long.Parse(Regex.Replace(player.Look(Ui + "Top/Pond" + i).Split('"')[1], "[^0-9]", ""));
        }

        [Fact]
        public void MultipleAndLinesStepAndWrapAndSetTheStake()
        {
            using var player = new Player();
            var user = Enter(player);
            player.Click(Bottom + "Multiple/AddBtn");
            Assert.True(player.Until(Bottom + "BetNum", "\"50\""), player.Log.ToString());
            player.Click(Bottom + "Multiple/CutBtn");
            player.Click(Bottom + "Multiple/CutBtn");
            Assert.True(player.Until(Bottom + "Multiple/Text", "\"10\""), player.Log.ToString());
            player.Click(Ui + "Lines/LineNum/AddBtn");
            Assert.True(player.Until(Ui + "Lines/LineNum/Text", "\"1\""), player.Log.ToString());
            Assert.True(player.Until(Bottom + "BetNum", "\"10\""), player.Log.ToString());
            var before = user.Money;
            Spin(player);
            Assert.Equal(before - 10, user.Money);
        }

        [Fact]
        public void DoubleUpDoublesOrLosesTheWin()
        {
            using var player = new Player();
            // The spin wins 6 on the middle row; then the cards 3 (small) and 10 (big).
            var user = Enter(player, new Dice(5, 3, 1, 3, 5, 0, 0, 0, 0, 0, 4, 2, 5, 2, 4, 2, 9));
            var before = user.Money;
            Assert.Equal(6, Spin(player));
            player.Click(Bottom + "BigSmallBtn");
            Assert.True(player.Until(Ui + "BigSmall/SmallBtn"), player.Log.ToString());
            player.Click(Ui + "BigSmall/SmallBtn");
            Assert.True(player.Until(Ui + "BigSmall/WinText", "\"12\"", 10), player.Log.ToString());
            // A right guess opens the buttons again after a second; a wrong one loses the win and closes the double-up.
            player.Do("wait 1.5");
            player.Click(Ui + "BigSmall/SmallBtn");
            Assert.True(player.Until(Ui + "BigSmall/WinText", "\"0\"", 10), player.Log.ToString());
            for (var t = 0; t < 12 && !player.Look(Ui + "BigSmall").Contains("(inactive)"); t++) player.Do("wait 0.25");
            Assert.Contains("(inactive)", player.Look(Ui + "BigSmall"));
            Assert.Equal(before - 25, user.Money);
            Assert.True(player.Until(Bottom + "MyMoney", "\"" + (before - 25) + "\"", 2), player.Log.ToString());
        }

        [Fact]
        public void StopShowsStartAgain()
        {
            using var player = new Player();
            Enter(player);
            player.Click(Bottom + "BeginBtn");
            Assert.True(player.Until(Bottom + "StopBtn"), player.Log.ToString());
            player.Click(Bottom + "StopBtn");
            Assert.DoesNotContain("(inactive)", player.Look(Bottom + "BeginBtn"));
            Assert.Contains("(inactive)", player.Look(Bottom + "StopBtn"));
        }

        [Fact]
        public void AutoSpinsUntilCancelled()
        {
            using var player = new Player();
            // 15 symbols a spin: rows 1,2,3,4,5 win nothing and bring no phoenix (free games), so each spin takes the stake.
            var user = Enter(player, new Dice(Enumerable.Range(0, 15 * 40).Select(i => i % 5).ToArray()));
            var seen = new System.Collections.Generic.HashSet<long> { user.Money };
            player.Click(Bottom + "AutoBtn");
            Assert.True(player.Until(Bottom + "CancelBtn"), player.Log.ToString());
            for (var t = 0; t < 240 && seen.Count < 3; t++)
            {
                player.Do("wait 0.25");
                seen.Add(user.Money);
            }
            Assert.True(seen.Count >= 3, player.Log.ToString());
            player.Click(Bottom + "CancelBtn");
            Assert.True(player.Until(Bottom + "AutoBtn"), player.Log.ToString());
            player.Do("wait 8");
            var money = user.Money;
            player.Do("wait 6");
            Assert.Equal(money, user.Money);
        }

        [Fact]
        public void HelpOpensPagesAndCloses()
        {
            using var player = new Player();
            Enter(player);
            player.Click(Bottom + "HelpBtn");
            Assert.True(player.Until(Ui + "Help/Panel/Beilv"), player.Log.ToString());
            player.Click(Ui + "Help/Panel/RightBtn");
            Assert.Contains("(inactive)", player.Look(Ui + "Help/Panel/Beilv"));
            player.Click(Ui + "Help/Panel/CloseBtn");
            Assert.Contains("(inactive)", player.Look(Ui + "Help/Panel"));
        }

        [Fact]
        public void BackAsksAndReturnsToTheHall()
        {
            using var player = new Player();
            Enter(player);
            player.Click(Ui + "Top/BackBtn");
            Assert.True(player.Until("UIRoot/PopupRoot/MessageBox/Panel/Content", "确定退出到大厅?"), player.Log.ToString());
            player.Click("UIRoot/PopupRoot/MessageBox/Panel/ButtonSure");
            Assert.True(player.Until("UIRoot/NormalRoot/HallInterface.HallView/Main/Top/UserInfoRoot", null, 60), player.Log.ToString());
            Assert.Null(player.Look(Ui.TrimEnd('/')));
        }
    }
}
