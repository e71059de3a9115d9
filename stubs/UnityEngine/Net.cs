// Stand-in for the Unity engine (UnityEngine): WWW and UnityWebRequest doing real HTTP (and file reads) through HttpClient.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	// One finished request; an error with no status means no answer came.
	internal sealed class HttpResult
	{
		internal bool answered;
		internal byte[] body = new byte[0];
		internal string error;

		static readonly HttpClient client = new HttpClient();

		// Starts the request at once; the frame loop waits on it so engine time never outruns it.
		internal static Task<HttpResult> Start(string url, string method, byte[] body, IDictionary<string, string> headers)
		{
			Task<HttpResult> task = Send(url, method, body, headers);
			EngineLoop.requests.Add(task);
			return task;
		}

		static async Task<HttpResult> Send(string url, string method, byte[] body, IDictionary<string, string> headers)
		{
			var result = new HttpResult();
			try
			{
				if (url.StartsWith("file:", StringComparison.OrdinalIgnoreCase) || Path.IsPathRooted(url))
				{
					result.body = await File.ReadAllBytesAsync(url.StartsWith("file:", StringComparison.OrdinalIgnoreCase) ? new Uri(url).LocalPath : url);
					result.answered = true;
					return result;
				}
				var request = new HttpRequestMessage(new HttpMethod(method), url);
				if (body != null) request.Content = new ByteArrayContent(body);
				foreach (var h in headers ?? new Dictionary<string, string>())
				{
					if (h.Key.Equals("Content-Type", StringComparison.OrdinalIgnoreCase))
					{
						if (request.Content != null) request.Content.Headers.ContentType = MediaTypeHeaderValue.Parse(h.Value);
					}
					else if (!h.Key.Equals("Content-Length", StringComparison.OrdinalIgnoreCase))
						request.Headers.TryAddWithoutValidation(h.Key, h.Value);
				}
				using (HttpResponseMessage response = await client.SendAsync(request))
				{
					result.body = await response.Content.ReadAsByteArrayAsync();
					result.answered = true;
					if (!response.IsSuccessStatusCode) result.error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				result.error = e.Message;
			}
			return result;
		}
	}

	/// <summary>A download or POST; reading its results waits for it to finish.</summary>
	public class WWW : CustomYieldInstruction, IDisposable
	{
		readonly Task<HttpResult> task;

		public WWW(string url) : this(url, null, null) { }
		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			task = HttpResult.Start(url, postData == null ? "GET" : "POST", postData, headers);
		}

		public bool isDone { get { return task.IsCompleted; } }
		public override bool keepWaiting { get { return !isDone; } }
		/// <summary>
		/// Progress jumps from 0 straight to 1 when the task completes, unlike Unity, which reports
		/// the fraction downloaded so far.
		/// </summary>
		public float progress { get { return isDone ? 1f : 0f; } }
		public string error { get { return task.Result.error; } }
		public byte[] bytes { get { return task.Result.body; } }
		public string text { get { return Encoding.UTF8.GetString(bytes).TrimStart('\uFEFF'); } }
		public Texture2D texture { get { var t = new Texture2D(2, 2, TextureFormat.ARGB32, false); t.Load(bytes); return t; } }
		public AssetBundle assetBundle { get { return error == null ? new AssetBundle() : null; } }
		public AudioClip GetAudioClip(bool threeD) { return error == null ? new AudioClip { name = "" } : null; }
		public AudioClip GetAudioClipCompressed() { return GetAudioClip(false); }
		public void Dispose() { }
	}
}

namespace UnityEngine.Experimental.Networking
{
	public class DownloadHandler
	{
		internal byte[] received;
		public byte[] data { get { return received; } }
		public string text { get { return received == null ? null : Encoding.UTF8.GetString(received).TrimStart('\uFEFF'); } }
	}

	public sealed class DownloadHandlerBuffer : DownloadHandler { }

	public class UploadHandler
	{
		internal byte[] data;
	}

	public sealed class UploadHandlerRaw : UploadHandler
	{
		public UploadHandlerRaw(byte[] data) { this.data = data; }
	}

	/// <summary>A request sent through HttpClient; isError means no answer came (an HTTP error status is not one).</summary>
	public class UnityWebRequest : IDisposable
	{
		readonly Dictionary<string, string> headers = new Dictionary<string, string>();
		readonly string url, method;
		Task<HttpResult> task;

		public UnityWebRequest(string url) : this(url, "GET") { }
		public UnityWebRequest(string url, string method) { this.url = url; this.method = method; }
		public static UnityWebRequest Get(string uri) { return new UnityWebRequest(uri) { downloadHandler = new DownloadHandlerBuffer() }; }

		public DownloadHandler downloadHandler { get; set; }
		public UploadHandler uploadHandler { get; set; }
		public bool isDone { get { return task != null && task.IsCompleted; } }
		public bool isError { get { return isDone && !task.Result.answered; } }
		public string error { get { return isDone ? task.Result.error : null; } }
		/// <summary>
		/// Between Send and completion this stays at 0 and then becomes 1, unlike Unity, which
		/// reports the fraction downloaded so far.
		/// </summary>
		public float downloadProgress { get { return task == null ? -1f : isDone ? 1f : 0f; } }

		public void SetRequestHeader(string name, string value) { headers[name] = value; }

		public AsyncOperation Send()
		{
			var operation = new AsyncOperation();
			task = HttpResult.Start(url, method, uploadHandler?.data, headers).ContinueWith(t =>
			{
				if (downloadHandler != null) downloadHandler.received = t.Result.body;
				operation.isDone = true;
				return t.Result;
			});
			EngineLoop.requests.Add(task);
			return operation;
		}

		public void Dispose() { }
	}
}
