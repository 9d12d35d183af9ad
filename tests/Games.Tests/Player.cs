using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using ServerStandIn;

namespace Games.Tests
{
    /// <summary>
    /// The program as the start joins it: the servers stand-in runs in the test process on loopback
    /// ports of its own; each Player is the start in a child process with a fresh data folder, fed the
    /// start's typed commands.
    /// </summary>
    public sealed class Player : IDisposable
    {
        static readonly Lazy<Servers.Ports> ports = new Lazy<Servers.Ports>(() =>
        {
            var settings = Settings.Load(Path.Combine(AppContext.BaseDirectory, "settings.json"));
            settings.Apply(new[] { "--httpPort", FreePort(), "--centerPort", FreePort(), "--platformPort", FreePort(), "--roomPort", FreePort() });
            return Servers.Start(settings);
        });

        readonly Process process;
        readonly BlockingCollection<string> lines = new BlockingCollection<string>();
        public readonly StringBuilder Log = new StringBuilder();
        readonly string data = Path.Combine(Path.GetTempPath(), "games-test-" + Guid.NewGuid().ToString("N"));

        static string FreePort()
        {
            var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            var port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port.ToString();
        }

        public static World World { get { return ports.Value != null ? Servers.World : null; } }

        public Player(string scene = null)
        {
            var serverPorts = ports.Value;
            Directory.CreateDirectory(data);
            var info = new ProcessStartInfo("dotnet")
            {
                RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true,
                UseShellExecute = false, WorkingDirectory = data,
            };
            info.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Start.dll"));
            if (scene != null) info.ArgumentList.Add(scene);
            info.ArgumentList.Add("--set");
            info.ArgumentList.Add("ClientPlat.PlatFormConfig.HttpServerAddress=http://127.0.0.1:" + serverPorts.Http + "/config/SConfig.cfg");
            info.ArgumentList.Add("--set");
            info.ArgumentList.Add("ClientPlat.PlatFormConfig.CenterServerPort=" + serverPorts.Center);
            info.Environment["GAMES_DATA"] = data;
            process = Process.Start(info);
            process.OutputDataReceived += (s, e) => { if (e.Data != null) lines.Add(e.Data); };
            process.ErrorDataReceived += (s, e) => { if (e.Data != null) lines.Add(e.Data); };
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
        }

        /// <summary>Runs one command and answers what it printed.</summary>
        public List<string> Do(string command)
        {
            process.StandardInput.WriteLine(command);
            var said = new List<string>();
            var until = DateTime.UtcNow.AddSeconds(120);
            while (DateTime.UtcNow < until)
            {
                if (!lines.TryTake(out var line, 1000))
                {
                    if (process.HasExited) break;
                    continue;
                }
                Log.AppendLine(line);
                if (line == "[start] done") return said;
                said.Add(line);
            }
            throw new TimeoutException(command + "\n" + Log);
        }

        /// <summary>The first line of `tree PATH`: the object, "(inactive)" and the text it shows; null when missing.</summary>
        public string Look(string path)
        {
            var tree = Do("tree " + path).Where(l => !l.StartsWith("[") && !l.StartsWith(" ")).ToList();
            var name = path.Substring(path.LastIndexOf('/') + 1);
            return tree.FirstOrDefault(l => l == name || l.StartsWith(name + " "));
        }

        /// <summary>Runs frames until the object at PATH is active (and shows text holding TEXT); false after SECONDS.</summary>
        public bool Until(string path, string text = null, double seconds = 30)
        {
            for (var t = 0.0; t < seconds; t += 0.25)
            {
                var seen = Look(path);
                if (seen != null && !seen.Contains("(inactive)") && (text == null || seen.Contains(text))) return true;
                Do("wait 0.25");
            }
            return false;
        }

        /// <summary>
        /// As a user: logs in as a guest, downloads the game in the hall, opens it, enters its first room
        /// (quick sit) and answers its seat in the stand-in; the room then loads the game's scene.
        /// </summary>
        public RoomUser EnterGame(int nameId)
        {
            const string guest = "UIRoot/NormalRoot/UserInterface.LoginView/LoginMainUI/Root/Button_Fast";
            const string sure = "UIRoot/PopupRoot/MessageBox/Panel/ButtonSure";
            var download = nameId + "/DownItem/ButtonDown/ButtonStart";
            Check(Until(guest, null, 60));
            Click(guest);
            Check(Until(download, null, 60));
            Click(download);
            Check(Until(sure));
            Click(sure);
            for (var t = 0; t < 240; t++)
            {
                var item = Look(nameId + "/DownItem");
                if (item == null || item.Contains("(inactive)")) break;
                Do("wait 0.25");
            }
            return EnterRoom(nameId);
        }

        /// <summary>From the hall, with the game downloaded: opens the game, enters its first room and answers the seat.</summary>
        public RoomUser EnterRoom(int nameId)
        {
            Click(nameId.ToString());
            Check(Until("RoomItem/Text", nameId + "01"));
            var rooms = World.Catalog.FindGame(nameId).Rooms;
            List<RoomUser> Seated() { lock (rooms[0].Users) return rooms.SelectMany(r => r.Users).Where(u => u.Seated).ToList(); }
            var before = Seated();
            Click("RoomItem/Image");
            for (var t = 0; t < 240; t++)
            {
                var mine = Seated().Except(before).FirstOrDefault();
                if (mine != null) return mine;
                Do("wait 0.25");
            }
            throw new Xunit.Sdk.XunitException("not seated in " + nameId + "\n" + Log);
        }

        void Check(bool seen)
        {
            if (!seen) throw new Xunit.Sdk.XunitException("not seen\n" + Log);
        }

        public void Click(string path) { Do("click " + path); }

        public void Type(string path, string text) { Do("type " + path + " " + text); }

        public void Dispose()
        {
            try { process.StandardInput.WriteLine("quit"); if (!process.WaitForExit(5000)) process.Kill(true); } catch (Exception) { }
            try { Directory.Delete(data, true); } catch (Exception) { }
        }
    }

    /// <summary>A table's dice (a hook's Random) that first answers the test's own numbers, then at random; counts its draws.</summary>
    public sealed class Dice : Random
    {
        readonly Queue<int> next;

        public int Draws;

        public Dice(params int[] numbers) { next = new Queue<int>(numbers); }

        public override int Next(int maxValue) { lock (next) { Draws++; return next.Count > 0 ? next.Dequeue() : base.Next(maxValue); } }

        public override int Next(int minValue, int maxValue) { lock (next) { Draws++; return next.Count > 0 ? next.Dequeue() : base.Next(minValue, maxValue); } }
    }
}
