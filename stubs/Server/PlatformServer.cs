// Stand-in for the game's servers: the platform (hall) server. Accounts, login, the game list,
// the rooms and the way into a room server; the hall features are in PlatformServer.Hall.cs.
// Ids and structs are the client's (Protocol.MainType/LogonCode, UserInterface, RoomInterface).
using System;
using System.Collections.Generic;
using HallInterface;
using Protocol;
using RoomInterface;
using Sockets;
using Tools;
using UserInterface;

namespace ServerStandIn
{
    public partial class PlatformServer : TcpStandIn
    {
        private const uint LOGON = (uint)MainType.MDM_GP_LOGON;
        private const uint USER_SERVICE = (uint)MainType.MDM_GP_USER_SERVICE;
        private const uint REGISTER = 99;
        private const uint GAME_LIST = 155;

        /// <summary>List packets: HandleCode 9 carries one item, 10 ends the list.</summary>
        private const uint LIST_PART = 9;
        private const uint LIST_FINISH = 10;

        private readonly World world;
        private readonly Dictionary<ulong, Action<Connection, NetPackage>> handlers = new Dictionary<ulong, Action<Connection, NetPackage>>();

        public PlatformServer(World world)
            : base(world.Settings, "platform")
        {
            this.world = world;
            On(REGISTER, 0, Register);
            On(LOGON, (uint)LogonCode.MDM_GP_LOGON_BY_NAME, LogonByName);
            On(LOGON, (uint)LogonCode.MSG_GP_S_LOGON_BY_PHONE, LogonByPhone);
            On(LOGON, (uint)LogonCode.MDM_GP_RELOGON, Relogon);
            On(USER_SERVICE, (uint)UserServiceCode.MDM_GP_DATA_SYNC, SyncUserData);
            On(USER_SERVICE, (uint)UserServiceCode.MSG_GP_DATA_EXT_HEAD, ExtHead);
            On(GAME_LIST, 2, GameList);
            On(GAME_LIST, 3, RoomList);
            On(ProtocolID.MDM_GP_GAME_ROOM, ProtocolID.ASS_GP_ENTER_ROOM, EnterRoom);
            On((uint)MsgGPR.Login_Mode_Netext, (uint)MsgGPR_Sub.Sub_GP_Change_Login_Password, ChangePassword);
            BindHall();
        }

        private void On(uint mainID, uint assID, Action<Connection, NetPackage> handler)
        {
            handlers[((ulong)mainID << 32) | assID] = handler;
        }

        protected override void OnPackage(Connection connection, NetPackage package)
        {
            Action<Connection, NetPackage> handler;
            if (!handlers.TryGetValue(((ulong)package.MainID << 32) | package.AssID, out handler))
            {
                Log("unhandled {0}", package);
                return;
            }
            bool needsLogin = package.MainID != REGISTER && package.MainID != LOGON;
            if (needsLogin && connection.User == null)
            {
                Log("connection {0}: {1} before login, ignored", connection.Id, package);
                return;
            }
            handler(connection, package);
        }

        protected override void OnClosed(Connection connection)
        {
            Account user = connection.User;
            if (user != null && user.Hall == connection)
            {
                user.Hall = null;
            }
        }

