/// <summary>
/// The appeal time result of the third part.
/// </summary>
public class DoubtThreeAppealTimeResultAnimationController : AppealTimeResultAnimationController
{
}
