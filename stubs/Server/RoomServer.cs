// Stand-in for the game's servers: the room server. Room login, the user list, sitting and
// standing at desks, and the game frame (game info, station snapshot, agree, talk); the game's
// own messages (main 180) go to the room's game hook (GameHook.cs). Ids are ClientPlat.RoomSocket's
// and RoomInterface.RoomContent's.
using System;
using System.Collections.Generic;
using ClientPlat;
using RoomInterface;
using Sockets;
using Tools;

namespace ServerStandIn
{
    /// <summary>A user in a room.</summary>
    public class RoomUser
    {
        public Connection Connection;
        public Account Account;
        public RoomEntry Room;
        /// <summary>Desk and seat; 255 when not seated.</summary>
        public int Desk = 255;
        public int Seat = 255;
        public UserState State = UserState.USER_LOOK_STATE;

        public bool Seated
        {
            get { return Desk != 255; }
        }
    }

    public class RoomServer : TcpStandIn
    {
        private const uint LOGON = 100;
        private const uint ASS_LOGON = 5;
        private const uint ASS_LOGON_SUCCESS = 2;
        private const uint ASS_LOGON_ERROR = 3;
        private const uint ASS_LOGON_FINISH = 4;
        private const uint ASS_OTHER_LOGON = 22;
        private const uint USER_LIST = 101;
        private const uint ASS_USER_LIST = 1;
        private const uint ASS_USER_COME = 5;
        private const uint ASS_USER_SIT = 2;
        private const uint ASS_SIT_ERROR = 8;
        private const uint ASS_QUICK_SIT = 27;
        private const uint ASS_CHANGE_DESK = 28;
        private const uint SIT_SUCCESS = (uint)UserSitError.ERR_GR_SIT_SUCCESS;
        private const int MaxDesks = 100;

        private readonly World world;

        public RoomServer(World world)
            : base(world.Settings, "room")
        {
            this.world = world;
        }

        public static int Online(RoomEntry room)
        {
            lock (room.Users)
            {
                return room.Users.Count;
            }
        }

        protected override void OnPackage(Connection connection, NetPackage package)
        {
            if (package.MainID == LOGON && package.AssID == ASS_LOGON)
            {
                Logon(connection, package);
                return;
            }
            RoomUser user = Find(connection);
            if (user == null)
            {
                Log("connection {0}: {1} before room login, ignored", connection.Id, package);
                return;
            }
            switch (package.MainID)
            {
                case RoomSocket.MDM_GR_USER_ACTION:
                    UserAction(user, package);
                    break;
                case RoomSocket.MDM_GM_GAME_FRAME:
                    GameFrame(user, package);
                    break;
                case RoomSocket.MDM_GM_GAME_NOTIFY:
                    lock (user.Room.Users)
                    {
                        user.Room.Hook.OnGameMessage(user, package);
                    }
                    break;
                default:
                    Log("unhandled {0}", package);
                    break;
            }
        }

        protected override void OnClosed(Connection connection)
        {
            RoomUser user = Find(connection);
            if (user == null)
            {
                return;
            }
            lock (user.Room.Users)
            {
                if (user.Seated)
                {
                    StandUp(user, SIT_SUCCESS);
                }
                user.Room.Users.Remove(user);
            }
        }

        private RoomUser Find(Connection connection)
        {
            foreach (GameEntry game in world.Catalog.Games)
            {
                foreach (RoomEntry room in game.Rooms)
                {
                    lock (room.Users)
                    {
                        RoomUser user = room.Users.Find(u => u.Connection == connection);
                        if (user != null)
                        {
                            return user;
                        }
                    }
                }
            }
            return null;
        }

