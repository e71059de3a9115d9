// Stand-in for the game's server: answers {base}/ap/.. and {base}/chatwork/.. from api/<name>.json, {base}/src/<path> from files/<path>.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace GameServer
{
	public sealed class Server
	{
		public const int DefaultPort = 8931;

		private readonly HttpListener listener = new HttpListener();
		private readonly Dictionary<string, byte[]> built;

		public int Port { get; }
		public string Root { get; }
		public string BaseUrl { get { return "http://127.0.0.1:" + Port; } }

		/// <summary>
		/// api/_common.json: keys added to every non-empty JSON object answer that lacks them (the user's status);
		/// an answer file that is just {} stays empty, as the server answers where it has nothing to give.
		/// Tests may change it; a request carrying last_name/first_name stores them in user_status, so does an
		/// answer file's own user_status, and the environment may set it (DOUBT_SERVER_ERROR_CODE, DOUBT_SERVER_REG_STEP).
		/// </summary>
		public JsonObject Common { get; }

		private Server(int port, string root)
		{
			Port = port;
			Root = root;
			built = DataFiles.Build(Path.Combine(root, "files"));
			string common = Path.Combine(root, "api", "_common.json");
			Common = File.Exists(common) ? JsonNode.Parse(File.ReadAllText(common)).AsObject() : new JsonObject();
			// Test settings: DOUBT_SERVER_ERROR_CODE puts an ERROR_CODE in every answer (900 maintenance, 999 update).
			string errorCode = Environment.GetEnvironmentVariable("DOUBT_SERVER_ERROR_CODE");
			if (!string.IsNullOrEmpty(errorCode)) {
				Common["ERROR_CODE"] = int.Parse(errorCode);
				Common["maintenance_end_date"] = "2030/01/01 12:00";
			}
			listener.Prefixes.Add(BaseUrl + "/");
		}

		/// <summary>Starts listening on 127.0.0.1:port (0 picks a free port). root holds api/ and files/ (default: beside the executable).</summary>
		public static Server Start(int port = 0, string root = null)
		{
			var server = new Server(port == 0 ? FreePort() : port, root ?? AppContext.BaseDirectory);
			server.listener.Start();
			Task.Run(server.Loop);
			return server;
		}

		public static int FreePort()
		{
			var l = new TcpListener(IPAddress.Loopback, 0);
			l.Start();
			int port = ((IPEndPoint)l.LocalEndpoint).Port;
			l.Stop();
			return port;
		}

		public void Stop()
		{
			listener.Close();
		}

		private async Task Loop()
		{
			while (listener.IsListening) {
				HttpListenerContext context;
				try {
					context = await listener.GetContextAsync();
				} catch (Exception) {
					return;
				}
				_ = Task.Run(() => Answer(context));
			}
		}

		private void Answer(HttpListenerContext context)
		{
			try {
				string path = Uri.UnescapeDataString(context.Request.Url.AbsolutePath).Trim('/');
				Dictionary<string, string> parameters = ReadParams(context.Request);
				byte[] body = path.StartsWith("src/") ? FileBytes(path.Substring(4)) : Api(path, parameters);
				if (body == null) {
					context.Response.StatusCode = 404;
					body = Encoding.UTF8.GetBytes("{\"ERROR_CODE\":404,\"error\":\"not found: " + path + "\"}");
				}
				context.Response.ContentLength64 = body.Length;
				context.Response.OutputStream.Write(body, 0, body.Length);
				context.Response.Close();
			} catch (Exception e) {
				Console.WriteLine("GameServer error: " + e.Message);
				context.Response.Abort();
			}
		}

		/// <summary>Query and body parameters: "body=" carries the JSON itself, "ada=" the JSON in URL-safe Base64 (VFEncryptUtil).</summary>
		private static Dictionary<string, string> ReadParams(HttpListenerRequest request)
		{
			var result = new Dictionary<string, string>();
			foreach (string key in request.QueryString.AllKeys) {
				if (key != null) {
					result[key] = request.QueryString[key];
				}
			}
			string body = new StreamReader(request.InputStream).ReadToEnd();
			foreach (string pair in body.Split('&')) {
				int eq = pair.IndexOf('=');
				if (eq < 0) {
					continue;
				}
				string value = Uri.UnescapeDataString(pair.Substring(eq + 1));
				try {
					string base64 = value.Replace('-', '+').Replace('_', '/');
					string json = pair.StartsWith("body=") ? value : Encoding.UTF8.GetString(Convert.FromBase64String(base64.PadRight(base64.Length + (4 - base64.Length % 4) % 4, '=')));
					foreach (JsonProperty property in JsonDocument.Parse(json).RootElement.EnumerateObject()) {
						result[property.Name] = property.Value.ToString();
					}
				} catch (Exception) {
					result[pair.Substring(0, eq)] = value;
				}
			}
			return result;
		}

		/// <summary>
		/// The answer for the last path segment (e.g. ap/top_api.php -> api/top_api.json, or .html for a web page).
		/// In it "{base}" is this server's address and "{req:key|default}" a request parameter
		/// ("{req:key[start,length]|default}" a part of it, e.g. the year of a birthday 19900401).
		/// An answer that depends on a request value stands in api/<name>[key=value].json, which wins
		/// where the request has key=value; api/<name>[key=value][key2=value2].json wins over both where it has both.
		/// The user's reg_step counts as a request value (e.g. story_start_api[reg_step=20].json, the tutorial).
		/// </summary>
		private byte[] Api(string path, Dictionary<string, string> parameters)
		{
			string name = Path.GetFileNameWithoutExtension(path);
			var conditions = parameters.Select(p => "[" + p.Key + "=" + p.Value + "]").Append("[reg_step=" + Common["user_status"]?["reg_step"] + "]").ToList();
			string file = conditions.SelectMany(c => conditions.Select(c2 => c + c2)).Concat(conditions)
				.Select(c => Path.Combine(Root, "api", name + c + ".json")).FirstOrDefault(File.Exists)
				?? Path.Combine(Root, "api", name + ".json");
			if (!File.Exists(file)) {
				file = Path.ChangeExtension(file, ".html");
			}
			if (name.Length == 0 || !File.Exists(file)) {
				Console.WriteLine("GameServer: unknown API " + name + " (" + path + ")");
				return null;
			}
			if (parameters.ContainsKey("error_message")) {
				Console.WriteLine("GameServer: error report: " + parameters["error_message"]);
			}
			string text = File.ReadAllText(file).Replace("{base}", BaseUrl);
			text = Regex.Replace(text, @"\{req:(\w+)(?:\[(\d+),(\d+)\])?(?:\|([^}]*))?\}", m => {
				string value;
				if (!parameters.TryGetValue(m.Groups[1].Value, out value) || value.Length == 0) {
					return m.Groups[4].Value;
				}
				if (m.Groups[2].Success) {
					int start = int.Parse(m.Groups[2].Value), length = int.Parse(m.Groups[3].Value);
					if (value.Length < start + length) {
						return m.Groups[4].Value;
					}
					value = value.Substring(start, length);
				}
				return JsonEncodedText.Encode(value).ToString();
			});
			if (file.EndsWith(".html")) {
				return Encoding.UTF8.GetBytes(text);
			}
			JsonObject answer = JsonNode.Parse(text) as JsonObject;
			lock (Common) {
				JsonObject status = Common["user_status"] as JsonObject;
				foreach (string key in new[] { "last_name", "first_name" }) {
					if (status != null && parameters.ContainsKey(key)) {
						status[key] = parameters[key];
					}
				}
				// A user made by top_api (no uid yet) has no name; entry_name_api registers it (NameRegistered).
				// DOUBT_SERVER_REG_STEP instead makes the new user one at that step with the default name.
				if (status != null && name == "top_api" && string.IsNullOrEmpty(parameters.GetValueOrDefault("dlap_uid"))) {
					string regStep = Environment.GetEnvironmentVariable("DOUBT_SERVER_REG_STEP");
					status["reg_step"] = string.IsNullOrEmpty(regStep) ? 0 : int.Parse(regStep);
					if (string.IsNullOrEmpty(regStep)) {
						status["last_name"] = "";
						status["first_name"] = "";
					}
				} else if (status != null && name == "entry_name_api" && status["reg_step"]?.GetValue<int>() < 20) {
					// Only a new user's name moves it on; a rename from the settings keeps the step.
					status["reg_step"] = 20;
				}
				// A user_status in an answer file changes the user (e.g. the tutorial's end moves reg_step on).
				if (status != null && answer?["user_status"] is JsonObject changed) {
					foreach (KeyValuePair<string, JsonNode> pair in changed.ToList()) {
						status[pair.Key] = pair.Value.DeepClone();
					}
					answer.Remove("user_status");
				}
				foreach (KeyValuePair<string, JsonNode> pair in Common) {
					if (answer != null && answer.Count > 0 && !answer.ContainsKey(pair.Key)) {
						answer[pair.Key] = pair.Value.DeepClone();
					}
				}
			}
			return Encoding.UTF8.GetBytes(answer != null ? answer.ToJsonString() : text);
		}

		private byte[] FileBytes(string relative)
		{
			if (relative.Contains("..")) {
				return null;
			}
			byte[] bytes;
			if (built.TryGetValue(relative, out bytes)) {
				return bytes;
			}
			string file = Path.Combine(Root, "files", relative);
			if (File.Exists(file)) {
				return File.ReadAllBytes(file);
			}
			if (relative.EndsWith(".png") || relative.EndsWith(".jpg")) {
				return DataFiles.BlankPng;
			}
			Console.WriteLine("GameServer: missing file " + relative);
			return null;
		}
	}
}
