/*
 * Reads the tutorial-top response, reconciles the server's dlap_uid with the one held in
 * UserPrefs, and returns next_story_id to the callback.
 */
using LANNEZO.Core;

public class DoubtTwoTutorialTopDao : AbstractVFHttpConnectDicDao<int> {
	public DoubtTwoTutorialTopDao(System.Action<int> callback, System.Action<VFAsyncTaskOperation, int, System.Exception> errorDelegate = null) : base(callback, errorDelegate) { }

	protected override IVFCgi Cgi {
		get { return WebCgi.DoubtTwoTutorialTop; }
	}

	private enum JsonKey {
		dlap_uid,
		last_update,
		next_story_id,
		ERROR_CODE,
	}

	protected override int GetResult(VFJsonDictionary result) {
		// ダウンロードプロセスに必要な情報をセッション情報に保存
		var dlapUid = result.GetString(JsonKey.dlap_uid, string.Empty);

		// The first time no uid is stored, the server's value is saved and the method continues on
		// to record LastUpdate. ERROR_CODE 999 or 800 returns next_story_id at once, skipping both
		// the uid check and LastUpdate. Otherwise a uid mismatch throws.
		if( (UserPrefs.DlapUid == null || UserPrefs.DlapUid.Length == 0 ) ) {
			UserPrefs.DlapUid = dlapUid;
		}
		// 全話ダウンロードによって例外が発生した時にもエラー画面に飛ばないようにする
		else if (result.ContainsKey(JsonKey.ERROR_CODE) && result.GetInt(JsonKey.ERROR_CODE, 0) == 999) {
			return result.GetInt(JsonKey.next_story_id, 0);
		}
		// アプリ起動直前に全話ダウンロードが完了した時の条件分岐
		else if (result.ContainsKey(JsonKey.ERROR_CODE) && result.GetInt(JsonKey.ERROR_CODE, 0) == 800) {
			return result.GetInt(JsonKey.next_story_id, 0);
		}
		else {
			// UserPrefs.DlapUid が空でないならば、サーバー情報も同じはずである
			if( UserPrefs.DlapUid != dlapUid ) {
				throw new VFRuntimeException();
			}
		}
		// Reached only after storing a new uid or confirming that it matches.
		SessionManager.Download.LastUpdate = result.GetLong(JsonKey.last_update, 0);
		// 次に進むストーリーのIDを返却
		return result.GetInt(JsonKey.next_story_id, 0);
	}
}