        #region login
        /// <summary>
        /// (100,5) MSG_GR_S_RoomLogon: uNameID, dwUserID, uRoomVer, uGameVer, szMD5Pass[64],
        /// szSessionCode[64]. The user's password and session code from the platform login must
        /// match. Answers (100,2), the room's users (101,1), then (100,4); a refusal is (100,3) with
        /// the reason in HandleCode.
        /// </summary>
        private void Logon(Connection connection, NetPackage package)
        {
            byte[] data = package.GetData();
            byte[] request = new byte[16 + 64 + 64];
            Array.Copy(data, request, Math.Min(data.Length, request.Length));
            int nameID = BitConverter.ToInt32(request, 0);
            int userID = BitConverter.ToInt32(request, 4);
            string password = HNNetToolKit.Instance.ByteArrayToString(Slice(request, 16, 64));
            string session = HNNetToolKit.Instance.ByteArrayToString(Slice(request, 80, 64));

            Account account = world.Accounts.Find(userID);
            if (account == null || account.Password != password || account.SessionCode != session)
            {
                connection.Send(LOGON, ASS_LOGON_ERROR, 3, new MSG_GR_R_OtherRoom());
                return;
            }
            RoomEntry room = Entering(userID, nameID);
            if (room == null)
            {
                connection.Send(LOGON, ASS_LOGON_ERROR, 18, new MSG_GR_R_OtherRoom());
                return;
            }
            connection.User = account;
            RoomUser user = new RoomUser();
            user.Connection = connection;
            user.Account = account;
            user.Room = room;
            lock (room.Users)
            {
                if (room.Hook == null)
                {
                    room.Hook = GameHook.Create(room, this);
                }
                RoomUser old = room.Users.Find(u => u.Account == account);
                if (old != null)
                {
                    old.Connection.Send(LOGON, ASS_OTHER_LOGON, 0);
                    room.Users.Remove(old);
                    old.Connection.Close();
                }
                room.Users.Add(user);
                connection.Send(LOGON, ASS_LOGON_SUCCESS, 0);
                List<byte> list = new List<byte>();
                foreach (RoomUser one in room.Users)
                {
                    list.AddRange(HNNetToolKit.Instance.StructToBytes(DeskUser(one)));
                }
                connection.Send(USER_LIST, ASS_USER_LIST, 0, list.ToArray());
                ToRoom(room, user, RoomSocket.MDM_GR_USER_ACTION, ASS_USER_COME, 0, DeskUser(user));
                connection.Send(LOGON, ASS_LOGON_FINISH, 0);
            }
            Log("{0} (user {1}) in room {2}", account.Name, account.UserID, room.Name);
        }

        /// <summary>The room the user asked to enter at the platform (152,1), else the game's first.</summary>
        private RoomEntry Entering(int userID, int nameID)
        {
            lock (world.EnteringRoom)
            {
                RoomEntry room;
                if (world.EnteringRoom.TryGetValue(userID, out room) && room.Game.NameID == nameID)
                {
                    return room;
                }
            }
            GameEntry game = world.Catalog.FindGame(nameID);
            return game == null || game.Rooms.Count == 0 ? null : game.Rooms[0];
        }

        private static byte[] Slice(byte[] data, int offset, int count)
        {
            byte[] part = new byte[count];
            Array.Copy(data, offset, part, 0, count);
            return part;
        }

        public MSG_GR_SC_Desk_User DeskUser(RoomUser user)
        {
            MSG_GR_SC_Desk_User record = new MSG_GR_SC_Desk_User();
            Account account = user.Account;
            lock (account.Lock)
            {
                record.dwUserID = account.UserID;
                record.i64Money = account.Money;
                record.i64Bank = account.Bank;
                record.szName = Field(account.Name, 64);
                record.bLogoID = account.LogoID;
                record.bMember = (byte)(account.MemberValue > 0 ? 1 : 0);
                record.bBoy = account.Boy;
                record.nickName = Field(account.NickName, 64);
            }
            record.bDeskNO = (byte)user.Desk;
            record.bDeskStation = (byte)user.Seat;
            record.bUserState = (byte)user.State;
            return record;
        }
        #endregion

