using System;
using LANNEZO.Core;

/// <summary>
/// 審査員コメント送信完了DAO
/// </summary>
public class CommentSendCompleteDao : AbstractVFHttpConnectDicDao<bool> {

	/// <summary>
	/// list key
	/// </summary>
	private enum JsonKey {
		result,
	}

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="callback">送信成功:true/失敗:false</param>
	public CommentSendCompleteDao(Action<bool> callback) : base(callback) {
	}

    /// <summary>
    /// CGI名
    /// </summary>
	protected override IVFCgi Cgi {
		get { return WebCgi.JudgeCommentComplete; }
    }

	protected override bool GetResult(VFJsonDictionary result) {
		return result.GetBool(JsonKey.result, false);
	}
}
