/*
 * Result of exchanging coins for a story episode. It uses the same codes as the other exchange
 * results, adds PURCHASED = 3, and also carries the season id and a conversion token.
 */
using LANNEZO.Core;

public class StoryEpisodeExchangeDto
{
    public enum StatusCode
    {
        SUCCEED = 1,
        COIN_SHORTAGE = 0,
        EXCEED_LIMIT = 2,
        PURCHASED = 3,
        FAILED = 99
    }

    public StatusCode Status;
    public int Result { get; set; }
    public int CoinCount { get; set; }
    public SeasonId ExchangeSeasonId { get; set; }
    public string ConversionToken { get; set; }
}
