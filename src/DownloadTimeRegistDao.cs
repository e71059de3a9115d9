/*
 * Calls the DownloadTimeRegist endpoint and passes the response's result flag to the callback,
 * giving false when the key is missing.
 */
using LANNEZO.Core;

public class DownloadTimeRegistDao : AbstractVFHttpConnectDicDao<bool> {

    public DownloadTimeRegistDao(System.Action<bool> callback)
        : base(callback) {
    }

    private enum JsonKey {
        result,
    }

    protected override IVFCgi Cgi {
        get { return WebCgi.DownloadTimeRegist; }
    }

    protected override bool GetResult(VFJsonDictionary result) {
        bool ret = result.GetBool(JsonKey.result, false);

        return ret;
    }
}
