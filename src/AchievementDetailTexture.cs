/*
 * Holds one static texture for each achievement rank (S, A, B and C), each a DlTexture built from
 * a fixed PNG file name, so callers pick the image by rank without repeating file names.
 */
using LANNEZO.Core;

public static class AchievementDetailTexture
{
    /// <summary>
    /// Sランク画像
    /// </summary>
    public static readonly IVFTexture SRank = new DlTexture("bg_storymap_achievement_rank_s.png");

    /// <summary>
    /// Aランク画像
    /// </summary>
    public static readonly IVFTexture ARank = new DlTexture("bg_storymap_achievement_rank_a.png");
    
    /// <summary>
    /// Bランク画像
    /// </summary>
    public static readonly IVFTexture BRank = new DlTexture("bg_storymap_achievement_rank_b.png");

    /// <summary>
    /// Cランク画像
    /// </summary>
    public static readonly IVFTexture CRank = new DlTexture("bg_storymap_achievement_rank_c.png");
}
