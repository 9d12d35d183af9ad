// Stand-in for the game's servers: a room's own address, as the GM tool (src/GameMaster) reaches it.
// Each room stands on a port of its own (the room list (155,3) gives it, made at the first list); the
// GM logs in there (100,24) and asks what the room holds: its desks (190,1), who sits where (190,2),
// one player's details (190,5) and the room's settings (190,3). The GM watches: it is not one of
// the room's users. The hall's players come in through the room server's port (152,1).
using System;
using System.Collections.Generic;
using System.Net;
using GameMaster;
using Sockets;
using Tools;

namespace ServerStandIn
{
    public class GameMasterRoom : TcpStandIn
    {
        private const uint LOGON = 100;
        private const uint ASS_GM_LOGON = 24;
        private const uint ASS_LOGON_SUCCESS = 2;
        private const uint ASS_LOGON_ERROR = 3;
        private const uint ASS_LOGON_FINISH = 4;
        private const uint GM = 190;
        private const uint ASS_DESKS = 1;
        private const uint ASS_PLAYERS = 2;
        private const uint ASS_CONFIG = 3;
        private const uint ASS_PLAYER = 5;
        private const uint LIST_FINISH = 10;
        private const int Slots = 20;
        private const int NameSize = 60;

        private static readonly Dictionary<RoomEntry, GameMasterRoom> doors = new Dictionary<RoomEntry, GameMasterRoom>();

        private readonly World world;
        private readonly RoomEntry room;

        private GameMasterRoom(World world, RoomEntry room)
            : base(world.Settings, "room " + room.RoomID)
        {
            this.world = world;
            this.room = room;
        }

        /// <summary>The room's own port (listening from the first call).</summary>
        public static int Open(World world, RoomEntry room)
        {
            lock (doors)
            {
                GameMasterRoom door;
                if (!doors.TryGetValue(room, out door))
                {
                    door = new GameMasterRoom(world, room);
                    door.Start(0);
                    doors.Add(room, door);
                }
                return door.Port;
            }
        }

        protected override void OnPackage(Connection connection, NetPackage package)
        {
            if (package.MainID == LOGON && package.AssID == ASS_GM_LOGON)
            {
                Logon(connection, package);
                return;
            }
            if (connection.User == null || package.MainID != GM)
            {
                Log("connection {0}: {1} unhandled", connection.Id, package);
                return;
            }
            lock (room.Users)
            {
                switch (package.AssID)
                {
                    case ASS_DESKS:
                        connection.Send(GM, ASS_DESKS, 0, Desks());
                        break;
                    case ASS_PLAYERS:
                        Players(connection);
                        break;
                    case ASS_PLAYER:
                        byte[] data = package.GetData();
                        RoomUser user = room.Users.Find(u => data.Length >= 4 && u.Account.UserID == BitConverter.ToInt32(data, 0));
                        if (user != null)
                        {
                            connection.Send(GM, ASS_PLAYER, 0, Player(user));
                        }
                        break;
                    case ASS_CONFIG:
                        string config = string.Format("{{\"roomid\":{0},\"gameNameID\":{1},\"basePoint\":{2},\"lessPoint\":{3}}}", room.RoomID, room.Game.NameID, room.BasePoint, room.LessPoint);
                        connection.Send(GM, ASS_CONFIG, 0, HNNetToolKit.Instance.StringToSbyteArray(config));
                        break;
                    default:
                        Log("connection {0}: {1} unhandled", connection.Id, package);
                        break;
                }
            }
        }

