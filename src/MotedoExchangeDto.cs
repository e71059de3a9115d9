/// <summary>
/// もてコイン交換Dto
/// </summary>
public class MotedoExchangeDto
{
	/// <summary>
	/// The values do not follow declaration order: COIN_SHORTAGE is 0 and SUCCEED is 1. A Status
	/// that is never assigned reads as COIN_SHORTAGE, not as success or FAILED.
	/// </summary>
	public enum StatusCode
	{
		/// <summary>
		/// 交換成功
		/// </summary>
		SUCCEED = 1,
		/// <summary>
		/// コイン不足
		/// </summary>
		COIN_SHORTAGE = 0,
		/// <summary>
		/// 交換回数上限超過
		/// </summary>
		EXCEED_LIMIT = 2,
		/// <summary>
		/// イベント期間外
		/// </summary>
		EVENT_TERM_OVER = 3,
		/// <summary>
		/// 交換エラー
		/// </summary>
		FAILED = 99,
	}

	/// <summary>
	/// 交換結果ステータス
	/// </summary>
	public StatusCode Status;

	/// <summary>
	/// strutsから受け取るResult値
	/// </summary>
	public int Result { get; set; }
	/// <summary>
	/// 変更前の所持コイン数
	/// </summary>
	public int CoinCount { get; set; }
	/// <summary>
	/// 変更前の所持もて
	/// </summary>
	public int MotedoCount { get; set; }
	/// <summary>
	/// 変更前の2重ミッスィングミッションもて数
	/// </summary>
	public int DoubtTwoMotedoCount { get; set; }
	/// <summary>
	/// 変更前の3重ミッスィングミッションもて数
	/// </summary>
	public int DoubtThreeMotedoCount { get; set; }
	/// <summary>
	/// ミッスィングミッションが発生しているか
	/// </summary>
	public bool IsMotedoMissionOccurring { get; set; }
	/// <summary>
	/// ミッスィングミッションがクリアされたか
	/// </summary>
	public bool IsMotedoMissionCleared { get; set; }
	/// <summary>
	/// 現在プレイ中のシーズンID（交換可能なショップを制御する。）
	/// </summary>
	public int PlayingSeasonId { get; set; }
	/// <summary>
	/// 変換トークン(二重投稿防止用)
	/// </summary>
	public string ConversionToken { get; set; }
}
