/// <summary>
/// Lists the shop's tabs: coin, ticket, motedo, story and bargain.
/// </summary>
public class ShopTabTypes
{
    public enum TabType
    {
        Coin,
        Ticket,
        Motedo,
        Story,
        Bargain,
    }
}
