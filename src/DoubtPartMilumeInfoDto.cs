using LANNEZO.Core;

/// <summary>
/// 地方入門ミルメ判定の情報.
/// </summary>
public class DoubtPartMilumeInfoDto
{
    /// <summary>
    /// Sランクのハードルミルメ
    /// </summary>
    public int SRankHurdleMilume { get; set; }

    /// <summary>
    /// ミス回数（最少）
    /// </summary>
    public int LeastMissCount { get; set; }

    /// <summary>
    /// 獲得ミルメ（最少ミス）
    /// </summary>
    public int LeastMissReceiveMilume { get; set; }

    /// <summary>
    /// ミス回数（少）
    /// </summary>
    public int LessMissCount { get; set; }

    /// <summary>
    /// 獲得ミルメ（少ミス）
    /// </summary>
    public int LessMissReceiveMilume { get; set; }

    /// <summary>
    /// ミス回数（中）
    /// </summary>
    public int MiddleMissCount { get; set; }

    /// <summary>
    /// 獲得ミルメ（中ミス）
    /// </summary>
    public int MiddleMissReceiveMilume { get; set; }

    /// <summary>
    /// ミス回数（多）
    /// </summary>
    public int MoreMissCount { get; set; }

    /// <summary>
    /// 獲得ミルメ（多ミス）
    /// </summary>
    public int MoreMissReceiveMilume { get; set; }

    /// <summary>
    /// ミス回数（最多）
    /// </summary>
    public int MostMissCount { get; set; }

    /// <summary>
    /// 獲得ミルメ（最多ミス）
    /// </summary>
    public int MostMissReceiveMilume { get; set; }

    /// <summary>
    /// ランク画像
    /// </summary>
    public IVFTexture RankImageFileName { get; set; }

    /// <summary>
    /// アプリインセンティブボーナス
    /// </summary>
    public int AppliIncentiveBonus { get; set; }

    /// <summary>
    /// インセンティブバナー画像ファイル名
    /// </summary>
    public string IncentiveBannerImageFileName { get; set; }

    /// <summary>
    /// ストア遷移用URL
    /// </summary>
    public string LeadUrl { get; set; }

    /// <summary>
    /// インセンティブキャンペーンID
    /// </summary>
    public int MIncentiveCampaignId { get; set; }

    /// <summary>
    /// アプリ起動URLスキーム
    /// </summary>
    public string UrlScheme { get; set; }
}
