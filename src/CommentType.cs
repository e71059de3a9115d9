/// <summary>
/// Good is 1 and Bad is 2, so the default zero names nothing.
/// </summary>
public enum CommentType
{
    Good = 1,
    Bad = 2
}
