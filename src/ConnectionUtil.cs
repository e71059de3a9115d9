using UnityEngine;

/// <summary>
/// 通信環境のユーティリティ
/// </summary>
public static class ConnectionUtil
{
	/// <summary>
	/// 現在の通信種別(未接続・モバイル回線・Wi-Fi)
	/// </summary>
	public static NetworkReachability GetConnectionType()
	{
		return Application.internetReachability;
	}
}
