/// <summary>
/// Plain data. The job code and birthday stay strings exactly as set, and nothing here parses them.
/// </summary>
public class JudgeCommentSendedDto
{
    /// <summary>
    /// ジャッジ分析プランコード
    /// </summary>
    public string JudgePlanId { get; set; }

    /// <summary>
    /// コメント Good1、Bad2
    /// </summary>
    public int JudgeCommentType { get; set; }

    /// <summary>
    /// 本文
    /// </summary>
    public string JudgeCommentSentence { get; set; }

    /// <summary>
    /// ジャッジ投稿者職業コード
    /// </summary>
    public string JudgeUserSendedDefineJob { get; set; }

    /// <summary>
    /// 誕生日
    /// </summary>
    public string JudgeUserSendedDefineBirthday { get; set; }
}
