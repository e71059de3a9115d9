/*
 * One ticket shop product: its id, purchase state, icon, ticket count, rate name, price, caption
 * and analytics token.
 */
using LANNEZO.Core;

public class TicketShopDto
{
    public string ProductId { get; set; }
    public bool IsPurchase { get; set; }
    public IVFTexture Icon { get; set; }
    public int TicketNumber { get; set; }
    public string TicketRateName { get; set; }
    public int Price { get; set; }
    public string Caption { get; set; }
    public string AnalyticsToken { get; set; }
}
