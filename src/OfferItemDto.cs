/*
 * Holds one offer item's product ID, purchase flag, icon texture, payment ID, price, name, text
 * and analytics token as settable properties.
 */
using System.Xml.Serialization;
using LANNEZO.Core;


public class OfferItemDto
{
    public OfferItemDto(){}

    public string ProductId { get; set; }
    public bool IsPurchase { get; set; }
    public IVFTexture IconImageFileName { get; set; }

    public int PaymentId { get; set; }
    public int Price { get; set; }
    public string Name { get; set; }
    public string ItemText { get; set; }

    
    // 解析用のトークン
    public string AnalyticsToken { get; set; }
}
