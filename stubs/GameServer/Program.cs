// The game server's stand-in, entry point: `GameServer <port> [dataFolder]` serves on 127.0.0.1:<port> (its chat on <port>+1) until stopped.
using System;
using System.Threading;

namespace GameServer
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			int port;
			if (args.Length < 1 || !int.TryParse(args[0], out port))
			{
				Console.Error.WriteLine("usage: GameServer <port> [dataFolder]");
				return 2;
			}

			using (var server = new ServerStandIn(dataFolder: args.Length > 1 ? args[1] : null))
			{
				server.Log = Console.WriteLine;
				server.Start(port);
				Console.WriteLine("GameServer stand-in on " + server.BaseUrl + " (Ctrl+C stops it)");

				var stop = new ManualResetEventSlim();
				Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
				stop.Wait();
			}
			return 0;
		}
	}
}
