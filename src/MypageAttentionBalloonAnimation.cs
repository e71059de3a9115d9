using LANNEZO.Core;

/// <summary>
/// Points the animation base at the MypageAttentionBalloonAnimation clip in the animation directory.
/// </summary>
public class MypageAttentionBalloonAnimation : VFAnimation
{
    public MypageAttentionBalloonAnimation() : base("MypageAttentionBalloonAnimation.anim") { }
}
