/*
 * Calls the offer-episode-exchange-history request and turns its response into a single boolean
 * read from the result key.
 */
using LANNEZO.Core;

/// <summary>
/// エピソード解放を行ないます。
/// </summary>
public class OfferEpisodeExchangeHistoryDao : AbstractVFHttpConnectDicDao<bool> {
    /// <param name="callback">処理を終了した際に呼び出されるコールバックです。</param>
    public OfferEpisodeExchangeHistoryDao(System.Action<bool> callback) : base(callback) {}

    // CGIの取得
    protected override IVFCgi Cgi {
        get {
            return WebCgi.OfferEpisodeExchangeHistory;
        }
    }

    // 通信結果の取得
    protected override bool GetResult(VFJsonDictionary result) {
        // Unlike name setting, success here comes from the server's result flag, not a fixed true.
        return result.GetBool(JsonKey.result);
    }

    /// <summary>
    /// Json通信で設定するJsonKey
    /// </summary>
    private enum JsonKey {
        result, ///< 処理結果
    }
}
