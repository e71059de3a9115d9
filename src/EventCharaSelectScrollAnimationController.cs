/// <summary>
/// The event character selection with the icons in a scroll view.
/// </summary>
public class EventCharaSelectScrollAnimationController : CharaSelectScrollAnimationController
{
}
