/*
 * Sends the exchange request through the base connect DAO to the address given by Cgi. GetResult
 * then turns the reply dictionary into a MotedoExchangeDto for the callback. Each field is read
 * with a default when absent: 0 for numbers, false for flags and an empty string for the token.
 * Reading the reply also has a side effect on the session, because the next story id is stored
 * there.
 */
using System;
using LANNEZO.Core;

/// <summary>
/// お宝かえっこＡＰＩ。
/// </summary>
public class MotedoExchangeDao : AbstractVFHttpConnectDicDao<MotedoExchangeDto>
{
    /// <summary>
    /// Constructor。
    /// </summary>
    /// <param name="callback">コールバック</param>
    public MotedoExchangeDao(Action<MotedoExchangeDto> callback)
        : base(callback)
    { }

    /// <summary>
    /// URIスキーマ。
    /// </summary>
    protected override IVFCgi Cgi
    {
        get { return WebCgi.MotedoExchange; }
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
        // The int is cast without any check. A missing key gives StatusCode 0, and a number that
        // matches no member is kept as that raw value.
        ret.Status = (MotedoExchangeDto.StatusCode)result.GetInt(JsonKey.exchange_status, 0);       // ステータス
        ret.CoinCount = result.GetInt(JsonKey.coin_count, 0);      // コイン所持数
        ret.MotedoCount = result.GetInt(JsonKey.motedo_count, 0);  // モテ男コイン所持数
        ret.DoubtTwoMotedoCount = result.GetInt(JsonKey.doubt_two_motedo_count, 0);        // 続編モテ男コイン所持数
        ret.DoubtThreeMotedoCount = result.GetInt(JsonKey.doubt_three_motedo_count, 0);    // 第三部モテ男コイン所持数
        ret.PlayingSeasonId = result.GetInt(JsonKey.playing_season_id, 0);                 // プレイ中シーズン
        ret.IsMotedoMissionOccurring = result.GetBool(JsonKey.is_motedo_mission_occurring, false);    // モテ男フラグ発生判定(true:発生、false:未発生)
        ret.IsMotedoMissionCleared = result.GetBool(JsonKey.is_motedo_mission_cleared, false);      // モテ男フラグクリア判定
        // With no conversion_token in the reply, this holds string.Empty, not null.
        ret.ConversionToken = result.GetString(JsonKey.conversion_token, String.Empty); // オトコ化可否判定用トークン

        // 次に話すストーリー
        SessionManager.Story.StoryId = result.GetInt(JsonKey.story_id, 0);

        // SessionManager.Story.StoryId has already been overwritten by this point. It happens even
        // when story_id is missing, in which case it becomes 0.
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
        motedo_count,                            // モテ男コイン所持数
        doubt_two_motedo_count,                  // 続編モテ男コイン所持数
        doubt_three_motedo_count,                // 第三部モテ男コイン所持数
        playing_season_id,                       // プレイ中シーズン
        is_motedo_mission_occurring,             // モテ男フラグ発生判定(true:発生、false:未発生)
        is_motedo_mission_cleared,               // モテ男フラグクリア判定
        story_id,                                // 次に話すストーリー
        conversion_token,                        // オトコ化可否判定用トークン
    }
}
