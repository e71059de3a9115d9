using LANNEZO.Core;

/// <summary>
/// もてコインショップ商品情報
/// </summary>
public class MotedoShopDto
{
	/// <summary> もてコインレートマスターID </summary>
	public int MotedoRateId { get; set; }
	/// <summary> コイン数 </summary>
	public int CoinNumber { get; set; }
	/// <summary> もてコイン個数 </summary>
	public int MotedoNumber { get; set; }
	/// <summary> 商品名 </summary>
	public string Name { get; set; }
	/// <summary> 説明文 </summary>
	public string Caption { get; set; }
	/// <summary> アイコン画像 </summary>
	public IVFTexture Icon { get; set; }
	/// <summary> 交換済み判定 </summary>
	public bool IsPurchase { get; set; }
}
