/// <summary>
/// Holds the current offer and its purchase state, and ResetSession returns all four properties to
/// their defaults.
/// </summary>
public class OfferSession {
	public OfferSession () {
	}
	public OfferDto CurrentOfferDto { get; set; }
	public bool IsOffer { get; set; }
	public int BuyPaymentId { get; set; }
	public int ExchangeEpisodeRateId { get; set; }

	public void ResetSession () {
		IsOffer = false;
		BuyPaymentId = 0;
		ExchangeEpisodeRateId = 0;
		CurrentOfferDto = null;
	}
}
