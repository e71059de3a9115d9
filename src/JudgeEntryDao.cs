/*
 * Reads the judge entry status response and stores its results in SessionManager, not only in the
 * return value. It stores the entry flag, a fresh texture list built from download_file and, for
 * completed entries, the last update time. It returns the same entry flag it stored.
 */
using System;
using System.Collections.Generic;
using LANNEZO.Core;

/// <summary>
/// 審査員評価エントリー状況取得DAO
/// </summary>
public class JudgeEntryDao : AbstractVFHttpConnectDicDao<bool> {

	/// <summary>
	/// list key
	/// </summary>
	private enum JsonKey {
		result,
        entry_complete_flag,
		judge_last_update,
		download_file,
		file_name
	}
	
	public JudgeEntryDao(Action<bool> callback) : base(callback) {
	}
	
	protected override IVFCgi Cgi {
		get { return WebCgi.JudgeEntryStatus; }
	}

	protected override bool GetResult(VFJsonDictionary result) {
		SessionManager.Judge.JudgeEntryStatus = result.GetBool(JsonKey.entry_complete_flag, false);

		//テクスチャリストを作る
		SessionManager.Judge.TextureList = new List<IVFTexture>();
		
		// judge_last_update is stored only for a completed entry; otherwise the previous
		// JudgeLastUpdate stays as it was.
		if(SessionManager.Judge.JudgeEntryStatus) {
			SessionManager.Download.JudgeLastUpdate = result.GetLong(JsonKey.judge_last_update, 0L);
		}

		//ダウンロードファイル
		VFJsonDictionary downloadJson = result.GetJsonDic(JsonKey.download_file);
		foreach (string key in downloadJson.Keys) {
			var fileInfoJson = downloadJson.GetJsonDic(key);
			// Entries for which GetJsonDic returns null are skipped. Every other entry becomes a
			// persistent texture, named by file_name, fetched from the judge server.
			if(fileInfoJson == null) continue;

			SessionManager.Judge.TextureList.Add(new VFTexture(fileInfoJson.GetString(JsonKey.file_name, string.Empty),VFDownloadDirectory.Persistent,SrcServer.Judge));
		}
		
		return SessionManager.Judge.JudgeEntryStatus;
	}
}
