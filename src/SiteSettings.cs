using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// サイト固有の設定値
/// </summary>
public static class SiteSettings
{
	/// <summary>
	/// サイトカラー("#RRGGBB")。Message reads it while initialising, so it is a constant.
	/// </summary>
	public const string SiteColor = "#E3007D";

	/// <summary>
	/// サイトカラー(Color)
	/// </summary>
	public static readonly Color SiteColorMain = StringUtil.HexToColor(SiteColor);

	/// <summary>
	/// コンテンツID
	/// </summary>
	public const string ContentsId = "doubt_en";

	/// <summary>
	/// WebViewからアプリへ戻るURLスキーム
	/// </summary>
	public const string UrlScheme = "doubt";

	/// <summary>
	/// ストアのURL
	/// </summary>
	public const string StoreUrl = "market://details?id=jp.example.doubt";

	/// <summary>
	/// Base address of the game servers: the environment variable DOUBT_SERVER_URL, or this
	/// machine's server when it is unset.
	/// </summary>
	public static string ServerUrl
	{
		get
		{
			var url = System.Environment.GetEnvironmentVariable("DOUBT_SERVER_URL");
			return string.IsNullOrEmpty(url) ? "http://127.0.0.1:8931" : url.TrimEnd('/');
		}
	}

	/// <summary>
	/// 接続環境名
	/// </summary>
	public static string SiteEnvironment()
	{
		return VFSettingManager.Config.Environment.ToString();
	}
}
