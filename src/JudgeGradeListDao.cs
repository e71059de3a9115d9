/*
 * Reads the character grade list into a GradeListDto. Grades keep sorted key order, and the
 * position of the user's own grade is recorded. Returns null when grade_list is missing or empty.
 */
using System;
using System.Collections.Generic;
using LANNEZO.Core;

/// <summary>
/// 審査員評価評価等級リストDAO
/// </summary>
public class JudgeGradeListDao : AbstractVFHttpConnectDicDao<GradeListDto> {

	/// <summary>
	/// list key
	/// </summary>
	private enum JsonKey {
        grade_list,
        grade,
        vote_count,
        my_grade_flag
	}
	
	public JudgeGradeListDao(Action<GradeListDto> callback) : base(callback) {
	}
	
    /// <summary>
    /// CGI名
    /// </summary>
	protected override IVFCgi Cgi {
		get { return WebCgi.CharaGradeList; }
	}

    /// <summary>
    /// リクエスト結果を取得
    /// </summary>
    /// <param name="result">レスポンスJSON</param>
    /// <returns>等級一覧</returns>
	protected override GradeListDto GetResult(VFJsonDictionary result) {
		VFJsonDictionary gradeListJson = result.GetJsonDic(JsonKey.grade_list);
		if (gradeListJson == null || gradeListJson.Count == 0)
            return null;

        GradeListDto ret = new GradeListDto();
		IList<GradeDto> list = new List<GradeDto>();
		foreach (string key in gradeListJson.SortedKeys) {
			VFJsonDictionary gradeJson = gradeListJson.GetJsonDic(key);
			GradeDto dto = new GradeDto();
			dto.Grade = new VFMessage(gradeJson.GetString(JsonKey.grade, string.Empty));
			dto.VoteCount = gradeJson.GetInt(JsonKey.vote_count, 0);
			dto.IsMyGrade = gradeJson.GetBool(JsonKey.my_grade_flag, false);

			// list.Count before the Add is the new grade's index, so if the third grade is
			// flagged, MyGradeIndex becomes 2. With several flagged grades the last one wins; with
			// none, MyGradeIndex is never assigned here.
			if(dto.IsMyGrade) ret.MyGradeIndex = list.Count;
			list.Add(dto);
		}
		ret.GradeList = list;

		return ret;
	}
}
