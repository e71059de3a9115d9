/*
 * Sends analytics events to the Adjust SDK. Each send wraps an event token with a common set of
 * callback parameters taken from site settings, user preferences and device info. Install and
 * start events use a variant that leaves out vid, and purchase events also attach a revenue amount
 * in a fixed currency. AdjustSendEnvironment picks the sandbox or production endpoint from the
 * running config.
 */
using System;

using UnityEngine;

using com.adjust.sdk;

using LANNEZO.Core;

public static class AdjustSettings {

	/// <summary>
	/// AppTokensに誤りがある場合、Adjustにイベントが送信されません
	/// </summary>
	public static string AdjustSendAppToken = "YOUR_ADJUST_APP_TOKEN";

	/// <summary>
	/// Currency code given with every revenue amount set in AdjustPurchaseSend.
	/// </summary>
	private const string AppliEventCurrency = "JPY";

	/// <summary>
	/// アプリインストール時のトークン
	/// </summary>
	private const string AppliInstallToken = "YOUR_INSTALL_EVENT_TOKEN";

	/// <summary>
	/// アプリ起動時のトークン
	/// </summary>
	private const string AppliStartToken = "YOUR_START_EVENT_TOKEN";

	/// <summary>
	/// チュートリアル終了時のトークン
	/// </summary>
	private const string TutorialEnd = "YOUR_TUTORIAL_END_EVENT_TOKEN";

	/// <summary>
	/// 初課金時
	/// </summary>
	private const string FirstPurchase = "YOUR_FIRST_PURCHASE_EVENT_TOKEN";

	/// <summary>
	/// AdjustSDKのEnvironment情報の設定
	/// デバックの際はSandBoxを使用する
	/// </summary>
	public static AdjustEnvironment AdjustSendEnvironment {
		get {
			// Sandbox is chosen when the debug flag is set, or when the environment is anything
			// other than Actual. Only a non-debug Actual config reaches Production.
			if (VFSettingManager.Config.IsDebug) {
				return AdjustEnvironment.Sandbox;
			} else if (VFSettingManager.Config.Environment != VFEnvironment.Actual) {
				return AdjustEnvironment.Sandbox;
			} else {
				return AdjustEnvironment.Production;
			}
		}
	}

	/// <summary>
	/// アプリインストール時(InstallTrackingが設定される)
	/// </summary>
	public static void TrackEventInstall() {
		AdjustInstallWakeupSend(AppliInstallToken);
	}

	/// <summary>
	/// アプリ起動時(WakeupTrackingが設定される)
	/// </summary>
	public static void TrackEventStart() {
		AdjustInstallWakeupSend(AppliStartToken);
	}

	public static void TrackEventTutorialEnd() {
		AdjustSend(TutorialEnd);
	}

	public static void TrackEventFirstPurchase() {
		// The preference works as a one-shot guard. The event is sent only while the flag is
		// false, and the flag is then set to true, so later calls send nothing.
		if (!(UserPrefs.IsFirstPurchase)) {
			AdjustSend(FirstPurchase);
			UserPrefs.IsFirstPurchase = true;
		}
	}

	public static void AdjustSend(string AdjustEventToken) {
		AdjustEvent adjustEvent = new AdjustEvent(AdjustEventToken);
		adjustEvent.addCallbackParameter("platform_id", "25");
		adjustEvent.addCallbackParameter("contents_id", SiteSettings.ContentsId);
		adjustEvent.addCallbackParameter("dlap_uid", UserPrefs.DlapUid);
		adjustEvent.addCallbackParameter("vid", VFDeviceInfo.Vid);
		// The event token is sent twice: once as the event's own token and once as a callback
		// parameter.
		adjustEvent.addCallbackParameter("token", AdjustEventToken);
		Adjust.trackEvent(adjustEvent);
	}

	public static void AdjustInstallWakeupSend(string AdjustEventToken) {
		// Same parameters as AdjustSend, except that vid is not added.
		AdjustEvent adjustEvent = new AdjustEvent(AdjustEventToken);
		adjustEvent.addCallbackParameter("platform_id", "25");
		adjustEvent.addCallbackParameter("contents_id", SiteSettings.ContentsId);
		adjustEvent.addCallbackParameter("dlap_uid", UserPrefs.DlapUid);
		adjustEvent.addCallbackParameter("token", AdjustEventToken);
		Adjust.trackEvent(adjustEvent);
	}

	public static void AdjustPurchaseSend(string AdjustEventToken, string AdjustEventPrice) {
		AdjustEvent adjustEvent = new AdjustEvent(AdjustEventToken);
		// Double.Parse throws on a non-numeric price before the event is tracked. For example,
		// "480" gives a revenue of 480.0 JPY, and the unparsed string is also sent as the "price"
		// parameter.
		adjustEvent.setRevenue(Double.Parse(AdjustEventPrice), AppliEventCurrency);
		adjustEvent.addCallbackParameter("platform_id", "25");
		adjustEvent.addCallbackParameter("contents_id", SiteSettings.ContentsId);
		adjustEvent.addCallbackParameter("dlap_uid", UserPrefs.DlapUid);
		adjustEvent.addCallbackParameter("vid", VFDeviceInfo.Vid);
		adjustEvent.addCallbackParameter("token", AdjustEventToken);
		adjustEvent.addCallbackParameter("price", AdjustEventPrice);
		Adjust.trackEvent(adjustEvent);
	}

}
