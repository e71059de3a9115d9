/// <summary>
/// Holds a plan name as a string and four comment entries, A to D, all settable.
/// </summary>
public class JudgeCommentListTabDto
{
    public string          Plan          { set; get; }
    public CommentInfoDto  CommentInfoA  { set; get; }
    public CommentInfoDto  CommentInfoB  { set; get; }
    public CommentInfoDto  CommentInfoC  { set; get; }
    public CommentInfoDto  CommentInfoD  { set; get; }
}
