using UnityEngine;

/// <summary>
/// 端末にインストールされたアプリの情報
/// </summary>
public static class InstallAppInfoUtil
{
	/// <summary>
	/// URLスキームを開けるアプリがインストールされているか
	/// <para>Asks the package manager which activities answer a VIEW intent for "scheme://".</para>
	/// </summary>
	public static bool CheckOwn(string urlScheme)
	{
		using (var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		using (var activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
		using (var uriClass = new AndroidJavaClass("android.net.Uri"))
		using (var uri = uriClass.CallStatic<AndroidJavaObject>("parse", urlScheme + "://"))
		using (var intent = new AndroidJavaObject("android.content.Intent", "android.intent.action.VIEW", uri))
		using (var packageManager = activity.Call<AndroidJavaObject>("getPackageManager"))
		using (var activities = packageManager.Call<AndroidJavaObject>("queryIntentActivities", intent, 0))
		{
			return activities.Call<int>("size") > 0;
		}
	}
}
