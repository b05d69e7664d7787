// Stand-in for the game's server: `dotnet run --project stubs/GameServer -- <webPort> <gamePort>` serves www
// and the game's TCP protocol on 127.0.0.1 until stopped; each line typed on standard input is sent to the game client
// (TcpGameServer.SendLine: `<command id> i:<int> s:<text> ...`).
using System;
using System.IO;
using System.Threading;

namespace GameServerStub
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int webPort = args.Length > 0 ? int.Parse(args[0]) : 8080;
            string root = args.Length > 2 ? args[2] : Path.Combine(AppContext.BaseDirectory, "../../../../../www");
            WebServer web = new WebServer(root);
            web.Start(webPort);
            Console.WriteLine("web server on 127.0.0.1:" + web.Port + " serving " + Path.GetFullPath(root));
            TcpGameServer game = new TcpGameServer();
            game.Start(args.Length > 1 ? int.Parse(args[1]) : 7000);
            Console.WriteLine("game server on 127.0.0.1:" + game.Port);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (line.Trim().Length == 0) continue;
                try
                {
                    game.SendLine(line);
                }
                catch (Exception e)
                {
                    Console.WriteLine("game: not sent: " + e.Message);
                }
            }
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
