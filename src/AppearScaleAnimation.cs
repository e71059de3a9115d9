using LANNEZO.Core;

/// <summary>
/// Points the animation base at the AppearScaleAnimation clip in the animation directory.
/// </summary>
public class AppearScaleAnimation : VFAnimation
{
    public AppearScaleAnimation() : base("AppearScaleAnimation.anim") { }
}
