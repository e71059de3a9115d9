/// <summary>
/// Four search effect kinds numbered 1 to 4, so zero has no member.
/// </summary>
public enum SearchEffectType
{
    Notice = 1,
    Feeling = 2,
    GetEvidence = 3,
    Comment = 4
}
