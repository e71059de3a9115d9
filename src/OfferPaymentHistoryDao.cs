/*
 * Sends the offer-payment-history request and yields the boolean under the response's result key.
 * No other state is touched.
 */
using LANNEZO.Core;

/// <summary>
/// 提供画像支払報酬記録を行ないます。
/// </summary>
public class OfferPaymentHistoryDao : AbstractVFHttpConnectDicDao<bool> {
    /// <param name="callback">処理を終了した際に呼び出されるコールバックです。</param>
    public OfferPaymentHistoryDao(System.Action<bool> callback) : base(callback) {}

    // CGIの取得
    protected override IVFCgi Cgi {
        get {
            return WebCgi.OfferPaymentHistory;
        }
    }

    // 通信結果の取得
    protected override bool GetResult(VFJsonDictionary result) {
        // A false here is the server's own answer, passed through as is.
        return result.GetBool(JsonKey.result);
    }

    /// <summary>
    /// Json通信で設定するJsonKey
    /// </summary>
    private enum JsonKey {
        result, ///< 処理結果
    }
}
