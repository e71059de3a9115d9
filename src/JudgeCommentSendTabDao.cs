using System;
using LANNEZO.Core;

/// <summary>
/// 審査員コメント送付DAO
/// </summary>
public class JudgeCommentSendTabDao : AbstractVFHttpConnectDicDao<string> {

	/// <summary>
	/// list key
	/// </summary>
	private enum JsonKey {
        comment_story_start_date
    }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="callback">コールバック</param>
	public JudgeCommentSendTabDao(Action<string> callback) : base(callback) {
	}
	
    /// <summary>
    /// CGI
    /// </summary>
	protected override IVFCgi Cgi {
		get { return WebCgi.JudgeCommentSendTab; }
	}

    /// <summary>
    /// リクエスト結果を取得
    /// </summary>
    /// <param name="result">レスポンスJSON</param>
    /// <returns>次回の審査員評価開始日</returns>
	protected override string GetResult(VFJsonDictionary result) {
		// Returns the next evaluation start date as the raw string, unparsed. It is empty when the
		// key is absent.
		return result.GetString(JsonKey.comment_story_start_date, string.Empty);
	}
}
