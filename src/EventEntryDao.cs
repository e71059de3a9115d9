/*
 * Turns the event-entry status response into a Boolean and, along the way, rewrites shared event
 * session state. GetResult stores the status flag and replaces the event texture list. It records
 * the last-update value only when the flag is true, so an off status leaves the previous
 * LastUpdate in place. Each download_file entry becomes a texture in the persistent directory,
 * served from the event server directory. The returned value is the same flag just written to the
 * session.
 */
using System;
using System.Collections.Generic;
using System.Text;
using LANNEZO.Core;

/// <summary>
/// イベント入場演出判定ＡＰＩ。
/// </summary>
public class EventEntryDao : AbstractVFHttpConnectDicDao<Boolean>
{
    /// <summary>
    /// Constructor。
    /// </summary>
    /// <param name="callback">コールバック</param>
    public EventEntryDao(Action<Boolean> callback)
        : base(callback)
    { }

    /// <summary>
    /// URIスキーマ・名称。
    /// </summary>
    protected override IVFCgi Cgi
    {
        get { return WebCgi.EventEntryStatus; }
    }

    /// <summary>
    /// 結果を処理する。
    /// </summary>
    /// <param name="result">結果</param>
    /// <returns>処理結果</returns>
    protected override Boolean GetResult(VFJsonDictionary result)
    {
        // サーバーイベント情報取得
        IVFServerDirectory serverDir = SrcServer.EventInfo;

        // セッション情報更新
        SessionManager.Event.EventEntryStatus = result.GetBool(JsonKey.event_entry_status, false);
        // A fresh list is assigned on every call, so textures from an earlier response are dropped
        // rather than merged with the new ones.
        SessionManager.Event.TextureList = new List<IVFTexture>();
        // 入場演出判定がＯｎの場合のみ更新する
        if (SessionManager.Event.EventEntryStatus)
        {
            SessionManager.Download.LastUpdate = result.GetLong(JsonKey.event_last_update, 0);
        }

        // ダウンロードリソース作成
        VFJsonDictionary downloadRes = result.GetJsonDic(JsonKey.download_file);
        foreach (String key in downloadRes.Keys)
        {
            // 辞書
            VFJsonDictionary dic = downloadRes.GetJsonDic(key);
            if (dic == null)
            {
                // Entries that are not dictionaries are skipped without adding anything to the
                // list.
                continue;
            }

            // テクスチャ登録
            SessionManager.Event.TextureList.Add
                (
                    new VFTexture
                    (
                        dic.GetString(JsonKey.file_name, String.Empty)
                        , VFDownloadDirectory.Persistent
                        , serverDir
                    )
                );
        }

        // イベント入場演出判定を返す
        return SessionManager.Event.EventEntryStatus;
    }

    /// <summary>
    /// Json解析キー。
    /// </summary>
    enum JsonKey
    {
        result = 0,              // 結果
        event_entry_status = 1,  // イベント入場演出判定
        event_last_update = 2,   // 最新更新日時
        download_file = 3,       // ダウンロードファイル
        file_name = 4,           // テクスチャ名
    }
}
