// Stand-in for the game's servers: the games (from the data file games.txt) and the rooms of each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace ServerStandIn
{
    public class GameEntry
    {
        public int NameID;
        public int KindID;
        public string Name;
        public int Seats = 1;
        public List<RoomEntry> Rooms = new List<RoomEntry>();
    }

    public class RoomEntry
    {
        public int RoomID;
        public GameEntry Game;
        public string Name;
        public int BasePoint;
        public long LessPoint;
        /// <summary>The users logged in to the room (lock the list).</summary>
        public readonly List<RoomUser> Users = new List<RoomUser>();
        /// <summary>The room's game hook (made at the first room login).</summary>
        public GameHook Hook;
    }

    public class GameCatalog
    {
        public readonly List<GameEntry> Games = new List<GameEntry>();

        /// <summary>
        /// Reads the game list; each game gets roomsPerGame rooms, the n-th with base point 10^n and
        /// an entry limit of 100 times it.
        /// </summary>
        public static GameCatalog Load(string file, int roomsPerGame)
        {
            GameCatalog catalog = new GameCatalog();
            foreach (string raw in File.ReadAllLines(file))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                {
                    continue;
                }
                string[] parts = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                GameEntry game = new GameEntry();
                game.NameID = int.Parse(parts[0], CultureInfo.InvariantCulture);
                game.KindID = int.Parse(parts[1], CultureInfo.InvariantCulture);
                game.Name = parts[2];
                if (parts.Length > 3)
                {
                    game.Seats = int.Parse(parts[3], CultureInfo.InvariantCulture);
                }
                int basePoint = 1;
                for (int i = 0; i < roomsPerGame; i++)
                {
                    basePoint *= 10;
                    RoomEntry room = new RoomEntry();
                    room.RoomID = game.NameID * 100 + i + 1;
                    room.Game = game;
                    room.Name = game.Name + " " + (i + 1);
                    room.BasePoint = basePoint;
                    room.LessPoint = basePoint * 100L;
                    game.Rooms.Add(room);
                }
                catalog.Games.Add(game);
            }
            return catalog;
        }

        public GameEntry FindGame(int nameID)
        {
            return Games.Find(g => g.NameID == nameID);
        }

        public RoomEntry FindRoom(int roomID)
        {
            foreach (GameEntry game in Games)
            {
                RoomEntry room = game.Rooms.Find(r => r.RoomID == roomID);
                if (room != null)
                {
                    return room;
                }
            }
            return null;
        }
    }
}
