/// <summary>
/// インセンティブ種別
/// </summary>
public class Incentivetype
{
	// incentive_campaign_type
	public enum Type
	{
		/// <summary>
		/// 推理動画
		/// </summary>
		MoviePlay = 1,
		/// <summary>
		/// アプリインストール
		/// </summary>
		Install = 2,
		/// <summary>
		/// プロローグ読了
		/// </summary>
		PrologueRead = 3,
		/// <summary>
		/// 商品購入
		/// </summary>
		Purchase = 4,
		/// <summary>
		/// Facebookシェア
		/// </summary>
		FacebookShare = 5,
		/// <summary>
		/// ツイート探偵団
		/// </summary>
		Twitter = 6,
		/// <summary>
		/// スペシャル動画および19禁動画
		/// </summary>
		SpecialMovie = 7,
		/// <summary>
		/// アプリ内動画再生
		/// </summary>
		InstallMovie = 8,
	}
}