        #region register and login
        /// <summary>
        /// (99,0) MSG_GP_S_Register. Type 0 guest (one account a device), 1 account with the SMS
        /// code sent to it, 2 WeChat (one account an open id). The reply (99,0) HandleCode 1 echoes
        /// the request with the name and password to log in with; 2 name taken, 4 wrong code.
        /// </summary>
        private void Register(Connection connection, NetPackage package)
        {
            MSG_GP_S_Register request = Read<MSG_GP_S_Register>(package);
            string hardID = Text(request.szHardID);
            Account account;
            switch (request.byFastRegister)
            {
                case 0:
                    account = world.Accounts.CreateGuest(hardID);
                    break;
                case 1:
                    string name = Text(request.szName);
                    string password = Text(request.szPswd);
                    if (name.Length == 0 || password.Length == 0)
                    {
                        connection.Send(REGISTER, 0, 0);
                        return;
                    }
                    if (!world.Sms.Check(name, Text(request.vertifyCode)))
                    {
                        connection.Send(REGISTER, 0, 4);
                        return;
                    }
                    account = world.Accounts.Create(name, password, null);
                    if (account == null)
                    {
                        connection.Send(REGISTER, 0, 2);
                        return;
                    }
                    account.Phone = name;
                    break;
                case 2:
                    string openID = Text(request.szUionID);
                    account = world.Accounts.Find("wx" + openID);
                    if (account == null)
                    {
                        account = world.Accounts.Create("wx" + openID, Accounts.NewSecret(8), Text(request.szWeiXinName));
                        if (account == null)
                        {
                            connection.Send(REGISTER, 0, 0);
                            return;
                        }
                        account.WeiXinID = openID;
                        account.Boy = request.byBoy;
                    }
                    break;
                default:
                    connection.Send(REGISTER, 0, 0);
                    return;
            }
            request.szName = Field(account.Name, 64);
            request.szPswd = Field(account.Password, 64);
            Log("register type {0}: {1} (user {2})", request.byFastRegister, account.Name, account.UserID);
            connection.Send(REGISTER, 0, 1, request);
        }

        /// <summary>(150,1) name and password; answered (150,5) MSG_GP_SC_LogonData.</summary>
        private void LogonByName(Connection connection, NetPackage package)
        {
            MSG_GP_S_LogonByNameStruct request = Read<MSG_GP_S_LogonByNameStruct>(package);
            Account account = world.Accounts.Find(Text(request.szName));
            LogonErrorCode error = LogonErrorCode.LOGON_SUCCESS;
            if (account == null)
            {
                error = LogonErrorCode.USER_NOT_FIND;
            }
            else if (account.Password != Text(request.szMD5Pass))
            {
                error = LogonErrorCode.USER_VALIDATA_PASS;
            }
            Logon(connection, account, error);
        }

        /// <summary>(150,3) phone (or account) and the SMS code sent to its phone.</summary>
        private void LogonByPhone(Connection connection, NetPackage package)
        {
            MSG_GP_S_LogonByPhoneStruct request = Read<MSG_GP_S_LogonByPhoneStruct>(package);
            string name = Text(request.szName);
            Account account = world.Accounts.Find(name) ?? world.Accounts.FindByPhone(name);
            LogonErrorCode error = LogonErrorCode.LOGON_SUCCESS;
            if (account == null)
            {
                error = LogonErrorCode.PHONE_NOT_EXIST;
            }
            else if (!world.Sms.Check(account.Phone, Text(request.szCode)))
            {
                error = LogonErrorCode.CHECKMSG_FAIL;
            }
            Logon(connection, account, error);
        }

        private void Logon(Connection connection, Account account, LogonErrorCode error)
        {
            MSG_GP_SC_LogonData data = new MSG_GP_SC_LogonData();
            data.error = (int)error;
            if (error == LogonErrorCode.LOGON_SUCCESS)
            {
                TakeOver(connection, account);
                account.SessionCode = Accounts.NewSecret(32);
                data = LogonData(account);
                Log("login {0} (user {1})", account.Name, account.UserID);
            }
            else
            {
                Log("login refused: {0}", error);
            }
            connection.Send(LOGON, (uint)LogonCode.MDM_GP_LOGON_SUCCESS, 0, data);
        }

        /// <summary>
        /// The user is now on this connection; an older connection of the same user is told
        /// (150,11) that the account logged in elsewhere.
        /// </summary>
        private void TakeOver(Connection connection, Account account)
        {
            Connection old = account.Hall;
            if (old != null && old != connection && old.Open)
            {
                old.Send(LOGON, (uint)LogonCode.MSG_GP_R_OTHER_LOGON, 0);
                old.User = null;
            }
            account.Hall = connection;
            connection.User = account;
        }

