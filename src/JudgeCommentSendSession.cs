using System;

/// <summary>
/// Holds the profile and comment values that the judge comment popups pass between them.
/// </summary>
public class JudgeCommentSendSession
{
    /// <summary>
    /// 職業
    /// </summary>
    public JobListDto Job { get; set; }

    /// <summary>
    /// 職業の詳細
    /// </summary>
    public string JobDetail { get; set; }

    /// <summary>
    /// 誕生日
    /// </summary>
    public string BirthDate { get; set; }

    /// <summary>
    /// コメント内容
    /// </summary>
    public CommentInfoDto Comment { get; set; }

    /// <summary>
    /// コメント公開日
    /// </summary>
    public DateTime JudgeCommentStoryOpenDate { get; set; }
}
