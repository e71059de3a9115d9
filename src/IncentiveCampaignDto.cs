using System.Collections.Generic;

/// <summary>
/// This is an incentive campaign record. It holds what triggers the reward, the coins and tickets
/// it grants, the text and images shown, and the store link or scheme to open. The Install fields
/// and InstallImageList feed the menu bar.
/// </summary>
public class IncentiveCampaignDto
{
	/// <summary>
	/// インセンティブキャンペーンID
	/// </summary>
	public int IncentiveCampaignId { get; set; }
	/// <summary>
	/// インセンティブ条件発生ポイントID
	/// </summary>
	public int IncentiveConversionPointId { get; set; }
	/// <summary>
	/// インセンティブ条件対象コンテンツID
	/// </summary>
	public int IncentiveContentsId { get; set; }
	/// <summary>
	/// コンテンツID
	/// </summary>
	public int ContentsId { get; set; }
	/// <summary>
	/// インセンティブフラグ
	/// </summary>
	public bool IncentiveFlag { get; set; }
	/// <summary>
	/// コイン獲得数
	/// </summary>
	public int CoinNumber { get; set; }
	/// <summary>
	/// 推理チケット獲得数
	/// </summary>
	public int TicktCount { get; set; }
	/// <summary>
	/// 件名
	/// </summary>
	public string Subject { get; set; }
	/// <summary>
	/// 本文
	/// </summary>
	public string Body { get; set; }
	/// <summary>
	/// アプリアイコン
	/// </summary>
	public string IconFileName { get; set; }
	/// <summary>
	/// 広告詳細タイトル（疑惑詳細画面）
	/// </summary>
	public string AppliDetailTitle { get; set; }
	/// <summary>
	/// 広告詳細画像（疑惑詳細画面）
	/// </summary>
	public string AppliDetailFileName { get; set; }
	/// <summary>
	/// 広告対象URL
	/// </summary>
	public string StoreUrl { get; set; }
	/// <summary>
	/// 広告対象URLスキーム
	/// </summary>
	public string AppScheme { get; set; }
	/// <summary>
	/// インセンティブキャンペーン/日数推理動画ファイル名
	/// </summary>
	public string MovieName { get; set; }
	/// <summary>
	/// 広告種別
	/// </summary>
	public int CampaignType { get; set; }

	// メニューバーで使用

	/// <summary>
	/// トラッキングURL
	/// </summary>
	public string InstallTrackingUrl { get; set; }
	/// <summary>
	/// 広告アイコンファイル名
	/// </summary>
	public string InstallAppliIcon { get; set; }
	/// <summary>
	/// 広告名称
	/// </summary>
	public string InstallAppliName { get; set; }
	/// <summary>
	/// 広告段差取得情報リスト
	/// </summary>
	public List<IncentiveCampaignInstallDto> InstallImageList { get; set; }
}
