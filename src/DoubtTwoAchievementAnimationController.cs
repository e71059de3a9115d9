/// <summary>
/// The achievement screen of the second part.
/// </summary>
public class DoubtTwoAchievementAnimationController : AchievementAnimationController
{
}
