/*
 * Records an offered image display through the offer-display-history request and reports the
 * boolean found under the response's result key.
 */
using LANNEZO.Core;

/// <summary>
/// 提供画像表示記録を行ないます。
/// </summary>
public class OfferDisplayHistoryDao : AbstractVFHttpConnectDicDao<bool> {
    /// <param name="callback">処理を終了した際に呼び出されるコールバックです。</param>
    public OfferDisplayHistoryDao(System.Action<bool> callback) : base(callback) {}

    // CGIの取得
    protected override IVFCgi Cgi {
        get {
            return WebCgi.OfferDisplayHistory;
        }
    }

    // 通信結果の取得
    protected override bool GetResult(VFJsonDictionary result) {
        // The server's own result flag is passed through unchanged.
        return result.GetBool(JsonKey.result);
    }

    /// <summary>
    /// Json通信で設定するJsonKey
    /// </summary>
    private enum JsonKey {
        result, ///< 処理結果
    }
}
