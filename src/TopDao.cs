/*
 * Handles the top screen reply. GetResult checks dlap_uid against the stored ID, saving it on
 * first launch and throwing when the two differ. It then copies the Facebook ID, last update,
 * policy version, the IDFV flag and transfer details into SessionManager and syncs the key chain.
 * Next it deletes unearned character thumbnails and listed files from persistent storage, guarding
 * each path with GetPersistentFilePath. Finally it clears .png and .jpg files from the temporary
 * directory and returns unsupported_flag.
 */
using System;
using System.IO;
using LANNEZO.Core;

/// <summary>
/// TOP
/// </summary>
public class TopDao : AbstractVFHttpConnectDicDao<bool> {

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public TopDao(Action<bool> callback, Action<VFAsyncTaskOperation, int, Exception> errorDelegate = null)
		: base(callback, errorDelegate) { }

	/// <summary>CGI</summary>
	protected override IVFCgi Cgi { get { return WebCgi.TopCgi; } }

	/// <summary>
	/// result取得
	/// </summary>
	protected override bool GetResult(VFJsonDictionary result) {
		//サーバから送られてきたdlap_uidを条件付きで保存する

		//Dlap_uid
		string newDlapUid = result.GetString(JsonKey.dlap_uid);
		// An empty stored ID counts as first launch. The error codes below are checked only when
		// an ID already exists.
		if (UserPrefs.DlapUid == null || UserPrefs.DlapUid.Length == 0) {
			//初回起動時のみ、Dlap_uidの値を保存
			UserPrefs.DlapUid = newDlapUid;
			KeyChainHelper.SaveDlapUid();
		} else {
			//エラー：dlap_uidが上書きされてる
			//TOP画面へは何度か遷移するため、バージョンUPが必要となるエラーはTOP画面のAPIではスルー(dupコード:999)
			if (result.ContainsKey(JsonKey.ERROR_CODE) && result.GetInt(JsonKey.ERROR_CODE) == 999) { return true; }
			//引き継ぎコードでDlapUid乗り変えた時も、サーバから800(新しいDlapUidが返ってくる用)が帰ってくるし、
			//IDが返すと処理は做されるのでスルー(dupコード:800)
			if (result.ContainsKey(JsonKey.ERROR_CODE) && result.GetInt(JsonKey.ERROR_CODE) == 800) { return true; }

			// Codes 999 and 800 return true before this point, skipping every later step,
			// including the file deletion and the unsupported_flag read.
			if (UserPrefs.DlapUid != newDlapUid) {
				throw new VFRuntimeException();
			}
		}

		//FacebookIDを保存
		if (result.ContainsKey(JsonKey.facebook_id)) {
			// FacebookId is overwritten only when the key is present.
			SessionManager.Facebook.FacebookId = result.GetString(JsonKey.facebook_id);
		}

		//Lastupdateを保存
		SessionManager.Download.LastUpdate = result.GetLong(JsonKey.last_update);

		//利用規約のバージョン情報の保存
		SessionManager.UserStatus.TmpPolicyVersion = result.GetFloat(JsonKey.policy_version);

		//idfv差分フラグ取得
		SessionManager.UserStatus.IdfvDifferenceFlag = result.GetBool(JsonKey.idfv_difference_flag);

		// 引き継ぎ用メールアドレスを保存
		SessionManager.UserStatus.TranferRegistMailAddress = result.GetString(JsonKey.mail_address);

		// 引き継ぎ用パスワードを保存
		SessionManager.UserStatus.TranferRegistPassword = result.GetString(JsonKey.password);

		//スリープ対策 KeyChainにDLAPID、ユニークIDの取得・比較・上書き
		//上記のキーチェーンの取得も兼ねる
		KeyChainHelper.CheckKeyChainDlapUid();

		//端末のストレージからサムネイル画像を削除する。
		VFJsonArray jsons = result.GetJsonArray(JsonKey.get_chara_file_list);
		// get_chara_file_list is read without a null check, unlike delete_list below.
		for (int i = 0; i < jsons.Count; i++) {
			VFJsonDictionary json = jsons.GetJsonDic(i);
			//獲得していないサムネファイルの場合
			if (!json.GetBool(JsonKey.get_flag)) {
				string fileFullPath = GetPersistentFilePath(json.GetString(JsonKey.thumbnail_image_file_name));
				if (fileFullPath != null && File.Exists(fileFullPath)) {
					File.Delete(fileFullPath);
				}
			}
		}

		//端末のストレージから指定ファイルを削除する。
		VFJsonArray deletes = result.GetJsonArray(JsonKey.delete_list);
		if (deletes != null) {
			for (int i = 0; i < deletes.Count; i++) {
				VFJsonDictionary json = deletes.GetJsonDic(i);
				//削除指定されたファイルを削除する。
				string deleteFullPath = GetPersistentFilePath(json.GetString(JsonKey.delete_file_name));
				if (deleteFullPath != null && File.Exists(deleteFullPath)) {
					File.Delete(deleteFullPath);
				}
			}
		}

		//キャッシュ削除
		string[] files = Directory.GetFiles(VFDownloadDirectory.Temporary.Path);
		// EndsWith here is case-sensitive, so .PNG or .JPG files stay.
		foreach (var path in files) {
			if (path.EndsWith(".png") || path.EndsWith(".jpg")) {
				File.Delete(path);
			}
		}

		//アンサポートフラグ
		return result.GetBool(JsonKey.unsupported_flag);
	}

	/// <summary>
	/// Persistentフォルダ内のファイルのフルパスを取得(フォルダ外を指す場合はnull)
	/// </summary>
	private static string GetPersistentFilePath(string fileName) {
		string basePath = VFDownloadDirectory.Persistent.Path;
		// An empty base path resolves to the working directory.
		string baseFullPath = Path.GetFullPath(string.IsNullOrEmpty(basePath) ? "." : basePath);
		// An absolute fileName makes Path.Combine return it unchanged, so it still goes through
		// the prefix test below.
		string fullPath = Path.GetFullPath(Path.Combine(baseFullPath, fileName));
		string separator = Path.DirectorySeparatorChar.ToString();
		string basePrefix = baseFullPath.EndsWith(separator) ? baseFullPath : baseFullPath + separator;
		// The separator is appended so a sibling such as /data/pp does not pass as inside /data/p.
		// For base /data/p, ../x.png resolves to /data/x.png, and the method returns null.
		if (!fullPath.StartsWith(basePrefix, StringComparison.Ordinal)) {
			return null;
		}
		return fullPath;
	}

	/// <summary>P_TOPレスポンス</summary>
	private enum JsonKey {
		// 端末識別ID
		dlap_uid,
		// アンサポートフラグ
		unsupported_flag,
		// 全ダウンロードファイルにおける最終更新日時
		last_update,
		// 規約バージョン
		policy_version,
		// 魔法使いの最終バージョン
		doubt_two_last_update,
		// idfv差分フラグ
		idfv_difference_flag,
		//引き継ぎ情報
		//メールアドレス
		mail_address,
		//パスワード
		password,
		//フェイスブックID
		facebook_id,
		//APIレスポンス時のエラー検査用キー
		ERROR_CODE,

		//ストレージから削除するファイルリスト
		get_chara_file_list,// 獲得指定ファイルリスト
		thumbnail_image_file_name,// ファイル名
		m_chara_file_id,// ファイルのID
		get_flag,// 獲得フラグ
		delete_list,// 取得データ 
		delete_file_name,//削除指定されたファイル名
	}
}
