
/// <summary>
/// VoteRankingシーンの画面遷移の引数
/// </summary>
public class VoteRankingSession
{
    /// <summary>
    /// Plain settable values with no checks; they default to 0, 0 and false.
    /// </summary>
    public int BorderId { get; set; }
    public int TabType { get; set; }
    public bool IsHideDoutyna { get; set; }

    public VoteRankingSession()
    {
    }
}
