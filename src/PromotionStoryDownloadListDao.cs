/*
 * Reads the promotion story download list and returns one DownloadResource for each entry. Each
 * resource is stored in the persistent directory and fetched from SrcServer.Init using its file
 * version. Returns null when the download_file section is missing.
 */
using System;
using System.Collections.Generic;
using LANNEZO.Core;

/// <summary>
/// ダウンロード対象ファイルを取得するクラス
/// </summary>
public class PromotionStoryDownloadListDao : AbstractVFHttpConnectDicDao<IList<DownloadResource>>
{
	public PromotionStoryDownloadListDao (Action<IList<DownloadResource>> callback) : base (callback)
	{
	}

	protected override IVFCgi Cgi {
		get {
			return WebCgi.PromotionDownloadList;
		}
	}

	protected override IList<DownloadResource> GetResult (VFJsonDictionary result)
	{
		List<DownloadResource> promotionStoryDownloadFileList = new List<DownloadResource> ();
		
		VFJsonDictionary downLoadFileListDictionary = result.GetJsonDic (JsonKey.download_file);
		
		if (downLoadFileListDictionary == null) {
			return null;
		}

		// Iterates Keys, not SortedKeys, so the result order is whatever order the dictionary
		// gives; the keys themselves are not used, and values that are not dictionaries are
		// skipped.
		foreach (var value in downLoadFileListDictionary.Keys) {
			
			VFJsonDictionary downLoadFileInfoDictionary = downLoadFileListDictionary.GetJsonDic (value);
			
			if (downLoadFileInfoDictionary == null) {
				continue;
			}
			
			promotionStoryDownloadFileList.Add (CreateDownloadResource (downLoadFileInfoDictionary));
			
		}

		return promotionStoryDownloadFileList;
	}

	private DownloadResource CreateDownloadResource (VFJsonDictionary json)
	{
		return new DownloadResource (
			json.GetString (JsonKey.file_name)
			, VFDownloadDirectory.Persistent
		    , SrcServer.Init
		    , json.GetInt (JsonKey.file_version));
	}

	/// <summary>
	/// JSONキーを定義する列挙型です。
	/// </summary>
	private enum JsonKey
	{
		// ダウンロードファイル一覧
		download_file,
		
		// ファイル名
		file_name,
		
		// ファイルバージョン
		file_version,
	}
}
