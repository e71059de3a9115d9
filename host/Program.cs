// Starts the game as the Unity player would, optionally with the game server stand-in in the same
// process (--server [PORT]), and reads commands from standard input until quit or its end.
using System;
using System.Threading;

namespace Host
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			int serverIndex = Array.IndexOf(args, "--server");
			if (serverIndex >= 0)
			{
				int port = serverIndex + 1 < args.Length ? int.Parse(args[serverIndex + 1]) : GameServer.Server.DefaultPort;
				GameServer.Server.Start(port);
				Environment.SetEnvironmentVariable("DOUBT_SERVER_URL", "http://127.0.0.1:" + port);
			}
			var host = new GameHost();
			host.Start();
			var lines = new System.Collections.Concurrent.BlockingCollection<string>();
			new Thread(() => {
				string line;
				while ((line = Console.ReadLine()) != null)
				{
					lines.Add(line);
				}
				lines.CompleteAdding();
			}) { IsBackground = true }.Start();
			while (!lines.IsCompleted)
			{
				if (lines.TryTake(out string command))
				{
					if (!host.Execute(command))
					{
						break;
					}
				}
				else
				{
					host.Wait(GameHost.FrameTime);
				}
			}
			// The player quitting ends the game's worker threads too (a task may still be waiting on one).
			Environment.Exit(0);
			return 0;
		}
	}
}
