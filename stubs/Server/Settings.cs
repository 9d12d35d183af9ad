// Stand-in for the game's servers: the settings of the stand-in (loopback address, ports, version
// numbers, starting money). Read from settings.json, overridden by command-line args.
using System;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace ServerStandIn
{
    public class Settings
    {
        public string Host = "127.0.0.1";
        public int HttpPort = 18080;
        public int CenterPort = 13025;
        public int PlatformPort = 13026;
        public int RoomPort = 13027;
        /// <summary>PlatFormConfig.SecretKey of the client: the (1,3) check code is sent as code * 23 + SecretKey.</summary>
        public long SecretKey = 0;
        public int HeartbeatSeconds = 10;
        /// <summary>AppVersion.xml: the client asks for an app update above 2.81.</summary>
        public double AppVersion = 2.81;
        public double BundleVersion = 1;
        public long StartMoney = 100000;
        /// <summary>The game list (one line a game); relative paths are taken from the settings file's folder.</summary>
        public string GamesFile = "games.txt";
        public int RoomsPerGame = 2;
        public string CustomTel = "400-000-0000";
        /// <summary>The hall's scrolling notice and the one notice of the notice lists (empty: none).</summary>
        public string Notice = "";
        /// <summary>
        /// The server list's platform node name (ServerConfig reads the review flag only for "ios"), the
        /// Apple review flag (ServerConfig.ShowFastLogin: the guest login button) and the version under review.
        /// </summary>
        public string Platform = "android";
        public bool AppleApproval;
        public double ApprovalVersion;
        /// <summary>The GM tool's account (src/GameMaster), made at the start: name and password (empty: none).</summary>
        public string GameMasterName = "gm";
        public string GameMasterPassword = "gm123";

        public string BaseFolder = AppContext.BaseDirectory;

        public string GamesPath
        {
            get { return Path.IsPathRooted(GamesFile) ? GamesFile : Path.Combine(BaseFolder, GamesFile); }
        }

        public static Settings Load(string file)
        {
            Settings settings = new Settings();
            if (File.Exists(file))
            {
                settings.BaseFolder = Path.GetDirectoryName(Path.GetFullPath(file));
                using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file)))
                {
                    foreach (JsonProperty property in doc.RootElement.EnumerateObject())
                    {
                        settings.Set(property.Name, property.Value.ToString());
                    }
                }
            }
            return settings;
        }

        /// <summary>
        /// Applies "--name value" or "name=value" pairs (names as in settings.json, case ignored).
        /// </summary>
        public void Apply(string[] args)
        {
            for (int i = 0; i < args.Length; i++)
            {
                string arg = args[i].TrimStart('-');
                int equals = arg.IndexOf('=');
                if (equals > 0)
                {
                    Set(arg.Substring(0, equals), arg.Substring(equals + 1));
                }
                else if (i + 1 < args.Length)
                {
                    Set(arg, args[++i]);
                }
            }
        }

        public void Set(string name, string value)
        {
            CultureInfo c = CultureInfo.InvariantCulture;
            if (name.StartsWith("_"))
            {
                return;
            }
            switch (name.ToLowerInvariant())
            {
                case "host": Host = value; break;
                case "httpport": HttpPort = int.Parse(value, c); break;
                case "centerport": CenterPort = int.Parse(value, c); break;
                case "platformport": PlatformPort = int.Parse(value, c); break;
                case "roomport": RoomPort = int.Parse(value, c); break;
                case "secretkey": SecretKey = long.Parse(value, c); break;
                case "heartbeatseconds": HeartbeatSeconds = int.Parse(value, c); break;
                case "appversion": AppVersion = double.Parse(value, c); break;
                case "bundleversion": BundleVersion = double.Parse(value, c); break;
                case "startmoney": StartMoney = long.Parse(value, c); break;
                case "gamesfile": GamesFile = value; break;
                case "roomspergame": RoomsPerGame = int.Parse(value, c); break;
                case "customtel": CustomTel = value; break;
                case "notice": Notice = value; break;
                case "platform": Platform = value; break;
                case "appleapproval": AppleApproval = bool.Parse(value); break;
                case "approvalversion": ApprovalVersion = double.Parse(value, c); break;
                case "gamemastername": GameMasterName = value; break;
                case "gamemasterpassword": GameMasterPassword = value; break;
                case "settings": break;
                default: throw new ArgumentException("unknown setting: " + name);
            }
        }
    }
}
