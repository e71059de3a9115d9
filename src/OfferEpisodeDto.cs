using LANNEZO.Core;


/// <summary>
/// One episode offered in a love-part exchange, held in OfferDto.OfferEpisodeDtoList.
/// IconImageFileName holds a texture resource rather than a plain file name.
/// </summary>
public class OfferEpisodeDto
{
    /// <summary>
    /// エピソードID
    /// </summary>
    public int EpisodeId { get; set; }

    /// <summary>
    /// エピソード種別ID
    /// </summary>
    public int EpisodeTypeId { get; set; }

    /// <summary>
    /// エピソードレートID
    /// </summary>
    public int EpisodeRateId { get; set; }

    /// <summary>
    /// アイコン画像
    /// </summary>
    public IVFTexture IconImageFileName { get; set; }

    /// <summary>
    /// 名称
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// ラブサマリー内の話順
    /// </summary>
    public int LoveSummaryEpisodeIndex { get; set; }

    /// <summary>
    /// エピソード取得時のコイン数
    /// </summary>
    public int CoinCount { get; set; }

    /// <summary>
    /// エピソードの副題
    /// </summary>
    public string Caption { get; set; }

    /// <summary>
    /// ストーリーテキスト
    /// </summary>
    public string StoryText { get; set; }

    /// <summary>
    /// コンバージョントークン
    /// </summary>
    public string ConversionToken { get; set; }
}
