using System;
using LANNEZO.Core;

/// <summary>
/// Exchanges coins for an episode. A field missing from the reply becomes 0 or empty, so a missing
/// exchange_status casts to StatusCode 0 and a missing season id casts to SeasonId 0.
/// </summary>
public class StoryEpisodeExchangeDao : AbstractVFHttpConnectDicDao<StoryEpisodeExchangeDto>
{
    public StoryEpisodeExchangeDao(
        Action<StoryEpisodeExchangeDto> callback)
		: base(callback)
	{
    }

    protected override IVFCgi Cgi {
        get { return WebCgi.StoryEpisodeExchange; }
    }

    protected override StoryEpisodeExchangeDto GetResult(VFJsonDictionary result)
    {
        return new StoryEpisodeExchangeDto
        {
            Result = result.GetInt(JsonKey.result, 0), //チェック関数で成功、失敗がわからないため指定登録
            Status = (StoryEpisodeExchangeDto.StatusCode) result.GetInt(JsonKey.exchange_status, 0),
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
