// Stand-in for the game's server: the console program (port from args[0] or GAME_SERVER_PORT, closed switch --closed or GAME_SERVER_CLOSED=1, state file GAME_SERVER_STATE).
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
			string state = Environment.GetEnvironmentVariable("GAME_SERVER_STATE");
			Server server = new Server(null, string.IsNullOrEmpty(state) ? null : state);
			server.Closed = args.Contains("--closed") || Environment.GetEnvironmentVariable("GAME_SERVER_CLOSED") == "1";
			port = server.Start(port);
			Console.WriteLine("GameServer listening on http://127.0.0.1:" + port + "/");
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
