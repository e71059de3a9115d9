using LANNEZO.Core;
using System;

/// <summary>
/// Illegalアップデートのリクエストを行うDao
/// </summary>
public class IllegalUpdateDao : AbstractVFHttpConnectDicDao<bool>
{
	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="callback">データ取得後に呼ぶコールバック</param>
	public IllegalUpdateDao(Action<bool> callback) : base(callback) { }

	#region 列挙体
	/// <summary>
	/// Illegalアップデート
	/// </summary>
	enum JsonKey
	{
		/// <summary>
		/// アップデート結果成功:true/失敗:false
		/// </summary>
		update_result,
	}
	#endregion

	/// <summary>
	/// WebIndicatorの表示フラグ
	/// </summary>
	protected override bool IsShowIndicator { get { return false; } }

	/// <summary>
	/// WebIndicatorの非表示フラグ
	/// </summary>
	protected override bool IsHideIndicator { get { return false; } }

	/// <summary>
	/// Illegalアップデートを行います
	/// </summary>
	protected override IVFCgi Cgi { get { return WebCgi.IllegalUpdate; } }

	/// <summary>
	/// Illegalアップデートの結果を取得します
	/// </summary>
	/// <param name="result">web側から取得するIllegalアップデート結果</param>
	/// <returns>アップデート結果成功:true/失敗:false</returns>
	protected override bool GetResult(VFJsonDictionary result)
	{
		// Only update_result is read; the callback receives that flag directly, with true for
		// success and false for failure.
		return result.GetBool(JsonKey.update_result);
	}
}