        private MSG_GP_SC_LogonData LogonData(Account account)
        {
            MSG_GP_SC_LogonData data = new MSG_GP_SC_LogonData();
            lock (account.Lock)
            {
                data.error = (int)LogonErrorCode.LOGON_SUCCESS;
                data.dwUserID = account.UserID;
                data.szName = Field(account.Name, 64);
                data.szMD5Pass = Field(account.Password, 64);
                data.bLogoID = account.LogoID;
                data.bBoy = account.Boy;
                data.nickName = Field(account.NickName, 32);
                data.i64Money = account.Money;
                data.i64Bank = account.Bank;
                data.i64RMB = account.RMB;
                data.iIsNickName = account.NickNameSet ? 1 : 0;
                data.szSignDescr = Field(account.SignText, 128);
                data.szSessionCode = Field(account.SessionCode, 64);
                data.szPhone = Field(account.Phone, 16);
                data.isBindPhone = string.IsNullOrEmpty(account.Phone) ? 0 : 1;
                data.iMemberValue = account.MemberValue;
                data.iMemberEndTime = account.MemberEndTime;
            }
            return data;
        }

        /// <summary>
        /// (150,9) relogin after a dropped connection with the user id, password and session code
        /// of the last login; (150,10) HandleCode 0 or the refusal.
        /// </summary>
        private void Relogon(Connection connection, NetPackage package)
        {
            MSG_GP_S_ReConnect request = Read<MSG_GP_S_ReConnect>(package);
            Account account = world.Accounts.Find(request.userID);
            LogonErrorCode result = LogonErrorCode.LOGON_SUCCESS;
            if (account == null)
            {
                result = LogonErrorCode.USER_NOT_FIND;
            }
            else if (account.Password != Text(request.szMD5Pass) || account.SessionCode != Text(request.szSession))
            {
                result = LogonErrorCode.USER_VALIDATA_FAIL;
            }
            else
            {
                TakeOver(connection, account);
            }
            connection.Send(LOGON, (uint)LogonCode.MDM_GP_RELOGON_SUCCESS, (uint)result);
        }

        /// <summary>(171,1) the user's money, diamonds and VIP value now.</summary>
        private void SyncUserData(Connection connection, NetPackage package)
        {
            connection.Send(USER_SERVICE, (uint)UserServiceCode.MDM_GP_DATA_SYNC, 0, SyncData(connection.User));
        }

        /// <summary>Tells the client the user's money now (171,1), after the stand-in changed it.</summary>
        private void PushSync(Connection connection)
        {
            SyncUserData(connection, null);
        }

        public static MSG_GP_S_UserSyncData SyncData(Account account)
        {
            MSG_GP_S_UserSyncData data = new MSG_GP_S_UserSyncData();
            lock (account.Lock)
            {
                data.gold = account.Money;
                data.diamond = account.RMB;
                data.vipValue = account.MemberValue;
            }
            return data;
        }

        /// <summary>(171,2) the extra avatars: an int count and the ids (none held).</summary>
        private void ExtHead(Connection connection, NetPackage package)
        {
            connection.Send(USER_SERVICE, (uint)UserServiceCode.MSG_GP_DATA_EXT_HEAD, 0, BitConverter.GetBytes(0));
        }

        /// <summary>(162,1) old and new password (MD5); HandleCode 0 with the new one, 1 wrong old password.</summary>
        private void ChangePassword(Connection connection, NetPackage package)
        {
            ClientPlat.MSG_GP_CS_Change_Login_Password request = Read<ClientPlat.MSG_GP_CS_Change_Login_Password>(package);
            Account account = connection.User;
            uint main = (uint)MsgGPR.Login_Mode_Netext;
            uint ass = (uint)MsgGPR_Sub.Sub_GP_Change_Login_Password;
            if (account.Password != Text(request.szOldMD5Pass) || Text(request.szNewMD5Pass).Length == 0)
            {
                connection.Send(main, ass, 1);
                return;
            }
            account.Password = Text(request.szNewMD5Pass);
            MSG_GP_SC_Change_Login_Password answer = new MSG_GP_SC_Change_Login_Password();
            answer.szNewMD5Pass = Field(account.Password, 64);
            connection.Send(main, ass, 0, answer);
        }
        #endregion

