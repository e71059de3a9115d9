/*
 * Builds the list of files to download for the current event episode from the server response.
 * GetResult walks each entry of download_file, skips entries that are not dictionaries, and hands
 * the rest to CreateDownloadResource. That method pairs the file name and version with the
 * persistent local directory and an event server directory chosen by the episode id held in the
 * session. Nothing in the session is written, so the result depends on
 * SessionManager.Story.EpisodeId being set before the response is parsed.
 */
using System;
using System.Collections.Generic;
using System.Text;
using LANNEZO.Core;

/// <summary>
/// イベントエピソードダウンロードリストＡＰＩ。
/// </summary>
public class EventEpisodeDownloadListDao : AbstractVFHttpConnectDicDao<IList<DownloadResource>>
{
    /// <summary>
    /// Constructor。
    /// </summary>
    /// <param name="callback">コールバック</param>
    public EventEpisodeDownloadListDao(Action<IList<DownloadResource>> callback)
        : base(callback)
    { }

    /// <summary>
    /// URIスキーマ・名称。
    /// </summary>
    protected override IVFCgi Cgi
    {
        get { return WebCgi.EventEpisodeDownloadList; }
    }

    /// <summary>
    /// 結果を処理する。
    /// </summary>
    /// <param name="result">結果</param>
    /// <returns>処理結果</returns>
    protected override IList<DownloadResource> GetResult(VFJsonDictionary result)
    {
        // ダウンロードリソース
        List<DownloadResource> downloadResource = new List<DownloadResource>();

        // ダウンロードリソース作成
        VFJsonDictionary downloadRes = result.GetJsonDic(JsonKey.download_file);
        foreach (String key in downloadRes.Keys)
        {
            // 辞書
            VFJsonDictionary dic = downloadRes.GetJsonDic(key);
            if (dic == null)
            {
                continue;
            }

            // ダウンロードリソース作成、追加
            downloadResource.Add(this.CreateDownloadResource(dic));
        }

        return downloadResource;
    }

    /// <summary>
    /// ダウンロードリソース作成。
    /// </summary>
    /// <param name="json">Json情報</param>
    /// <returns>ダウンロードリソース</returns>
    private DownloadResource CreateDownloadResource(VFJsonDictionary json)
    {
        // Missing keys fall back to an empty file name and version 0; for example, an entry with
        // file_name a and no file_version yields a resource for a at version 0.
        return new DownloadResource
            (
                json.GetString(JsonKey.file_name, String.Empty)          //ファイル名
                , VFDownloadDirectory.Persistent                         //アプリ用ディレクトリ
                , SrcServer.GetEventDirectory(SessionManager.Story.EpisodeId) //イベント用ディレクトリ
                , json.GetInt(JsonKey.file_version, 0)                   //バージョン
            );
    }

    /// <summary>
    /// Json解析キー。
    /// </summary>
    enum JsonKey
    {
        download_file = 0,    // ダウンロードファイル
        file_name,            // ファイル名
        file_version,         // コンテンツバージョン
    }
}
