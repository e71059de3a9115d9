/// <summary>
/// The slide of the third part's my page, which moves only the base panel.
/// </summary>
public class DoubtThreeMypageAnimationController : MypageAnimationController
{
}
