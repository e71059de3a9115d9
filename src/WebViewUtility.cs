/*
 * Supplies a web-view retry delegate that shows a retry popup for counts up to five and a
 * display-failed popup beyond that.
 */
using LANNEZO.Core;
using LANNEZO.WebView;

public static class WebViewUtility {
	public static RetryDelegate Retry {
		get {
			return delegate (VFWebViewOperation operation, int retryCount) {
				if (retryCount <= 5) {
					ErrorPopupBuildHelper.CreateWebViewRetryPopup (operation);

				} else {
					ErrorPopupBuildHelper.CreateWebViewDisplayFailedPopup (operation);
				}
			};
		}
	}
}
