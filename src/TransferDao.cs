/*
 * Turns the transfer setting reply into a TransferDto holding the new DLAP UID, the transfer
 * status and two counters, one for plain transfers and one for Facebook transfers. Nothing is
 * stored in the session.
 */
using System;
using LANNEZO.Core;

/// <summary>
/// 引き継ぎ設定
/// </summary>
public class TransferDao : AbstractVFHttpConnectDicDao<TransferDto> {
	/// <summary>
	/// コンストラクタ
	/// </summary>
	public TransferDao(Action<TransferDto> callback)
			: base(callback, null) { }

	/// <summary>CGI</summary>
	protected override IVFCgi Cgi { get { return WebCgi.TransferSetting; } }

	/// <summary>
	/// result取得
	/// </summary>
	protected override TransferDto GetResult(VFJsonDictionary result) {
		return new TransferDto() {
			NewDlapUid			= result.GetString(JsonKey.new_dlap_uid),
			TransferCount		= result.GetInt(JsonKey.transfer_count),
			TransferFbCount		= result.GetInt(JsonKey.fb_transfer_count),
			TransferStatus		= result.GetInt(JsonKey.transfer_status),
		};
	}

	/// <summary>P_SETTING_TRANSFER_POSTレスポンス</summary>
	private enum JsonKey {
		/// 新規作成したDLAP_UID
		new_dlap_uid,
		/// 引き継ぎコードで作成したDLAP_UID
		new_code_dlap_uid,
		/// 引き継ぎ状態
		transfer_status,
		/// 引き継ぎカウント
		transfer_count,
		/// FB引き継ぎカウント
		fb_transfer_count,
	}
}
