/// <summary>
/// Three comment sizes, Small to Large, valued 1 to 3.
/// </summary>
public enum JudgeCommentLargeType
{
    Small = 1,
    Middle = 2,
    Large = 3
}
