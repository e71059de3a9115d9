using LANNEZO.Core;

/// <summary>
/// Points the animation base at the CharmRightAnimation clip in the animation directory.
/// </summary>
public class CharmRightAnimation : VFAnimation
{
    public CharmRightAnimation() : base("CharmRightAnimation.anim") { }
}