        /// <summary>
        /// (100,24) MSG_GR_S_RoomLogon: the password and session code of the user's platform login
        /// must match. (100,2) then (100,4); a refusal is (100,3).
        /// </summary>
        private void Logon(Connection connection, NetPackage package)
        {
            byte[] request = new byte[16 + 64 + 64];
            byte[] data = package.GetData();
            Array.Copy(data, request, Math.Min(data.Length, request.Length));
            Account account = world.Accounts.Find(BitConverter.ToInt32(request, 4));
            if (account == null || account.Password != Text(request, 16) || account.SessionCode != Text(request, 80))
            {
                connection.Send(LOGON, ASS_LOGON_ERROR, 3);
                return;
            }
            connection.User = account;
            connection.Send(LOGON, ASS_LOGON_SUCCESS, 0);
            connection.Send(LOGON, ASS_LOGON_FINISH, 0);
            Log("GM {0} (user {1}) in room {2}", account.Name, account.UserID, room.Name);
        }

        /// <summary>The desks in use (at least one) and the game's seats a desk.</summary>
        private MSG_GM_GP_GetDesks Desks()
        {
            MSG_GM_GP_GetDesks desks = new MSG_GM_GP_GetDesks();
            desks.iGameNameID = room.Game.NameID;
            desks.iDeskNum = 1;
            foreach (RoomUser user in room.Users)
            {
                if (user.Seated)
                {
                    desks.iDeskNum = Math.Max(desks.iDeskNum, user.Desk + 1);
                }
            }
            desks.iDeskPlayer = room.Game.Seats;
            return desks;
        }

        /// <summary>The seated users, 20 a packet (names 60 bytes apart), then HandleCode 10.</summary>
        private void Players(Connection connection)
        {
            List<RoomUser> seated = room.Users.FindAll(u => u.Seated);
            for (int first = 0; first < seated.Count; first += Slots)
            {
                MSG_GM_GP_PlayerList list = new MSG_GM_GP_PlayerList();
                list.iUserID = new int[Slots];
                list.iUserName = new sbyte[Slots * NameSize];
                list.i64InitGameMoney = new long[Slots];
                list.i64CurrentGameMoney = new long[Slots];
                list.iOnlineTime = new int[Slots];
                list.byDeskIndex = new byte[Slots];
                list.byPosIndex = new byte[Slots];
                list.isRoot = new byte[Slots];
                for (int i = 0; i < Slots && first + i < seated.Count; i++)
                {
                    RoomUser user = seated[first + i];
                    lock (user.Account.Lock)
                    {
                        list.iUserID[i] = user.Account.UserID;
                        Array.Copy(Field(user.Account.NickName, NameSize), 0, list.iUserName, i * NameSize, NameSize);
                        list.i64InitGameMoney[i] = user.Account.Money;
                        list.i64CurrentGameMoney[i] = user.Account.Money;
                    }
                    list.byDeskIndex[i] = (byte)user.Desk;
                    list.byPosIndex[i] = (byte)user.Seat;
                }
                connection.Send(GM, ASS_PLAYERS, 0, list);
            }
            connection.Send(GM, ASS_PLAYERS, LIST_FINISH);
        }

        private MSG_GM_PlayerInfo Player(RoomUser user)
        {
            MSG_GM_PlayerInfo info = new MSG_GM_PlayerInfo();
            lock (user.Account.Lock)
            {
                info.dwUserID = user.Account.UserID;
                info.i64Money = user.Account.Money;
                info.i64CurrentGameMoney = user.Account.Money;
                info.szName = Bytes(Field(user.Account.Name, 64));
                info.nickName = Bytes(Field(user.Account.NickName, 64));
            }
            info.bDeskNO = (byte)user.Desk;
            info.bDeskStation = (byte)user.Seat;
            byte[] ip = IPAddress.Parse(Settings.Host).GetAddressBytes();
            info.dwUserIP = (ulong)ip[0] << 24 | (ulong)ip[1] << 16 | (ulong)ip[2] << 8 | ip[3];
            return info;
        }

        private static string Text(byte[] data, int offset)
        {
            byte[] field = new byte[64];
            Array.Copy(data, offset, field, 0, 64);
            return HNNetToolKit.Instance.ByteArrayToString(field);
        }

        private static byte[] Bytes(sbyte[] field)
        {
            byte[] bytes = new byte[field.Length];
            Buffer.BlockCopy(field, 0, bytes, 0, field.Length);
            return bytes;
        }
    }
}
