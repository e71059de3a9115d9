/*
 * Builds a Unity game object that hosts a UniWebView placed inside the scaled drawing area, loads
 * a URL and reacts to load results. The constructor registers WebViewSetting with the base
 * builder. That method stores the parent, creates a child object carrying the web view and adds
 * VFWebViewController. A page stays hidden while loading and is shown only on success. On failure
 * the child is destroyed, and OnRetry then decides what happens through a shared
 * VFWebViewOperation whose Reload rebuilds the view; without OnRetry the builder marks itself
 * destroyed. Destruction is signalled through a flag that the IsDestroy hook reads.
 */
using System;
using UnityEngine;
using LANNEZO.Core;

namespace LANNEZO.WebView
{
    public class VFWebViewBuilder : VFGameObjectBuilder
    {
        const string DefaultUrlScheme = "uniwebview";
        const string Anchor = "#";

		UniWebView uniWebView;
        bool DestroyFlag;
        /// <summary>
        /// True from a failed load until Retry runs or a load succeeds; while it is set,
        /// OnLoadComplete ignores callbacks.
        /// </summary>
        bool IsRetry;
        /// <summary>
        /// Counts consecutive failed loads; it is reset to zero on success and passed to OnRetry.
        /// </summary>
        int RetryCount;
        GameObject ParentObject;
        VFWebViewOperation _WebViewOperation;

        public VFWebViewBuilder() : base(null)
		{
			// The base builder receives a check that turns true once Destroy has run; nothing here
			// destroys the object directly.
			IsDestroy += () => DestroyFlag;
            BuilderSetting += WebViewSetting;
        }

        public float WebViewHeight { get; set; }
		public float WebViewWidth { get; set; }
        public string Url { get; set; }
        public string UrlScheme { get; set; }
        public bool IsTransparent { get; set; }
        public ReceivedMessageDelegate OnReceivedMessage { get; set; }
		public RetryDelegate OnRetry { get; set; }
        public bool HasCache { get; set; }

        #region private
        /// <summary>
        /// Created lazily on first use and then reused, so every callback receives the same
        /// operation object wired to Destroy and Retry.
        /// </summary>
        VFWebViewOperation WebViewOperation
        {
            get {
                if (_WebViewOperation == null)
                {
                    _WebViewOperation = new VFWebViewOperation
                    {
                        Destroy = Destroy,
                        Reload = Retry
                    };
                }

                return _WebViewOperation;
            }
        }

        void WebViewSetting(GameObject gameObject)
        {
            ParentObject = gameObject;
            CreateWebView();
            gameObject.AddComponent<VFWebViewController>();
        }

        void CreateWebView()
		{
			// Each call builds a fresh child under ParentObject, so Retry can drop the old web
			// view and recreate it with the same settings.
			var builder = new VFGameObjectBuilder(null);            
			builder.Name = Name;

            builder.AddSetting += (gameObject) =>
            {
            	uniWebView = gameObject.AddComponent<UniWebView>();
                uniWebView.RemoveUrlScheme(DefaultUrlScheme);
                uniWebView.AddUrlScheme(UrlScheme);
                uniWebView.SetShowSpinnerWhenLoading(false);
				// The view stays hidden until OnLoadComplete shows it after a successful load.
				uniWebView.autoShowWhenLoadComplete = false;
                uniWebView.backButtonEnable = false;
                uniWebView.insets = CreateInsets();
                uniWebView.immersiveMode = VFSettingManager.Config.NavigationBarStatus.IsFullScreen;

                if (IsTransparent)
                {
                	uniWebView.SetBackgroundColor(new Color(0,0,0,0));
                }

                uniWebView.OnLoadBegin += OnLoadBegin;
                uniWebView.OnLoadComplete += OnLoadComplete;
				uniWebView.OnWebViewShouldClose += OnWebViewShouldClose;
				uniWebView.OnReceivedMessage += (webView, message) =>
                {
                    if(OnReceivedMessage == null)
                    {
                        return;
                    }

                    OnReceivedMessage(WebViewOperation, message.args, message.rawMessage);
                };
                
                // When Url is null the view is created, but nothing is loaded and no indicator is
                // shown.
                if( Url != null )
                {
                    VFLoadingIndicator.Show();
                    uniWebView.url = Url;
					uniWebView.Load();
                }
            };

			builder.Create(ParentObject, null);
        }