        #region sit and stand
        private void UserAction(RoomUser user, NetPackage package)
        {
            lock (user.Room.Users)
            {
                switch (package.AssID)
                {
                    case ASS_QUICK_SIT:
                        int wanted = Read<MSG_GR_R_QuickSit>(package).DeskStation;
                        QuickSit(user, wanted, -1);
                        break;
                    case RoomSocket.ASS_GR_USER_SIT_AT:
                        MSG_GR_S_UserSit sit = Read<MSG_GR_S_UserSit>(package);
                        SitAt(user, sit.bDeskIndex, sit.bDeskStation);
                        break;
                    case RoomSocket.ASS_GR_USER_UP:
                        if (user.Seated)
                        {
                            StandUp(user, SIT_SUCCESS);
                        }
                        break;
                    case ASS_CHANGE_DESK:
                        int from = user.Desk;
                        if (user.Seated)
                        {
                            StandUp(user, (uint)UserSitError.ERR_GP_USER_CHANGE_DESK);
                        }
                        QuickSit(user, 255, from);
                        break;
                    default:
                        Log("unhandled {0}", package);
                        break;
                }
            }
        }

        /// <summary>
        /// Seats the user at the first desk that has players and a free seat (the wanted seat if
        /// it is free), else at the first empty desk; never at desk notDesk.
        /// </summary>
        private void QuickSit(RoomUser user, int wanted, int notDesk)
        {
            if (!CanPlay(user))
            {
                return;
            }
            int seats = user.Room.Game.Seats;
            int emptyDesk = -1;
            for (int desk = 0; desk < MaxDesks; desk++)
            {
                if (desk == notDesk)
                {
                    continue;
                }
                int count = user.Room.Users.FindAll(u => u != user && u.Desk == desk).Count;
                if (count == 0)
                {
                    if (emptyDesk < 0)
                    {
                        emptyDesk = desk;
                    }
                    continue;
                }
                if (count < seats)
                {
                    Sit(user, desk, FreeSeat(user.Room, desk, wanted));
                    return;
                }
            }
            if (emptyDesk < 0)
            {
                user.Connection.Send(RoomSocket.MDM_GR_USER_ACTION, ASS_SIT_ERROR, (uint)UserSitError.ERR_GR_DESK_FULL);
                return;
            }
            Sit(user, emptyDesk, FreeSeat(user.Room, emptyDesk, wanted));
        }

        private void SitAt(RoomUser user, int desk, int seat)
        {
            if (!CanPlay(user))
            {
                return;
            }
            if (desk >= MaxDesks || seat >= user.Room.Game.Seats || user.Room.Users.Exists(u => u != user && u.Desk == desk && u.Seat == seat))
            {
                user.Connection.Send(RoomSocket.MDM_GR_USER_ACTION, ASS_SIT_ERROR, (uint)UserSitError.ERR_GR_ALREAD_USER);
                return;
            }
            if (user.Seated)
            {
                StandUp(user, (uint)UserSitError.ERR_GP_USER_CHANGE_DESK);
            }
            Sit(user, desk, seat);
        }

        /// <summary>The room's entry limit: money below it refuses the seat (102,8) 63.</summary>
        private bool CanPlay(RoomUser user)
        {
            long money;
            lock (user.Account.Lock)
            {
                money = user.Account.Money;
            }
            if (money < user.Room.LessPoint)
            {
                user.Connection.Send(RoomSocket.MDM_GR_USER_ACTION, ASS_SIT_ERROR, (uint)UserSitError.ERR_GR_MONEY_LIMIT);
                return false;
            }
            return true;
        }

        private static int FreeSeat(RoomEntry room, int desk, int wanted)
        {
            Func<int, bool> free = seat => !room.Users.Exists(u => u.Desk == desk && u.Seat == seat);
            if (wanted >= 0 && wanted < room.Game.Seats && free(wanted))
            {
                return wanted;
            }
            for (int seat = 0; seat < room.Game.Seats; seat++)
            {
                if (free(seat))
                {
                    return seat;
                }
            }
            return 0;
        }

        /// <summary>(102,2) HandleCode 50 MSG_GR_R_UserSit to everyone in the room.</summary>
        private void Sit(RoomUser user, int desk, int seat)
        {
            user.Desk = desk;
            user.Seat = seat;
            user.State = UserState.USER_SITTING;
            ToRoom(user.Room, null, RoomSocket.MDM_GR_USER_ACTION, ASS_USER_SIT, SIT_SUCCESS, SitRecord(user));
            user.Room.Hook.OnSit(user);
        }

