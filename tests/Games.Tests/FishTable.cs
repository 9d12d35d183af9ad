using ServerStandIn;
using Xunit;

namespace Games.Tests
{
    /// <summary>What the 2D fish games' tests share: going to a table, one's own cannon platform, a shot.</summary>
    static class FishTable
    {
        const string Ui = "FishGameUI/";

        /// <summary>Goes from the login through the hall and a room to the table; answers the user in the room.</summary>
        public static RoomUser Enter(Player player, int nameId)
        {
            var user = player.EnterGame(nameId);
            Assert.True(player.Until(Platform(user) + "Money", "\"" + user.Account.Money + "\"", 60), player.Log.ToString());
            Assert.True(player.Until(Platform(user) + "Multiple", "\"10\""), player.Log.ToString());
            return user;
        }

        /// <summary>The own cannon's platform: the view turns a seat of the first half (GameLogicBase.IsViewTran)
        /// half the table round, so the own cannon is always at the bottom (view seats 3 to 5).</summary>
        public static string Platform(RoomUser user)
        {
            return Ui + "Platforms/Platform" + (user.Seat < 3 ? user.Seat + 3 : user.Seat) + "/";
        }

        /// <summary>Waits until the text shown at path is the stand-in's money at that time.</summary>
        public static bool ShowsMoney(Player player, string path, RoomUser user)
        {
            for (var t = 0; t < 40; t++)
            {
                if (player.Look(path).Contains("\"" + user.Account.Money + "\"")) return true;
                player.Do("wait 0.25");
            }
            return false;
        }

        /// <summary>Holds the mouse button down a frame at a time until the stand-in has taken a shot
        /// (the cannon fires once fish swim on the screen, at most every 0.3 s).</summary>
        public static void Fire(Player player, RoomUser user)
        {
            var before = user.Account.Money;
            for (var i = 0; i < 60 && user.Account.Money == before; i++)
            {
                player.Do("key Mouse0");
                player.Do("wait 0.25");
            }
        }
    }
}
