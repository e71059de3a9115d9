// Stand-in for the UniWebView plug-in (UniWebView, UniWebViewMessage, UniWebViewEdgeInsets, UniWebViewHelper): no browser; Load reports the page begun and loaded through OnLoadBegin and OnLoadComplete on the next frame.
using System.Collections.Generic;
using UnityEngine;

public class UniWebView : MonoBehaviour
{
	public delegate void LoadBeginDelegate(UniWebView webView, string loadingUrl);
	public delegate void LoadCompleteDelegate(UniWebView webView, bool success, string errorMessage);
	public delegate bool WebViewShouldCloseDelegate(UniWebView webView);
	public delegate void ReceivedMessageDelegate(UniWebView webView, UniWebViewMessage message);

	public event LoadBeginDelegate OnLoadBegin;
	public event LoadCompleteDelegate OnLoadComplete;
	public event WebViewShouldCloseDelegate OnWebViewShouldClose;
	public event ReceivedMessageDelegate OnReceivedMessage;

	public string url;
	public bool autoShowWhenLoadComplete = true;
	public bool backButtonEnable = true;
	public bool immersiveMode;
	public UniWebViewEdgeInsets insets = new UniWebViewEdgeInsets(0, 0, 0, 0);

	private bool Loading;

	public void Load()
	{
		Loading = true;
	}

	void Update()
	{
		if (!Loading)
		{
			return;
		}
		Loading = false;
		if (OnLoadBegin != null)
		{
			OnLoadBegin(this, url);
		}
		if (OnLoadComplete != null)
		{
			OnLoadComplete(this, true, null);
		}
	}

	public void AddUrlScheme(string scheme)
	{
	}

	public void RemoveUrlScheme(string scheme)
	{
	}

	public void SetShowSpinnerWhenLoading(bool show)
	{
	}

	public void SetBackgroundColor(Color color)
	{
	}

	public void CleanCache()
	{
	}

	/// <summary>
	/// Show and Hide draw nothing here, whereas UniWebView shows or hides its native web view with
	/// the chosen transition; this stub also never raises OnReceivedMessage or
	/// OnWebViewShouldClose.
	/// </summary>
	public void Show(bool fade, UniWebViewTransitionEdge direction, float duration)
	{
	}

	public void Hide(bool fade, UniWebViewTransitionEdge direction, float duration)
	{
	}
}

public class UniWebViewMessage
{
	public string rawMessage;
	public Dictionary<string, string> args = new Dictionary<string, string>();
}

public class UniWebViewEdgeInsets
{
	public int top;
	public int left;
	public int bottom;
	public int right;

	public UniWebViewEdgeInsets(int top, int left, int bottom, int right)
	{
		this.top = top;
		this.left = left;
		this.bottom = bottom;
		this.right = right;
	}
}

public static class UniWebViewHelper
{
	// No screen: a display 640 points wide.
	public static int screenWidth
	{
		get { return 640; }
	}
}
