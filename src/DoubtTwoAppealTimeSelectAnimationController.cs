/// <summary>
/// The appeal time question of the second part.
/// </summary>
public class DoubtTwoAppealTimeSelectAnimationController : AppealTimeSelectAnimationController
{
}
