// Stand-in for the game's servers: starts and stops the four servers together (from Program or
// in-process from the tests) and holds their shared state.
using System;
using System.Collections.Generic;

namespace ServerStandIn
{
    /// <summary>
    /// What the servers share: settings, accounts, games and rooms, SMS codes, notices, ports.
    /// </summary>
    public class World
    {
        public Settings Settings;
        public Accounts Accounts;
        public GameCatalog Catalog;
        public SmsBox Sms = new SmsBox();
        public List<string> Notices = new List<string>();
        public Servers.Ports Ports = new Servers.Ports();
        /// <summary>The room each user last asked to enter (152,1), looked up at room login.</summary>
        public Dictionary<int, RoomEntry> EnteringRoom = new Dictionary<int, RoomEntry>();
        /// <summary>The path and query of each public/xmlhttpuser.aspx call, as the client sent it.</summary>
        public System.Collections.Concurrent.ConcurrentQueue<string> UserCallUrls = new System.Collections.Concurrent.ConcurrentQueue<string>();

        /// <summary>The HTTP root (the web root the centre server names), e.g. http://127.0.0.1:18080/</summary>
        public string HttpRoot
        {
            get { return string.Format("http://{0}:{1}/", Settings.Host, Ports.Http); }
        }
    }

    public static class Servers
    {
        public class Ports
        {
            public int Http;
            public int Center;
            public int Platform;
            public int Room;

            public override string ToString()
            {
                return string.Format("http {0}, center {1}, platform {2}, room {3}", Http, Center, Platform, Room);
            }
        }

        private static HttpStandIn http;
        private static CenterServer center;
        private static PlatformServer platform;
        private static RoomServer room;

        /// <summary>The running stand-in's state (null when stopped).</summary>
        public static World World { get; private set; }

        /// <summary>
        /// Starts the HTTP, centre, platform and room servers on the settings' ports and returns the
        /// bound ports.
        /// </summary>
        public static Ports Start(Settings settings)
        {
            Stop();
            World world = new World();
            world.Settings = settings;
            world.Accounts = new Accounts(settings);
            world.Catalog = GameCatalog.Load(settings.GamesPath, settings.RoomsPerGame);
            if (!string.IsNullOrEmpty(settings.Notice))
            {
                world.Notices.Add(settings.Notice);
            }
            if (!string.IsNullOrEmpty(settings.GameMasterName))
            {
                world.Accounts.Create(settings.GameMasterName, Tools.HNEnctryptTools.MD5Encrypt(settings.GameMasterPassword), "GM");
            }
            World = world;
            try
            {
                http = new HttpStandIn(world);
                world.Ports.Http = http.Start(settings.HttpPort);
                room = new RoomServer(world);
                world.Ports.Room = room.Start(settings.RoomPort);
                platform = new PlatformServer(world);
                world.Ports.Platform = platform.Start(settings.PlatformPort);
                center = new CenterServer(settings, world.Ports);
                world.Ports.Center = center.Start(settings.CenterPort);
            }
            catch (Exception)
            {
                Stop();
                throw;
            }
            return world.Ports;
        }

        public static void Stop()
        {
            if (center != null) center.Stop();
            if (platform != null) platform.Stop();
            if (room != null) room.Stop();
            if (http != null) http.Stop();
            center = null;
            platform = null;
            room = null;
            http = null;
            World = null;
        }

        /// <summary>The last SMS code sent to phone (the stand-in has no phone; tests read it here).</summary>
        public static string SmsCode(string phone)
        {
            return World == null ? null : World.Sms.LastCode(phone);
        }
    }
}
