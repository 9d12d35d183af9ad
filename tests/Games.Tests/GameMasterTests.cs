using System;
using System.Net;
using System.Net.Sockets;
using ServerStandIn;
using Xunit;

namespace Games.Tests
{
    /// <summary>The GM tool (`Start GameMaster`): log in, the rooms and desks of a game, a player's details.</summary>
    public class GameMasterTests
    {
        const string Login = "Canvas/Login/";
        const string Games = "Canvas/GameManager/GameList/Viewport/Content/";
        const string Rooms = "Canvas/GameManager/RoomList/Viewport/Content/";
        const string Seats = "Canvas/TableList/PlayerList/Viewport/Content/";
        const string Labels = "Canvas/UserInfo/InfoLabels/";

        /// <summary>Runs frames until the whole text of the object at PATH (all its lines) holds TEXT.</summary>
        static bool Shows(Player player, string path, string text, double seconds = 30)
        {
            for (var t = 0.0; t < seconds; t += 0.25)
            {
                if (string.Join("\n", player.Do("tree " + path)).Contains(text)) return true;
                player.Do("wait 0.25");
            }
            return false;
        }

        /// <summary>Waits for the hall connection, then logs in with the stand-in's GM account (settings.json).</summary>
        static void LogIn(Player player, string password = "gm123")
        {
            Assert.True(Shows(player, "Canvas/Log", "连接成功"), player.Log.ToString());
            player.Type(Login + "Account", "gm");
            player.Type(Login + "Password", password);
            player.Click(Login + "LoginButton");
        }

        /// <summary>Logs in, picks the game and its room (level shown) and logs in to the room.</summary>
        static void EnterRoom(Player player, int game, int room, string level)
        {
            LogIn(player);
            Assert.True(player.Until(Games + game), player.Log.ToString());
            player.Click(Games + game);
            Assert.True(player.Until(Rooms + room, level), player.Log.ToString());
            player.Click(Rooms + room);
            player.Click("Canvas/GameManager/LoginRoom");
        }

        /// <summary>A player seated in the room as the stand-in holds it (on a loopback connection of its own),
        /// taken out again by Leave. Here the second room of a six-seat game (EastSeaCatching), which no other test enters.</summary>
        internal static RoomUser Seat(int roomID, int desk, int seat)
        {
            Assert.NotNull(Player.World);
            var name = "gmseat" + Guid.NewGuid().ToString("N").Substring(0, 8);
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var client = new TcpClient();
            client.Connect((IPEndPoint)listener.LocalEndpoint);
            _ = client.GetStream().CopyToAsync(System.IO.Stream.Null); // read what the table sends it (the fish), as a client would
            var room = Player.World.Catalog.FindRoom(roomID);
            var user = new RoomUser { Connection = new Connection(listener.AcceptTcpClient(), 0), Account = Player.World.Accounts.Create(name, "x", name + "nick"), Room = room, Desk = desk, Seat = seat };
            listener.Stop();
            lock (room.Users) room.Users.Add(user);
            return user;
        }

        internal static void Leave(RoomUser user)
        {
            lock (user.Room.Users) user.Room.Users.Remove(user);
            user.Connection.Close();
        }

        [Fact]
        public void LogsInAndListsTheGames()
        {
            using var player = new Player("GameMaster");
            LogIn(player);
            Assert.True(player.Until(Games + "105", "FourBeef"), player.Log.ToString());
            Assert.Contains("(inactive)", player.Look("Canvas/Login"));
        }

        [Fact]
        public void AWrongPasswordIsRefused()
        {
            using var player = new Player("GameMaster");
            LogIn(player, "wrong");
            Assert.True(Shows(player, "Canvas/Log", "登录错误"), player.Log.ToString());
            Assert.DoesNotContain("(inactive)", player.Look("Canvas/Login"));
            Assert.Contains("(inactive)", player.Look("Canvas/GameManager"));
        }

        [Fact]
        public void ShowsTheRoomsAndTheDesksWithWhoSitsWhere()
        {
            var user = Seat(11902, 0, 1);
            try
            {
                using var player = new Player("GameMaster");
                EnterRoom(player, 119, 11902, "中级场");
                Assert.True(player.Until("Canvas/TableList/RoomName", "EastSeaCatching 中级场"), player.Log.ToString());
                var rows = string.Join("\n", player.Do("tree " + Seats));
                Assert.Contains("Table(Clone) \"0号桌\"", rows);
                Assert.Contains("Name \"" + user.Account.NickName + "\"", rows);
                Assert.Contains("Id \"" + user.Account.UserID + "\"", rows);
                Assert.Equal(5, rows.Split("Name \"空位\"").Length - 1);
            }
            finally
            {
                Leave(user);
            }
        }

        [Fact]
        public void ShowsAPlayersDetails()
        {
            var user = Seat(11902, 0, 0);
            try
            {
                using var player = new Player("GameMaster");
                EnterRoom(player, 119, 11902, "中级场");
                Assert.True(player.Until(Seats + "Player(Clone)/Button"), player.Log.ToString());
                player.Click(Seats + "Player(Clone)/Button");
                Assert.True(player.Until(Labels + "UserId", "\"" + user.Account.UserID + "\""), player.Log.ToString());
                Assert.Contains(user.Account.Name, player.Look(Labels + "UserAccount"));
                Assert.Contains(user.Account.NickName, player.Look(Labels + "UserName"));
                Assert.Contains("\"127.0.0.1\"", player.Look(Labels + "UserIP"));
                Assert.Contains("\"100000\"", player.Look(Labels + "UserCurrentMoney"));
            }
            finally
            {
                Leave(user);
            }
        }
    }
}
