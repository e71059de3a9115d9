/*
 * Carries one achievement result as settable properties with no logic: rank and score parts,
 * textures and text for display, the ending list, and rank thresholds.
 */
using LANNEZO.Core;
using System.Collections.Generic;

public class AchievementDto
{
    public AchievementDto() { }

    public AchievementRank Rank { get; set; }
    public int DoubtPartScore { get; set; }
    public int EarlyClearBonus { get; set; }
    public int InsentiveBonus { get; set; }
    public int TotalMilume { get; set; }
    public int Mistake { get; set; }
    public IVFTexture RankImage { get; set; }
    public IVFTexture Decoration { get; set; }
    public IVFTexture DoubtNumberImage { get; set; }
    public string DoubtNumberText { get; set; }
    public IVFTexture EndDetail { get; set; }

    public IList<EndDto> EndingList { get; set; }

    /// <summary>
    /// Eight thresholds, one per rank S, A, B and C for each of the Motedo and Milume measures;
    /// nothing here checks their order.
    /// </summary>
    public int SRankHurdleMotedo { get; set; }
    public int ARankHurdleMotedo { get; set; }
    public int BRankHurdleMotedo { get; set; }
    public int CRankHurdleMotedo { get; set; }
    public int SRankHurdleMilume { get; set; }
    public int ARankHurdleMilume { get; set; }
    public int BRankHurdleMilume { get; set; }
    public int CRankHurdleMilume { get; set; }
}
