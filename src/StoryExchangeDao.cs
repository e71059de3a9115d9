/*
 * Calls the same StoryEpisodeExchange CGI as StoryEpisodeExchangeDao. It maps the reply into
 * StoryExchangeDto, which carries result, status, coin count and season id but no conversion
 * token. Each field falls back to 0 when its key is missing.
 */
using System;
using LANNEZO.Core;

public class StoryExchangeDao : AbstractVFHttpConnectDicDao<StoryExchangeDto>
{
    public StoryExchangeDao(
        Action<StoryExchangeDto> callback)
		: base(callback)
	{
    }

    protected override IVFCgi Cgi {
        get { return WebCgi.StoryEpisodeExchange; }
    }

    protected override StoryExchangeDto GetResult(VFJsonDictionary result)
    {
        return new StoryExchangeDto
        {
            Result = result.GetInt(JsonKey.result, 0), //チェック関数で成功、失敗がわからないため指定登録
            Status = (StoryExchangeDto.StatusCode) result.GetInt(JsonKey.exchange_status, 0),
            CoinCount = result.GetInt(JsonKey.coin_count, 0),
            ExchangeSeasonId = (SeasonId) result.GetInt(JsonKey.exchange_season_id, 0),
        };
    }

    enum JsonKey
    {
        result,
        exchange_status,
        coin_count,
        exchange_season_id,
    }
}
