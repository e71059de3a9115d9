using LANNEZO.Core;
using System;

/// <summary>
/// イベントアピールモード終了(アピールモードが終了した際の結果を送信し、 取得します)Dao
/// </summary>
public class GetResultOfEventAppealDao : AbstractVFHttpConnectDicDao<GetResultOfEventAppealDto>
{
	#region 列挙体
	/// <summary>
	/// アピールモードが終了した際の結果を送信し、 取得します)Json
	/// </summary>
	enum JsonKey
	{
		/// <summary>
		/// ストーリーID
		/// </summary>
		event_story_id,
		/// <summary>
		/// 所持数達成ステータスフラグ
		/// </summary>
		event_mission_flag,
		/// <summary>
		/// 正解/不正解
		/// </summary>
		event_success_type,
		/// <summary>
		/// キャラクターの画像ファイル名
		/// </summary>
		event_chara_image_file_name,
		/// <summary>
		/// コメント画像ファイル名
		/// </summary>
		event_comment_file_name,
		/// <summary>
		/// 獲得もてど
		/// </summary>
		event_receive_motedo,
		/// <summary>
		/// アイコンファイル名
		/// </summary>
		event_icon_file_name,
		/// <summary>
		/// 台詞本文
		/// </summary>
		event_body,
		/// <summary>
		/// もてどゲージ激昂イベントフラグ
		/// </summary>
		event_hurdle_clear_flag,
		/// <summary>
		/// 100位以内の順位
		/// </summary>
		rank,
		/// <summary>
		/// フィーバーアイテム獲得率
		/// </summary>
		event_fever_item_rate,
		/// <summary>
		/// フィーバー残り時間
		/// </summary>
		fever_item_time_left,
		/// <summary>
		/// ランキング順位情報を表示するかどうか
		/// </summary>
		rank_display_release_flag,
	}
	#endregion

	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="callback">データ取得後に呼ぶコールバック</param>
	public GetResultOfEventAppealDao(Action<GetResultOfEventAppealDto> callback) : base(callback) { }

	/// <summary>
	/// Indicatorの表示フラグ
	/// </summary>
	protected override bool IsShowIndicator { get { return false; } }

	/// <summary>
	/// Indicatorの非表示フラグ
	/// </summary>
	protected override bool IsHideIndicator { get { return false; } }

	/// <summary>
	/// イベントアピールモード終了(アピールモード終了時にバックエンド側の情報を更新し、演出用の情報を返却します)
	/// </summary>
	protected override IVFCgi Cgi { get { return WebCgi.EventAppealEnd; } }

	/// <summary>
	/// イベントアピールモード終了(アピールモード終了時にバックエンド側の情報を更新し、演出用の情報を返却します)
	/// </summary>
	/// <param name="result">web側から取得する、イベントアピールモード終了(アピールモード終了時にバックエンド側の情報を更新し、演出用の情報を返却します)</param>
	/// <returns>アプリ内部で使う、イベント終了(アピールモード終了時にバックエンド側の情報を更新し、演出用の情報を返却します)</returns>
	protected override GetResultOfEventAppealDto GetResult(VFJsonDictionary result)
	{
		//ストーリーIDをクライアント端末で持っている
		SessionManager.Story.StoryId = result.GetInt(JsonKey.event_story_id);

		// The session story id has already been overwritten above. Fever state is always reset to
		// none with 0 time left here. rank goes to EventRankingFromWeb, and
		// rank_display_release_flag decides through IsDisplayEventRank whether that rank is shown.
		return new GetResultOfEventAppealDto
		{
			EventMissionFlagFromWeb = result.GetBool(JsonKey.event_mission_flag),
			EventSuccessTypeFromWeb = result.GetInt(JsonKey.event_success_type),
			EventCharaImageFileNameFromWeb = result.GetString(JsonKey.event_chara_image_file_name),
			EventCommentFileNameFromWeb = result.GetString(JsonKey.event_comment_file_name),
			EventReceivedMotedoFromWeb = result.GetInt(JsonKey.event_receive_motedo),
			EventIconFileNameFromWeb = result.GetString(JsonKey.event_icon_file_name),
			EventRandomCommentBodyFromWeb = result.GetString(JsonKey.event_body),
			EventHurdleClearFlagFromWeb = result.GetBool(JsonKey.event_hurdle_clear_flag),
			EventRankingFromWeb = result.GetInt(JsonKey.rank),
			//フィーバーアイテムフラグ
			ItemFeverRate = default(EventAppealTimeHelper.EventFeverRate),
			ItemFeverLeftTime = 0,

			IsDisplayEventRank = result.GetBool(JsonKey.rank_display_release_flag),
		};
	}
}
