/*
 * Sends the StoryEpilogueExchange request and maps the reply into a StoryEpisodeExchangeDto. The
 * mapping is the same as in StoryEpisodeExchangeDao and StoryMapDoubtEndSetPurchaseDao.
 */
using System;
using LANNEZO.Core;

public class StoryEpilogueExchangeDao : AbstractVFHttpConnectDicDao<StoryEpisodeExchangeDto>
{
    public StoryEpilogueExchangeDao(
        Action<StoryEpisodeExchangeDto> callback)
		: base(callback)
	{
    }

    protected override IVFCgi Cgi {
        get { return WebCgi.StoryEpilogueExchange; }
    }

    /// <summary>
    /// Every field has a fallback. A missing key gives a Result of 0, Status and ExchangeSeasonId
    /// cast from 0, and an empty token. Both enum fields are plain integer casts, so any number
    /// from the reply passes through unchecked.
    /// </summary>
    protected override StoryEpisodeExchangeDto GetResult(VFJsonDictionary result)
    {
        return new StoryEpisodeExchangeDto
        {
            Result = result.GetInt(JsonKey.result, 0), //チェック関数で成功、失敗がわからないため指定登録
            Status = (StoryEpisodeExchangeDto.StatusCode)result.GetInt(JsonKey.exchange_status, 0),
            CoinCount = result.GetInt(JsonKey.coin_count, 0),
            ExchangeSeasonId = (SeasonId)result.GetInt(JsonKey.exchange_season_id, 0),
            ConversionToken = result.GetString(JsonKey.conversion_token, string.Empty),
        };
    }

    enum JsonKey
    {
        result,
        exchange_status,
        coin_count,
        exchange_season_id,
        conversion_token,
    }
}
