/// <summary>
/// The event character selection, whose icon row sits higher.
/// </summary>
public class EventCharaSelectAnimationController : CharaSelectAnimationController
{
    protected override float IconY
    {
        get { return 150f; }
    }
}
