/// <summary>
/// The appeal time question of the third part.
/// </summary>
public class DoubtThreeAppealTimeSelectAnimationController : AppealTimeSelectAnimationController
{
}
