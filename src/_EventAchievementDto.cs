/*
 * Carries one event achievement's rank, its textures, an integer point value and a map of per-rank
 * integer thresholds as settable properties.
 */
using System.Collections.Generic;
using LANNEZO.Core;

public class EventAchievementDto
{
    public AchievementRank Rank { get; set; }
    public IVFTexture RankImage { get; set; }
    public IVFTexture Decoration { get; set; }
    public int OtokoFilePoint { get; set; }
    public IVFTexture EndDetail { get; set; }
    public IDictionary<AchievementRank, int> RankHurdle { get; set; }
}
