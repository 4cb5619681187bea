// Stand-in for the game's server: the console program (port from args[0] or GAME_SERVER_PORT, closed switch --closed or GAME_SERVER_CLOSED=1).
using System;
using System.Linq;
using System.Threading;

namespace GameServer
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			int port;
			if (args.Length == 0 || !int.TryParse(args[0], out port))
				if (!int.TryParse(Environment.GetEnvironmentVariable("GAME_SERVER_PORT"), out port)) port = 8870;
			Server server = new Server();
			server.Closed = args.Contains("--closed") || Environment.GetEnvironmentVariable("GAME_SERVER_CLOSED") == "1";
			port = server.Start(port);
			Console.WriteLine("GameServer listening on http://127.0.0.1:" + port + "/");
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
