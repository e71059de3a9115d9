// Stand-in for the Facebook SDK (Facebook.Unity): Init completes at once, nobody is ever signed in, and login, share and graph calls answer cancelled / not signed in.
using System;
using System.Collections.Generic;

namespace Facebook.Unity
{
	public delegate void InitDelegate();

	public delegate void HideUnityDelegate(bool isUnityShown);

	public delegate void FacebookDelegate<T>(T result) where T : IResult;

	public enum HttpMethod
	{
		GET,
		POST,
		DELETE
	}

	public interface IResult
	{
		string Error { get; }
		bool Cancelled { get; }
		string RawResult { get; }
	}

	public interface ILoginResult : IResult
	{
	}

	public interface IShareResult : IResult
	{
		string PostId { get; }
	}

	public interface IGraphResult : IResult
	{
	}

	public class AccessToken
	{
		// Nobody is signed in, so there is never a current token.
		public static AccessToken CurrentAccessToken
		{
			get { return null; }
		}

		public string UserId { get; private set; }

		public IEnumerable<string> Permissions { get; private set; }
	}

	public static class FB
	{
		private class CancelledResult : ILoginResult, IShareResult, IGraphResult
		{
			public string Error { get { return null; } }
			public bool Cancelled { get { return true; } }
			public string RawResult { get { return "{\"cancelled\":true}"; } }
			public string PostId { get { return null; } }
		}

		public static bool IsInitialized { get; private set; }

		public static bool IsLoggedIn
		{
			get { return false; }
		}

		public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null, string authResponse = null)
		{
			IsInitialized = true;
			if (onInitComplete != null)
			{
				onInitComplete();
			}
		}

		public static void ActivateApp()
		{
		}

		public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
		{
			if (callback != null)
			{
				// The callback runs before this call returns and the permissions are ignored,
				// whereas the real SDK answers only after its login dialog closes.
				callback(new CancelledResult());
			}
		}

		public static void LogOut()
		{
		}

		public static void FeedShare(string toId = "", Uri link = null, string linkName = "", string linkCaption = "", string linkDescription = "",
			Uri picture = null, string mediaSource = "", FacebookDelegate<IShareResult> callback = null)
		{
			if (callback != null)
			{
				callback(new CancelledResult());
			}
		}

		/// <summary>
		/// Query, method and form data are ignored and nothing is sent, whereas the real SDK makes
		/// a Graph API request.
		/// </summary>
		public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, IDictionary<string, string> formData = null)
		{
			if (callback != null)
			{
				callback(new CancelledResult());
			}
		}
	}
}
