/*
 * Parses the exchange response into a MotedoExchangeDto and updates the story session. GetResult
 * copies each field with a default when its key is absent (0, false or an empty string). It casts
 * the raw exchange_status integer straight to StatusCode, so a number with no matching member is
 * kept as it is. It then overwrites SessionManager.Story.StoryId with story_id before returning
 * the DTO.
 */
using System;
using System.Text;
using LANNEZO.Core;

/// <summary>
/// 探菌イベントのお宝かえっこＡＰＩ。
/// </summary>
public class EventMotedoExchangeDao : AbstractVFHttpConnectDicDao<MotedoExchangeDto>
{
    /// <summary>
    /// Constructor。
    /// </summary>
    /// <param name="callback">コールバック</param>
    public EventMotedoExchangeDao(Action<MotedoExchangeDto> callback)
        : base(callback)
    { }

    /// <summary>
    /// URIスキーマ。
    /// </summary>
    protected override IVFCgi Cgi
    {
        get { return WebCgi.EventMotedoExchange; }
    }

    /// <summary>
    /// 結果を処理する。
    /// </summary>
    /// <param name="result">結果</param>
    /// <returns>処理結果</returns>
    protected override MotedoExchangeDto GetResult(VFJsonDictionary result)
    {
        MotedoExchangeDto ret = new MotedoExchangeDto();

        ret.Result = result.GetInt(JsonKey.result, 0);          // 結果
        // An absent exchange_status key yields the StatusCode whose underlying value is 0.
        ret.Status = (MotedoExchangeDto.StatusCode)result.GetInt(JsonKey.exchange_status, 0);       // ステータス
        ret.CoinCount = result.GetInt(JsonKey.coin_count, 0);      // コイン所持数
        ret.MotedoCount = result.GetInt(JsonKey.event_motedo_count, 0);  // イベントモテ男コイン所持数
        ret.IsMotedoMissionOccurring = result.GetBool(JsonKey.is_motedo_event_mission_occurring, false);    // モテ男イベントフラグ発生判定(true:発生、false:未発生)
        ret.IsMotedoMissionCleared = result.GetBool(JsonKey.is_motedo_event_mission_cleared, false);      // モテ男イベントフラグクリア判定(true:未クリア、false:クリア済み)
        ret.ConversionToken = result.GetString(JsonKey.conversion_token, String.Empty); // オトコ化可否判定用トークン

        // 次に話すストーリー
        SessionManager.Story.StoryId = result.GetInt(JsonKey.story_id, 0);

        return ret;
    }

    /// <summary>
    /// Json解析キー。
    /// </summary>
    enum JsonKey
    {
        result = 0,                              // 結果
        exchange_status,                         // ステータス
        coin_count,                              // コイン所持数
        event_motedo_count,                      // イベントモテ男コイン所持数
        is_motedo_event_mission_occurring,       // モテ男イベントフラグ発生判定(true:発生、false:未発生)
        is_motedo_event_mission_cleared,         // モテ男イベントフラグクリア判定(true:未クリア、false:クリア済み)
        story_id,                                // 次に話すストーリー
        conversion_token,                        // オトコ化可否判定用トークン
    }
}
