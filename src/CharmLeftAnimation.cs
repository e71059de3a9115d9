using LANNEZO.Core;

/// <summary>
/// Points the animation base at the CharmLeftAnimation clip in the animation directory.
/// </summary>
public class CharmLeftAnimation : VFAnimation
{
    public CharmLeftAnimation() : base("CharmLeftAnimation.anim") { }
}
