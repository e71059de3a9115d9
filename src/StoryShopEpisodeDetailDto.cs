/*
 * Detail of one story episode offer: its episode and epilogue rate ids, coin count, texts, icon
 * and purchased-or-cleared flag.
 */
using LANNEZO.Core;

public class StoryShopEpisodeDetailDto
{
    public int EpisodeRateId { get; set; }
    public int EpisodeId { get; set; }
    public int EpilogueRateId { get; set; }
    public int EpilogueSetRateId { get; set; }
    public int CoinCount { get; set; }
    public string Name { get; set; }
    public string Caption { get; set; }
    public IVFTexture Icon { get; set; }
    public bool IsPurchasedOrCleared { get; set; }
}
