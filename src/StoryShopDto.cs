/*
 * One story shop entry: its product id, episode type, purchase state, icon, coin amount and texts.
 */
using LANNEZO.Core;


public class StoryShopDto
{
    public string ProductId { get; set; }
    public int EpisodeType { get; set; }
    public bool IsPurchase { get; set; }
    public IVFTexture Icon { get; set; }
    public int CoinNumber { get; set; }
    public string Title { get; set; }
    public string Caption { get; set; }
}
