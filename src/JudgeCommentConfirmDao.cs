/*
 * Reads the judge comment confirmation response into a JudgeCommentConfirmDto with the plan and
 * two comment records, the original and the updated one. Both records are built by GetCommentInfo,
 * after the plan is parsed. A null or empty response gives null instead of the DTO, and a null or
 * empty record gives null in place of that record.
 */
using System;
using LANNEZO.Core;

/// <summary>
/// 審査員コメント確認DAO
/// </summary>
public class JudgeCommentConfirmDao : AbstractVFHttpConnectDicDao<JudgeCommentConfirmDto> {

	/// <summary>
	/// list key
	/// </summary>
	private enum JsonKey {
        plan_name,
        update_plan_info,
        comment_type,
        body,
        job,
        age,
        original_plan_info,
	}

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="callback">コールバック</param>
	public JudgeCommentConfirmDao(Action<JudgeCommentConfirmDto> callback) : base(callback) {
	}
	
    /// <summary>
    /// CGI名
    /// </summary>
	protected override IVFCgi Cgi {
		get { return WebCgi.JudgeCommentSendPopUp; }
    }

    /// <summary>
    /// リクエスト結果を取得
    /// </summary>
    /// <param name="result">レスポンスJSON</param>
    /// <returns>レスポンスデータ</returns>
	protected override JudgeCommentConfirmDto GetResult(VFJsonDictionary result) {
        if (result == null || result.Count == 0)
            return null;

        JudgeCommentConfirmDto ret = new JudgeCommentConfirmDto();
        // plan_name is upper-cased before Enum.Parse, so "a" maps to PlanType.A. A missing name
        // becomes an empty string, and a name with no matching member makes Enum.Parse throw.
        ret.Plan = (PlanType)Enum.Parse(typeof(PlanType), result.GetString(JsonKey.plan_name, string.Empty).ToUpper());
        // The plan is parsed first because both comment records are stamped with it.
        ret.OriginalPlanInfo = this.GetCommentInfo(result.GetJsonDic(JsonKey.original_plan_info), ret.Plan);
        ret.UpdatePlanInfo = this.GetCommentInfo(result.GetJsonDic(JsonKey.update_plan_info), ret.Plan);

        return ret;
	}

    /// <summary>
    /// コメント情報を取得
    /// </summary>
    /// <param name="record">レスポンスJSON</param>
    /// <param name="plan">プラン</param>
    /// <returns>コメント情報</returns>
    private CommentInfoDto GetCommentInfo(VFJsonDictionary record, PlanType plan) {
        if (record == null || record.Count == 0)
            return null;

        // comment_type is cast straight to CommentType and is 0 when absent. body is wrapped in a
        // VFMessage, and missing text fields become empty strings.
        CommentInfoDto ret = new CommentInfoDto {
			Plan = plan,
			Type = (CommentType)record.GetInt(JsonKey.comment_type, 0),
			Body = new VFMessage(record.GetString(JsonKey.body, string.Empty)),
			Job = record.GetString(JsonKey.job, string.Empty),
            Age = record.GetInt(JsonKey.age, 0)
		};

        return ret;
    }
}
