/// <summary>
/// Result of exchanging coins for stamina: SUCCEED is 1, COIN_SHORTAGE 0, STAMINA_MAX 2, FAILED 99,
/// with coin and stamina counts.
/// </summary>
public class StaminaExchangeDto
{
    public enum StatusCode
    {
        SUCCEED = 1,
        COIN_SHORTAGE = 0,
        STAMINA_MAX = 2,
        FAILED = 99
    }

    public StatusCode Status;
    public int Result { get; set; }
    public int CoinCount { get; set; }
    public int StaminaCount { get; set; }
}
