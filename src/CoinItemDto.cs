using LANNEZO.Core;

/// <summary>
/// コインアイテムDto
/// </summary>
public class CoinItemDto
{
	/// <summary> アイテムID </summary>
	public string ProductId { get; set; }
	/// <summary> 購入済み判定 </summary>
	public bool IsPurchase { get; set; }
	/// <summary> アイコン </summary>
	public IVFTexture Icon { get; set; }
	/// <summary> コイン数 </summary>
	public int CoinNumber { get; set; }
	/// <summary> コインレート種別名 </summary>
	public string CoinRateName { get; set; }
	/// <summary> 価格 </summary>
	public int Price { get; set; }
	/// <summary> 説明文 </summary>
	public string Caption { get; set; }
	/// <summary> Analytics登録トークン </summary>
	public string AnalyticsToken { get; set; }
}
