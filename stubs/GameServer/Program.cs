// Stand-in for the game's servers: the console program, `dotnet run --project stubs/GameServer -- 8080`.
using System;
using System.Threading;

namespace GameServerStub
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var server = new GameServer(args.Length > 0 ? int.Parse(args[0]) : 8080);
            server.Start();
            Console.WriteLine("Game server stand-in on " + server.BaseUrl);
            var stop = new ManualResetEventSlim();
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
            stop.Wait();
            server.Stop();
        }
    }
}
