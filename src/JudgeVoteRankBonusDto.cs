/// <summary>
/// Plain data holder for one approach's rank bonus: names, vote count, condition and bonus texts,
/// an icon texture and a rarity.
/// </summary>
public class JudgeVoteRankBonusDto
{
    public string ApproachName { get; set; }

    public string ApproachKeyName { get; set; }

    public int VoteCount { get; set; }

    public string GetConditionComment { get; set; }

    public string BonusFileComment { get; set; }

    public LANNEZO.Core.IVFTexture RankBonusIcon { get; set; }

    public int Rarity { get; set; }
}
