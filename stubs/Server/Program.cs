// Stand-in for the game's servers: the console start.
// Usage: Server [--settings FILE] [--httpPort N] [--centerPort N] [--platformPort N] [--roomPort N] [name=value ...]
// (names as in settings.json). Runs until a line "quit" is read or the process is ended; a line
// "drop NAME" drops that user's hall connection.
using System;
using System.IO;

namespace ServerStandIn
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "settings.json");
            for (int i = 0; i + 1 < args.Length; i++)
            {
                if (args[i].TrimStart('-').Equals("settings", StringComparison.OrdinalIgnoreCase))
                {
                    file = args[i + 1];
                }
            }
            Settings settings = Settings.Load(file);
            settings.Apply(args);
            Servers.Ports ports = Servers.Start(settings);
            Console.WriteLine("servers stand-in ready: " + ports);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (line.Trim() == "quit")
                {
                    Servers.Stop();
                    return 0;
                }
                if (line.StartsWith("drop "))
                {
                    // drops the hall connection of a logged-in user (the client connects and logs in again)
                    Account user = Servers.World.Accounts.Find(line.Substring(5).Trim());
                    if (user != null && user.Hall != null)
                    {
                        user.Hall.Close();
                    }
                }
            }
            // no console (started in the background): run until the process is ended
            System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
            return 0;
        }
    }
}
