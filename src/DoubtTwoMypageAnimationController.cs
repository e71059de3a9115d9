/// <summary>
/// The slide of the second part's my page.
/// </summary>
public class DoubtTwoMypageAnimationController : MypageAnimationController
{
}
