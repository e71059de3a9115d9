/*
 * Holds the shop's session state: payment limits and totals, the rate and item ids of the current
 * exchange, per-item limits, which tab to preselect, and a price list keyed by product.
 * SavePriceList fills the price list. The PriceList property returns the same dictionary instance
 * as the public _PriceList field and has no setter, so callers change its contents in place.
 */
using System.Collections.Generic;
using LANNEZO.Core;

public class ShopSession
{
    public IDictionary<string, string> _PriceList = new Dictionary<string, string>();
    public int PaymentLimitType { get; set; }
    public int TotalPaymentInMonth { get; set; }
    public int TicketRateId { get; set; }
    public int StaminaRateId { get; set; }
    public int MotedoRateId { get; set; }
    public string ProductNumber { get; set; }
    public int CampaignId { get; set; }
    public int ContentsId { get; set; }
    public int ConversionPointId { get; set; }
    public int CoinLimit { get; set; }
    public int TicketLimit { get; set; }
    public int MotedoLimit { get; set; }
    public int EpisodeId { get; set; }
    public int EpisodeTypeId { get; set; }
    public int EpilogueRateId { get; set; }
    public int EpisodeRateId { get; set; }
    public int CampaignType { get; set; }
    public int EventMotedoRateId { get; set; }
    public int EventMotedoLimit { get; set; }
    public bool IsEventMotedoTabSelect { get; set; }
    public bool IsStaminaTabSelect { get; set; }
    public IDictionary<string, string> PriceList
    {
        get { return _PriceList; }
    }
}