        #region games and rooms
        /// <summary>(155,2) one packet HandleCode 9 a game (MSG_GP_SC_GameNameInfo), then HandleCode 10.</summary>
        private void GameList(Connection connection, NetPackage package)
        {
            for (int i = 0; i < world.Catalog.Games.Count; i++)
            {
                GameEntry game = world.Catalog.Games[i];
                MSG_GP_SC_GameNameInfo info = new MSG_GP_SC_GameNameInfo();
                info.uKindID = (uint)game.KindID;
                info.uNameID = (uint)game.NameID;
                info.uViewIndex = (uint)i;
                info.GameName = Field(game.Name, 16);
                connection.Send(GAME_LIST, 2, LIST_PART, info);
            }
            connection.Send(GAME_LIST, 2, LIST_FINISH);
        }

        /// <summary>
        /// (155,3) uNameID (the first uint of the request); one packet HandleCode 9 a room of that
        /// game (MSG_GP_SC_GameRoomInfo), then HandleCode 10.
        /// </summary>
        private void RoomList(Connection connection, NetPackage package)
        {
            byte[] data = package.GetData();
            int nameID = data.Length >= 4 ? BitConverter.ToInt32(data, 0) : 0;
            GameEntry game = world.Catalog.FindGame(nameID);
            if (game != null)
            {
                foreach (RoomEntry room in game.Rooms)
                {
                    MSG_GP_SC_GameRoomInfo info = new MSG_GP_SC_GameRoomInfo();
                    info.roomid = room.RoomID;
                    info.GameNameID = game.NameID;
                    info.KindID = game.KindID;
                    info.szHost = Field(Settings.Host, 16);
                    info.hostPort = GameMasterRoom.Open(world, room);
                    info.ScreenType = game.Rooms.IndexOf(room) + 1;
                    info.OnlineCount = RoomServer.Online(room);
                    info.iBasePoint = room.BasePoint;
                    info.uLessPoint = (int)room.LessPoint;
                    info.uPlyGameLessPoint = (int)room.LessPoint;
                    connection.Send(GAME_LIST, 3, LIST_PART, info);
                }
            }
            connection.Send(GAME_LIST, 3, LIST_FINISH);
        }

        /// <summary>
        /// (152,1) iRoomID (the first int of the request); answered with the room server's address
        /// (MSG_GP_SC_ASK_ENTER_ROOM). The room server takes the user into that room at login.
        /// </summary>
        private void EnterRoom(Connection connection, NetPackage package)
        {
            byte[] data = package.GetData();
            int roomID = data.Length >= 4 ? BitConverter.ToInt32(data, 0) : 0;
            RoomEntry room = world.Catalog.FindRoom(roomID);
            if (room == null)
            {
                Log("no room {0}", roomID);
                return;
            }
            lock (world.EnteringRoom)
            {
                world.EnteringRoom[connection.User.UserID] = room;
            }
            MSG_GP_SC_ASK_ENTER_ROOM answer = new MSG_GP_SC_ASK_ENTER_ROOM();
            answer.iRoomID = room.RoomID;
            answer.szIP = Field(Settings.Host, 16);
            answer.iPort = world.Ports.Room;
            answer.iNameID = room.Game.NameID;
            answer.name = Field(room.Name, 16);
            connection.Send(ProtocolID.MDM_GP_GAME_ROOM, ProtocolID.ASS_GP_ENTER_ROOM, 0, answer);
        }
        #endregion
    }
}
