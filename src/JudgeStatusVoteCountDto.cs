/// <summary>
/// Holds the total and four per-option vote counts that the status popup displays.
/// </summary>
public class JudgeStatusVoteCountDto
{
    public int VoteCountAmount { get; set; }
    public int VoteCountA { get; set; }
    public int VoteCountB { get; set; }
    public int VoteCountC { get; set; }
    public int VoteCountD { get; set; }
}
