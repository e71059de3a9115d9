/// <summary>
/// Shows the reward of a missed forecast, then brings the OK button in.
/// </summary>
public class JudgeResultRankMissAnimationController : JudgeResultRankSuccessAnimationController
{
}
