using System.Collections.Generic;
using LANNEZO.Core;
using System;

/// <summary>
///出題タイプ3のおとこランキングDao
/// </summary>
public class GetGradeListDao : AbstractVFHttpConnectDicDao<IList<GetGradeDto>>
{
	#region 列挙体
	/// <summary>
	///出題タイプ3のおとこランキングJson
	/// </summary>
	enum JsonKey
	{
		/// <summary>
		/// おとこをランキング表示するリスト情報
		/// </summary>
		get_grade_list,
		/// <summary>
		/// キャラクターのID
		/// </summary>
		chara_id,
		/// <summary>
		/// キャラクターの名前
		/// </summary>
		chara_name,
		/// <summary>
		/// キャラクターと付き合いレベル
		/// </summary>
		grade,
		/// <summary>
		/// 付き合いベストマッチフラグ
		/// </summary>
		best_matching_flag,
	}
	#endregion

	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="callback">データ取得後に呼ぶコールバック</param>
	public GetGradeListDao(Action<IList<GetGradeDto>> callback) : base(callback) { }

	/// <summary>
	/// アピールモード中に「おとこランキング」を押した時に呼ばれます
	/// </summary>
	protected override IVFCgi Cgi { get { return WebCgi.GetGradeList; } }

	/// <summary>
	/// アピールモード中に「おとこランキング」を押した時に呼ばれます
	/// </summary>
	/// <param name="result">web側から取得する、出題タイプ3のおとこランキング</param>
	/// <returns>アプリ内部で使う、出題タイプ3のおとこランキング</returns>
	protected override IList<GetGradeDto> GetResult(VFJsonDictionary result)
	{
		var gradeListInfoJson = result.GetJsonDic(JsonKey.get_grade_list);
		// A missing or empty grade list returns null rather than an empty list, so callers must
		// check for null.
		if (gradeListInfoJson == null || gradeListInfoJson.Count == 0)
		{
			return null;
		}

		IList<GetGradeDto> dtoList = new List<GetGradeDto>();

		// Characters are listed in SortedKeys order of the JSON keys.
		foreach (var index in gradeListInfoJson.SortedKeys)
		{
			var gradeJson = gradeListInfoJson.GetJsonDic(index);
			// The icon file name is built from the character id; for example, id 12 gives
			// object_judge_matching_title_icon_12.png.
			var dto = new GetGradeDto();
			//キャラクターのID
			dto.CharaId = gradeJson.GetInt(JsonKey.chara_id);

			//キャラクターアイコン取得
			dto.CharaIcon = new DlTexture("object_judge_matching_title_icon_" + dto.CharaId + ".png");

			//キャラクターの名前
			dto.CharaName = gradeJson.GetString(JsonKey.chara_name);

			//付き合いレベル
			dto.Grade = new VFMessage(gradeJson.GetString(JsonKey.grade));

			//付き合いベストマッチフラグ
			dto.IsBestMatch = gradeJson.GetBool(JsonKey.best_matching_flag);

			//リストに値を追加
			dtoList.Add(dto);
		}
		//キャラクターリスト返却
		return dtoList;
	}
}
