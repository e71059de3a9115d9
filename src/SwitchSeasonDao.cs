/*
 * Handles the season switch reply. Unless new_entry_flag is set, it records that the current
 * season's content was downloaded. It then stores last_update for later downloads and returns the
 * result flag to the callback.
 */
using System;
using LANNEZO.Core;

/// <summary>
/// シーズン切り替え
/// </summary>
public class SwitchSeasonDao : AbstractVFHttpConnectDicDao<bool> {

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public SwitchSeasonDao(Action<bool> callback, Action<VFAsyncTaskOperation, int, Exception> errorDelegate = null)
		: base(callback, errorDelegate) { }

	/// <summary>CGI</summary>
	protected override IVFCgi Cgi { get { return WebCgi.SwitchSeason; } }

	/// <summary>
	/// result取得
	/// </summary>
	protected override bool GetResult(VFJsonDictionary result) {

		SessionManager.SwitchSeason.NewEntryFlag = result.GetBool(JsonKey.new_entry_flag);
		// Only DoubtTwo and DoubtThree have a download flag here, so other seasons change nothing.
		// These writes happen even when result is false.
		if (!SessionManager.SwitchSeason.NewEntryFlag) {
			if (SessionManager.Story.SeasonId == SeasonId.DoubtTwo) {
				DownloadPrefs.IsDoubtTwoDownload = true;
			} else if (SessionManager.Story.SeasonId == SeasonId.DoubtThree) {
				DownloadPrefs.IsDoubtThreeDownload = true;
			}
		}

		//動画はシーズン切り替え後になるので、lastupdateもここで貰ってしまう
		SessionManager.Download.LastUpdate = result.GetLong(JsonKey.last_update);

		return result.GetBool(JsonKey.result);
	}

	/// <summary>P_STORY_SEASON_CHANGEレスポンス</summary>
	private enum JsonKey {
		// 成功可否フラグ
		result,
		// 新規エントリーフラグ
		new_entry_flag,
		// ダウンロードするファイルのlastupdate
		last_update,
	}
}
