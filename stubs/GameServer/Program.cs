// Stand-in for the game's server: the console entry point (`GameServer [--port N]`).
using System;
using System.Threading;

namespace GameServer
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			int port = Server.DefaultPort;
			for (int i = 0; i + 1 < args.Length; i++) {
				if (args[i] == "--port") {
					port = int.Parse(args[i + 1]);
				}
			}
			Server server = Server.Start(port);
			Console.WriteLine("GameServer listening on " + server.BaseUrl + " (data: " + server.Root + ")");
			var quit = new ManualResetEvent(false);
			Console.CancelKeyPress += (sender, e) => { e.Cancel = true; quit.Set(); };
			quit.WaitOne();
			server.Stop();
		}
	}
}
