/// <summary>
/// Three campaign labels numbered 1 to 3, leaving zero without a name.
/// </summary>
public enum IncentiveCampaignType
{
    Bargain = 1,
    Recommend = 2,
    Popular = 3
}
