/// <summary>
/// Pairs a plan with its updated and original comment information.
/// </summary>
public class JudgeCommentConfirmDto
{
	public PlanType Plan { get; set; }

	public CommentInfoDto UpdatePlanInfo { get; set; }

	public CommentInfoDto OriginalPlanInfo { get; set; }
}
