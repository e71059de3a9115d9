/*
 * Turns the download_file dictionary of the response into DownloadResource entries, each stored in
 * Persistent and fetched from SrcServer.Init at its file version. An empty response, a failed
 * lookup or an absent key returns null instead of an empty list.
 */
using System.Collections.Generic;
using LANNEZO.Core;
using System;

/// <summary>
/// 所持しているマスタデータ情報を送信し、ダウンロードリストを返します。Dao
/// </summary>
public class InitDownloadListDao : AbstractVFHttpConnectDicDao<IList<DownloadResource>>
{
	#region 列挙体
	/// <summary>
	/// 所持しているマスタデータ情報を送信し、ダウンロードリストを返します。Json
	/// </summary>
	enum JsonKey
	{
		/// <summary>
		/// ダウンロードファイル
		/// </summary>
		download_file,
		/// <summary>
		/// ファイル名
		/// </summary>
		file_name,
		/// <summary>
		/// ファイルバージョン
		/// </summary>
		file_version,
	}
	#endregion

	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="callback">データ取得後に呼ぶコールバック</param>
	public InitDownloadListDao(Action<IList<DownloadResource>> callback) : base(callback) { }

	/// <summary>
	/// Initialize通信完了時にリソースのダウンロードを始めるDao
	/// </summary>
	protected override IVFCgi Cgi { get { return WebCgi.DownloadList; } }

	/// <summary>
	/// Initialize通信完了時にリソースのダウンロードを始めるDao
	/// </summary>
	/// <param name="result">web側から取得する、所持しているマスタデータ情報を送信し、ダウンロードリストを返します。</param>
	/// <returns>アプリ内部で使う、所持しているマスタデータ情報を送信し、ダウンロードリストを返します。</returns>
	protected override IList<DownloadResource> GetResult(VFJsonDictionary result)
	{
		// This list is returned only when download_file resolves; the early exits return null
		// instead.
		IList<DownloadResource> list = new List<DownloadResource>();
		VFJsonDictionary downloadFile = null;

		if (result == null || result.Count == 0)
		{
			//サーバー構築完了時は有効データが0となるので、エラーコードを参照せずここで処理終了
			return null;
		}

		try
		{
			// Any exception thrown by this lookup is caught below and turns into a null result.
			downloadFile = result.GetJsonDic(JsonKey.download_file);
		}
		catch
		{
			//すでに前のResultから取得したDicが取得できるので、falseを判定
			return null;
		}
		if (downloadFile == null)
		{
			return null;
		}

		// The key order is not sorted, so download order follows dictionary enumeration.
		foreach (string key in downloadFile.Keys)
		{
			VFJsonDictionary json = downloadFile.GetJsonDic(key);
			if (json == null)
			{
				continue;
			}

			list.Add(CreateDownloadResource(json));
		}

		return list;
	}

	/// <summary>
	/// ダウンロードリソースを作成する
	/// </summary>
	/// <param name="json">ダウンロードJson</param>
	/// <returns>JSONから変換したダウンロードリソースクラス</returns>
	private DownloadResource CreateDownloadResource(VFJsonDictionary json)
	{
		// An absent file_name becomes an empty string and an absent version becomes 0.
		return new DownloadResource(json.GetString(JsonKey.file_name, string.Empty),
									VFDownloadDirectory.Persistent,
									SrcServer.Init,
									json.GetInt(JsonKey.file_version, 0));
	}
}
