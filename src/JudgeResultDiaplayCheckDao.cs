/*
 * Reads the judge result display check response. It stores the result judge ID and the judge
 * last-update time in SessionManager, rebuilds the session texture list from the download file
 * entries, and returns result_notice_flag as the callback value.
 */
using System;
using System.Collections.Generic;
using LANNEZO.Core;

/// <summary>
/// 審査結果表示チェックDAOのクラスです.
/// </summary>
public class JudgeResultDiaplayCheckDao : AbstractVFHttpConnectDicDao<bool>
{

	public JudgeResultDiaplayCheckDao(Action<bool> callback)
		: base(callback)
	{
	}

	protected override IVFCgi Cgi
	{
		get { return WebCgi.JudgeResultDisplayCheck; }
	}

	protected override bool GetResult(VFJsonDictionary result)
	{
		SessionManager.Judge.ResultJudgeId = result.GetInt(JsonKey.result_m_judge_id);
		SessionManager.Download.JudgeLastUpdate = result.GetLong(JsonKey.judge_last_update);

		VFJsonDictionary files = result.GetJsonDic(JsonKey.download_file);
		// TextureList is replaced only when download_file is present and non-empty; otherwise the
		// list already in the session is kept.
		if (files != null && files.Count > 0)
		{
			SessionManager.Judge.TextureList = new List<IVFTexture>();
			foreach (string key in files.Keys)
			{
				VFJsonDictionary item = files.GetJsonDic(key);
				// Entries that GetJsonDic cannot return as a dictionary are skipped.
				if (item == null)
				{
					continue;
				}

				SessionManager.Judge.TextureList.Add(new VFTexture(item.GetString(JsonKey.file_name), VFDownloadDirectory.Persistent, SrcServer.Judge));
			}
		}

		return result.GetBool(JsonKey.result_notice_flag);
	}

	private enum JsonKey
	{
		result_notice_flag,           // 審査最終結果開示フラグ
		result_m_judge_id,            // 審査結果レポート用審査ID
		judge_last_update,            // 審査ユーザー情報の最終更新日時
		download_file,                // ダウンロードファイルリスト
		file_name,
	}

}
