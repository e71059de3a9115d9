/// <summary>
/// Carries the player's miss count and the limit it is judged against.
/// </summary>
public class EventResultJudgeDto
{
    public int UserMissCount { get; set; }
    public int ClearCondition { get; set; }
}
