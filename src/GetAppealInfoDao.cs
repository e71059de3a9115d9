using LANNEZO.Core;
using System;

/// <summary>
/// アピールモード開始(アピールモードのメイン情報を取得します)Dao
/// </summary>
public class GetAppealInfoDao : AbstractVFHttpConnectDicDao<GetAppealInfoDto>
{
	#region 列挙体
	/// <summary>
	/// アピールモード開始(アピールモードのメイン情報を取得します)Json
	/// </summary>
	enum JsonKey
	{
		/// <summary>
		/// 所持数達成ステータスフラグ(成り上がりのアピールタイムから引き継がれる値に生かしています)
		/// </summary>
		mission_flag,
		/// <summary>
		/// もてど必要しきい値
		/// </summary>
		motedo_hurdle,
		/// <summary>
		/// 出題タイプ
		/// </summary>
		question_type,
		/// <summary>
		/// アピールモードで使うSWFファイル
		/// </summary>
		swf_file_name,
		/// <summary>
		/// 本文の文言
		/// </summary>
		body,
		/// <summary>
		/// 選択肢
		/// </summary>
		choice,
	}
	#endregion

	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="callback">データ取得後に呼ぶコールバック</param>
	public GetAppealInfoDao(Action<GetAppealInfoDto> callback) : base(callback) { }

	/// <summary>
	/// Indicatorの表示フラグ
	/// </summary>
	protected override bool IsShowIndicator { get { return false; } }

	/// <summary>
	/// Indicatorの非表示フラグ
	/// </summary>
	protected override bool IsHideIndicator { get { return false; } }

	/// <summary>
	/// アピールモード開始(アピールモードのメイン情報を取得します)
	/// </summary>
	protected override IVFCgi Cgi { get { return WebCgi.AppealStart; } }

	/// <summary>
	/// アピールモード開始(アピールモードのメイン情報を取得します)
	/// </summary>
	/// <param name="result">web側から取得する、アピールモード開始(アピールモードのメイン情報を取得します)</param>
	/// <returns>アプリ内部で使う、アピールモード開始(アピールモードのメイン情報を取得します)</returns>
	protected override GetAppealInfoDto GetResult(VFJsonDictionary result)
	{
		// Each scalar is read with an explicit fallback of false, 0 or an empty string. choice is
		// passed on as a raw JSON array for the caller to parse.
		return new GetAppealInfoDto
		{
			MissionFlagFromWeb = result.GetBool(JsonKey.mission_flag, false),
			MotedoHurdleFromWeb = result.GetInt(JsonKey.motedo_hurdle, 0),
			QuestionTypeFromWeb = result.GetInt(JsonKey.question_type, 0),
			SwfFileNameFromWeb = result.GetString(JsonKey.swf_file_name, string.Empty),
			BodyFromWeb = result.GetString(JsonKey.body, string.Empty),
			ChoicesInfoFromWeb = result.GetJsonArray(JsonKey.choice)
		};
	}
}