        UniWebViewEdgeInsets CreateInsets()
        {
            // Insets are the screen-pixel distances from each edge that centre a WebViewWidth by
            // WebViewHeight view at LocalPosition, with Y growing upward. Example: draw area
            // 640x1136, view 600x800, position (0,100), screen width 1280 gives ratio 2, top
            // (568-100-400)*2=136, bottom (568+100-400)*2=536, left and right (320-300)*2=40.
            var scaler = VFSettingManager.Config.Scale;
            float scaledHeight = scaler.DrawHeight;
            float scaledWidth = scaler.DrawWidth;

            float heightCenter = scaledHeight / 2;
            float widthCenter = scaledWidth / 2;
            float webViewHeightCenter = WebViewHeight / 2;
            float webViewWidthCenter = WebViewWidth / 2;

            var ratio = UniWebViewHelper.screenWidth / scaledWidth;
            int top = (int)((heightCenter - LocalPosition.Y - webViewHeightCenter) * ratio);
            int bottom = (int)((heightCenter + LocalPosition.Y - webViewHeightCenter) * ratio);
            int left = (int)((widthCenter + LocalPosition.X - webViewWidthCenter) * ratio);
            int right = (int)((widthCenter - LocalPosition.X - webViewWidthCenter) * ratio);

            return new UniWebViewEdgeInsets(top, left, bottom, right);
        }

        void OnLoadBegin(global::UniWebView webView, string loadingUrl)
        {
            // Unless HasCache is set, the cache is cleared at the start of every load.
            if(!HasCache)
            {
                webView.CleanCache();
            }

            // Navigating to an in-page anchor keeps the current page visible; any other load hides
            // it until it completes.
            if (loadingUrl.Contains(Anchor))
            {
                return;
            }

            uniWebView.Hide(false, UniWebViewTransitionEdge.None, 0.4f);
        }

		void OnLoadComplete(global::UniWebView webView, bool success, string errorMessage)
        {
            if (IsRetry)
            {
                return;
            }

            VFLoadingIndicator.Hide();
            
			if (!success)
			{
                RetryCount++;
                Debug.Log("RetryCount : " + RetryCount);
                // The failed view is destroyed before the callback runs, so OnRetry must call
                // Reload on the operation to get a new view.
                UnityEngine.Object.Destroy(webView.gameObject);
                IsRetry = true;

                if(OnRetry != null)
                {
                    OnRetry(WebViewOperation, RetryCount);
                }
                else
                {
                    // Without a retry handler, a failed load ends the web view.
                    IsRetry = false;
                    Destroy();
                }

				Debug.Log("Loading Error : " + errorMessage);
				return;
            }

            webView.Show(false, UniWebViewTransitionEdge.None, 0.4f);

            RetryCount = 0;
            IsRetry = false;
            Debug.Log("Load succeeded.");
        }

        void Retry(string url = null)
        {
            // A null url reloads the previous Url.
            if(url != null)
            {
                Url = url;
            }

            if (uniWebView != null)
            {
                UnityEngine.Object.Destroy(uniWebView.gameObject);
            }

            CreateWebView();
            IsRetry = false;
        }
			
		bool OnWebViewShouldClose(global::UniWebView webView)
		{
            // Only a close request from the current view ends the builder; requests from any other
            // instance are refused.
            if (webView == uniWebView)
			{
				Destroy();
				return true;
			}
			return false;
		}

        void Destroy()
        {
            // Hides the indicator in case a load was still in progress, then raises the flag that
            // IsDestroy reports.
            VFLoadingIndicator.Hide();
            DestroyFlag = true;
        }
        #endregion
    }
}