        /// <summary>(102,1) MSG_GR_R_UserSit to everyone in the room (HandleCode 50, 70 kicked, 71 changing desk).</summary>
        public void StandUp(RoomUser user, uint handleCode)
        {
            user.Room.Hook.OnUp(user);
            user.State = UserState.USER_LOOK_STATE;
            ToRoom(user.Room, null, RoomSocket.MDM_GR_USER_ACTION, RoomSocket.ASS_GR_USER_UP, handleCode, SitRecord(user));
            user.Desk = 255;
            user.Seat = 255;
        }

        private static MSG_GR_R_UserSit SitRecord(RoomUser user)
        {
            MSG_GR_R_UserSit record = new MSG_GR_R_UserSit();
            record.dwUserID = user.Account.UserID;
            record.bDeskIndex = (byte)user.Desk;
            record.bDeskStation = (byte)user.Seat;
            record.bUserState = (byte)user.State;
            return record;
        }
        #endregion

        #region game frame
        private void GameFrame(RoomUser user, NetPackage package)
        {
            lock (user.Room.Users)
            {
                switch (package.AssID)
                {
                    case RoomSocket.ASS_GM_GAME_INFO:
                        GameInfo(user);
                        break;
                    case RoomSocket.ASS_GM_AGREE_GAME:
                        user.State = UserState.USER_ARGEE;
                        MSG_GR_S_UserAgree agree = new MSG_GR_S_UserAgree();
                        agree.bDeskNO = (byte)user.Desk;
                        agree.bDeskStation = (byte)user.Seat;
                        agree.bAgreeGame = 1;
                        ToDesk(user.Room, user.Desk, RoomSocket.MDM_GM_GAME_FRAME, RoomSocket.ASS_GM_AGREE_GAME, 0, agree);
                        user.Room.Hook.OnAgree(user);
                        break;
                    case RoomSocket.ASS_GM_FORCE_QUIT:
                        if (user.Seated)
                        {
                            StandUp(user, SIT_SUCCESS);
                        }
                        break;
                    case RoomSocket.ASS_GM_NORMAL_TALK:
                        byte[] data = package.GetData();
                        if (data.Length >= 4)
                        {
                            Array.Copy(BitConverter.GetBytes(user.Account.UserID), data, 4);
                        }
                        ToDesk(user.Room, user.Desk, RoomSocket.MDM_GM_GAME_FRAME, RoomSocket.ASS_GM_NORMAL_TALK, 0, data);
                        break;
                    default:
                        Log("unhandled {0}", package);
                        break;
                }
            }
        }

        /// <summary>
        /// (150,1) from the game's SendGameInfo: answered (150,1) MSG_GM_S_GameInfo with the
        /// game's state, then (150,2) the state's snapshot from the game hook.
        /// </summary>
        private void GameInfo(RoomUser user)
        {
            GameHook hook = user.Room.Hook;
            MSG_GM_S_GameInfo info = new MSG_GM_S_GameInfo();
            info.bGameStation = hook.Station(user);
            info.bWaitTime = (byte)hook.WaitTime(user);
            info.szMessage = Field("", 256);
            user.Connection.Send(RoomSocket.MDM_GM_GAME_FRAME, RoomSocket.ASS_GM_GAME_INFO, 0, info);
            byte[] snapshot = hook.StationData(user);
            if (snapshot != null)
            {
                user.Connection.Send(RoomSocket.MDM_GM_GAME_FRAME, RoomSocket.ASS_GM_GAME_STATION, 0, snapshot);
            }
        }
        #endregion

        #region sending
        /// <summary>To every user in the room but except (null: all). Call with room.Users locked.</summary>
        public void ToRoom(RoomEntry room, RoomUser except, uint mainID, uint assID, uint handleCode, object body)
        {
            foreach (RoomUser one in room.Users)
            {
                if (one != except)
                {
                    one.Connection.Send(mainID, assID, handleCode, body);
                }
            }
        }

        /// <summary>To every user seated at the desk. Call with room.Users locked.</summary>
        public void ToDesk(RoomEntry room, int desk, uint mainID, uint assID, uint handleCode, object body)
        {
            foreach (RoomUser one in room.Users)
            {
                if (one.Desk == desk)
                {
                    one.Connection.Send(mainID, assID, handleCode, body);
                }
            }
        }
        #endregion
    }
}
