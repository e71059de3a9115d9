using LANNEZO.Core;
using System;

/// <summary>
/// アピールモード終了(アピールモードが終了した際の結果を送信し、 取得します)Dao
/// </summary>
public class GetResultOfAppealDao : AbstractVFHttpConnectDicDao<GetResultOfAppealDto>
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
		story_id,
		/// <summary>
		/// 所持数達成ステータスフラグ
		/// </summary>
		mission_flag,
		/// <summary>
		/// 正解/不正解
		/// </summary>
		success_type,
		/// <summary>
		/// キャラクターの画像ファイル名
		/// </summary>
		chara_image_file_name,
		/// <summary>
		/// コメント画像ファイル名
		/// </summary>
		comment_file_name,
		/// <summary>
		/// 獲得もてど
		/// </summary>
		receive_motedo,
		/// <summary>
		/// アイコンファイル名
		/// </summary>
		icon_file_name,
		/// <summary>
		/// 台詞本文
		/// </summary>
		body,
		/// <summary>
		/// もてどゲージ激昂イベントフラグ
		/// </summary>
		hurdle_clear_flag,
	}
	#endregion

	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="callback">データ取得後に呼ぶコールバック</param>
	public GetResultOfAppealDao(Action<GetResultOfAppealDto> callback) : base(callback) { }

	/// <summary>
	/// Indicatorの表示フラグ
	/// </summary>
	protected override bool IsShowIndicator { get { return false; } }

	/// <summary>
	/// Indicatorの非表示フラグ
	/// </summary>
	protected override bool IsHideIndicator { get { return false; } }

	/// <summary>
	/// アピールモード終了(アピールモード終了時にバックエンド側の情報を更新し、演出用の情報を返却します)
	/// </summary>
	protected override IVFCgi Cgi { get { return WebCgi.AppealEnd; } }

	/// <summary>
	/// アピールモード終了(アピールモード終了時にバックエンド側の情報を更新し、演出用の情報を返却します)
	/// </summary>
	/// <param name="result">web側から取得する、アピールモード終了(アピールモード終了時にバックエンド側の情報を更新し、演出用の情報を返却します)</param>
	/// <returns>アプリ内部で使う、アピールモード終了(アピールモード終了時にバックエンド側の情報を更新し、演出用の情報を返却します)</returns>
	protected override GetResultOfAppealDto GetResult(VFJsonDictionary result)
	{
		// Parsing has a side effect. The story id from the reply overwrites
		// SessionManager.Story.StoryId before the dto is built, so the session changes even if the
		// caller ignores the dto.
		SessionManager.Story.StoryId = result.GetInt(JsonKey.story_id);

		// body is stored as RandomCommentBodyFromWeb. hurdle_clear_flag is the gauge event flag,
		// carried as HurdleClearFlagFromWeb.
		return new GetResultOfAppealDto
		{
			MissionFlagFromWeb = result.GetBool(JsonKey.mission_flag),
			SuccessTypeFromWeb = result.GetInt(JsonKey.success_type),
			CharaImageFileNameFromWeb = result.GetString(JsonKey.chara_image_file_name),
			CommentFileNameFromWeb = result.GetString(JsonKey.comment_file_name),
			ReceivedMotedoFromWeb = result.GetInt(JsonKey.receive_motedo),
			IconFileNameFromWeb = result.GetString(JsonKey.icon_file_name),
			RandomCommentBodyFromWeb = result.GetString(JsonKey.body),
			HurdleClearFlagFromWeb = result.GetBool(JsonKey.hurdle_clear_flag)
		};
	}
}
