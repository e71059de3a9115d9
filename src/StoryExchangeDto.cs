/*
 * Result of a story exchange: a status code (FAILED is 99), the coin count and the exchanged
 * season id.
 */
using LANNEZO.Core;

public class StoryExchangeDto
{
    public enum StatusCode
    {
        SUCCEED = 1,
        COIN_SHORTAGE = 0,
        EXCEED_LIMIT = 2,
        FAILED = 99
    }

    public StatusCode Status;
    public int Result { get; set; }
    public int CoinCount { get; set; }
    public SeasonId ExchangeSeasonId { get; set; }
}
