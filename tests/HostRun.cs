using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;

namespace Tests
{
	/// <summary>
	/// Runs the host example as the README starts it (the game with the server stand-in on a free
	/// loopback port), feeds it a command script and returns what it printed.
	/// </summary>
	public static class HostRun
	{
		/// <summary>A new user's first start: the policy read and agreed, the first download run.</summary>
		public const string FirstStart = "wait 14\ntap CheckBox\ntap CheckBox#2\ntap PolicyDetailButton\nwait 6\ntap Background\ntap OKButton\nwait 80\n";

		/// <summary>The first start, then the login bonus and the two opening popups closed: my page.</summary>
		public const string ToMyPage = FirstStart + "tap OKButton\nwait 5\ntap CloseButton\nwait 5\ntap CloseButton\nwait 5\n";

		public static string NewDataDir()
		{
			string dir = Path.Combine(Path.GetTempPath(), "doubt-test-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			return dir;
		}

		/// <summary>environment: extra settings for the host and its server stand-in (name, value).</summary>
		public static string Run(string script, string dataDir = null, int timeoutSeconds = 240, params (string Name, string Value)[] environment)
		{
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();

			var start = new ProcessStartInfo("dotnet")
			{
				RedirectStandardInput = true,
				RedirectStandardOutput = true,
				RedirectStandardError = true,
				UseShellExecute = false,
			};
			start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Host.dll"));
			start.ArgumentList.Add("--server");
			start.ArgumentList.Add(port.ToString());
			start.Environment["DOUBT_DATA_DIR"] = dataDir ?? NewDataDir();
			foreach (var (name, value) in environment)
			{
				start.Environment[name] = value;
			}
			start.WorkingDirectory = AppContext.BaseDirectory;
			using var process = Process.Start(start);
			var output = new System.Text.StringBuilder();
			process.OutputDataReceived += (s, e) => { if (e.Data != null) lock (output) output.AppendLine(e.Data); };
			process.ErrorDataReceived += (s, e) => { if (e.Data != null) lock (output) output.AppendLine(e.Data); };
			process.BeginOutputReadLine();
			process.BeginErrorReadLine();
			process.StandardInput.Write(script.Replace("\r", "") + "\nquit\n");
			process.StandardInput.Close();
			if (!process.WaitForExit(timeoutSeconds * 1000))
			{
				process.Kill(true);
			}
			process.WaitForExit();
			lock (output)
			{
				return output.ToString();
			}
		}
	}
}
