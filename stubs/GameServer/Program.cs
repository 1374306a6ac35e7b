// Stand-in for the game's server: a console program. Usage: GameServer [port] [data.json]
// (port 8570 and the data.json beside the executable by default). Stops on Ctrl+C.
using System;
using System.IO;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8570;
            string dataFile = args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "data.json");
            var server = new Server(dataFile) { Log = true };
            port = server.Start(port);
            Console.WriteLine("GameServer listening on http://127.0.0.1:" + port + "/ (" + dataFile + ")");
            var stop = new ManualResetEvent(false);
            Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop.Set(); };
            AppDomain.CurrentDomain.ProcessExit += (sender, e) => stop.Set();
            stop.WaitOne();
            server.Stop();
            return 0;
        }
    }
}
