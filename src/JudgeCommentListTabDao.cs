/*
 * Reads the judge comment list response and collects one CommentInfoDto for each plan key present
 * under the comment object. Plans are checked in the fixed order A, B, C, D, so the list keeps
 * that order and skips absent plans. A null or empty response or comment object yields null
 * instead of a list.
 */
using System;
using System.Collections.Generic;
using LANNEZO.Core;

/// <summary>
/// 審査員コメント一覧DAO
/// </summary>
public class JudgeCommentListTabDao : AbstractVFHttpConnectDicDao<IList<CommentInfoDto>> {

	/// <summary>
	/// list key
	/// </summary>
	private enum JsonKey {
        /// <summary>
        /// The keys a to d name the per-plan entries and are paired with PlanType.A to PlanType.D
        /// in GetResult.
        /// </summary>
        comment,
        a,
        comment_type,
        body,
        job,
        age,
        b,
        c,
        d
	}

    public JudgeCommentListTabDao(Action<IList<CommentInfoDto>> callback) : base(callback) {
	}
	
    /// <summary>
    /// CGI名
    /// </summary>
	protected override IVFCgi Cgi {
		get { return WebCgi.JudgeCommentListTab; }
	}

    /// <summary>
    /// リクエスト結果を取得
    /// </summary>
    /// <param name="result">レスポンスJSON</param>
    /// <returns>コメント情報リスト</returns>
	protected override IList<CommentInfoDto> GetResult(VFJsonDictionary result) {
        if (result == null || result.Count == 0)
            return null;

        VFJsonDictionary commentJson = result.GetJsonDic(JsonKey.comment);
        if (commentJson == null || commentJson.Count == 0)
            return null;

        IList<CommentInfoDto> ret = new List<CommentInfoDto>();
        // ContainsKey alone decides inclusion. If GetJsonDic returns null for a present key,
        // GetCommentInfo returns null and that null is added to the list.
        if (commentJson.ContainsKey(JsonKey.a))
            ret.Add(this.GetCommentInfo(commentJson.GetJsonDic(JsonKey.a), PlanType.A));
        if (commentJson.ContainsKey(JsonKey.b))
            ret.Add(this.GetCommentInfo(commentJson.GetJsonDic(JsonKey.b), PlanType.B));
        if (commentJson.ContainsKey(JsonKey.c))
            ret.Add(this.GetCommentInfo(commentJson.GetJsonDic(JsonKey.c), PlanType.C));
        if (commentJson.ContainsKey(JsonKey.d))
            ret.Add(this.GetCommentInfo(commentJson.GetJsonDic(JsonKey.d), PlanType.D));

        return ret;
	}

    /// <summary>
    /// コメント情報を取得
    /// </summary>
    /// <param name="record">レスポンスJSON</param>
    /// <param name="plan">プラン</param>
    /// <returns>コメント情報</returns>
    private CommentInfoDto GetCommentInfo(VFJsonDictionary record, PlanType plan) {
        // Only a null record gives null. An empty record still produces a DTO with defaults: type
        // 0, empty body, job and age 0.
        if (record == null)
            return null;

        CommentInfoDto ret = new CommentInfoDto {
			Type = (CommentType)record.GetInt(JsonKey.comment_type, 0),
			Plan = plan,
			Body = new VFMessage(record.GetString(JsonKey.body, string.Empty)),
            Job = record.GetString(JsonKey.job, string.Empty),
            Age = record.GetInt(JsonKey.age, 0)
		};

        return ret;
    }
}
