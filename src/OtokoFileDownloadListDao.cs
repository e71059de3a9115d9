/*
 * Builds a download-resource list from the otoko-file download-list response. Each entry of the
 * nested download_file dictionary becomes a DownloadResource with its file name and version,
 * always placed in the persistent directory and fetched from the Init server.
 */
using LANNEZO.Core;
using System.Collections.Generic;

/// <summary>
/// DownloadResourceListで使用するリストDaoです。
/// </summary>
public class OtokoFileDownloadListDao : AbstractVFHttpConnectDicDao<IList<DownloadResource>> {
    /// <param name="callback">処理を終了した際に呼び出されるコールバックです。</param>
    public OtokoFileDownloadListDao(System.Action<IList<DownloadResource>> callback) : base(callback) { }

    // CGIの取得
    protected override IVFCgi Cgi {
        get {
            return WebCgi.OtokoFileDownloadList;
        }
    }

    // 通信結果の取得
    protected override IList<DownloadResource> GetResult(VFJsonDictionary result) {
        var resourceList = new List<DownloadResource>();
        var downloadFile = result.GetJsonDic(JsonKey.download_file);
        // A null download_file gives null rather than an empty list, so callers see two distinct
        // outcomes.
        if (downloadFile == null) {
            return null;
        }

        // Keys serve only for lookup. Entries that come back null are skipped, so the list can be
        // shorter than the key count.
        foreach (var key in downloadFile.Keys) {
            var eachResource = downloadFile.GetJsonDic(key);
            if (eachResource == null)
                continue;
            resourceList.Add(CreateDownloadResource(eachResource));
        }

        return resourceList;
    }

    private DownloadResource CreateDownloadResource(VFJsonDictionary json) {
        return new DownloadResource(
                fileName: json.GetString(JsonKey.file_name),
                directry: VFDownloadDirectory.Persistent,
                src: SrcServer.Init,
                version: json.GetInt(JsonKey.file_version));
    }

    #region json用の定義一覧

    private enum JsonKey {
        download_file,
        file_name,
        file_version
    }

    #endregion
}
