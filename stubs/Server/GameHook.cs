// Stand-in for the game's servers: the per-game part of the room server. One GameHook a room; a
// game with its own class (a subclass whose GameName is the game's name in games.txt) answers
// that game's requests, built from the request; other games get this base, which holds a free
// table and answers nothing of the game's own.
using System;
using System.Collections.Generic;
using System.Threading;
using ClientPlat;
using Sockets;

namespace ServerStandIn
{
    public class GameHook
    {
        /// <summary>The game (its name in games.txt) a subclass answers for; null for the base.</summary>
        public virtual string GameName
        {
            get { return null; }
        }

        protected RoomEntry Room { get; private set; }

        protected RoomServer Server { get; private set; }

        private readonly List<Timer> timers = new List<Timer>();

        /// <summary>Makes the hook of the room's game (the base when the game has none).</summary>
        public static GameHook Create(RoomEntry room, RoomServer server)
        {
            GameHook hook = null;
            foreach (Type type in typeof(GameHook).Assembly.GetTypes())
            {
                if (type.IsSubclassOf(typeof(GameHook)) && !type.IsAbstract)
                {
                    GameHook candidate = (GameHook)Activator.CreateInstance(type);
                    if (candidate.GameName == room.Game.Name)
                    {
                        hook = candidate;
                        break;
                    }
                }
            }
            hook = hook ?? new GameHook();
            hook.Room = room;
            hook.Server = server;
            hook.Init();
            return hook;
        }

        protected virtual void Init()
        {
        }

        /// <summary>The state byte of MSG_GM_S_GameInfo.</summary>
        public virtual byte Station(RoomUser user)
        {
            return 0;
        }

        public virtual int WaitTime(RoomUser user)
        {
            return 0;
        }

        /// <summary>The snapshot sent as (150,2) after the game info; null sends none.</summary>
        public virtual byte[] StationData(RoomUser user)
        {
            return null;
        }

        public virtual void OnSit(RoomUser user)
        {
        }

        public virtual void OnUp(RoomUser user)
        {
        }

        public virtual void OnAgree(RoomUser user)
        {
        }

        /// <summary>A game message (main 180, the game's own AssID).</summary>
        public virtual void OnGameMessage(RoomUser user, NetPackage package)
        {
            Console.WriteLine("[room] {0}: no answer for game message {1}", Room.Game.Name, package);
        }

        #region helpers for the games
        /// <summary>Sends a game message (main 180) to one user.</summary>
        protected void Send(RoomUser user, uint assID, object body)
        {
            user.Connection.Send(RoomSocket.MDM_GM_GAME_NOTIFY, assID, 0, body);
        }

        /// <summary>Sends a game message (main 180) to everyone at the user's desk.</summary>
        protected void SendToDesk(int desk, uint assID, object body)
        {
            Server.ToDesk(Room, desk, RoomSocket.MDM_GM_GAME_NOTIFY, assID, 0, body);
        }

        protected List<RoomUser> AtDesk(int desk)
        {
            return Room.Users.FindAll(u => u.Desk == desk);
        }

        protected List<RoomUser> Seated()
        {
            return Room.Users.FindAll(u => u.Seated);
        }

        /// <summary>Moves money to (positive) or from (negative) the user; false when short.</summary>
        protected bool Pay(RoomUser user, long amount)
        {
            lock (user.Account.Lock)
            {
                if (user.Account.Money + amount < 0)
                {
                    return false;
                }
                user.Account.Money += amount;
                return true;
            }
        }

        protected long Money(RoomUser user)
        {
            lock (user.Account.Lock)
            {
                return user.Account.Money;
            }
        }

        /// <summary>Runs action every period seconds with the room locked (for games that run rounds).</summary>
        protected void Every(double seconds, Action action)
        {
            int period = (int)(seconds * 1000);
            Timer timer = new Timer(state =>
            {
                lock (Room.Users)
                {
                    action();
                }
            }, null, period, period);
            timers.Add(timer);
        }
        #endregion
    }
}
