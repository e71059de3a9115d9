/// <summary>
/// The event achievement screen, which plays only the result part.
/// </summary>
public class EventAchievementAnimationController : AchievementAnimationController
{
}
