using LANNEZO.Core;

/// <summary>
/// Points the animation base at the OtokoZukanArrowAnimation clip in the animation directory.
/// </summary>
public class OtokoZukanArrowAnimation : VFAnimation
{
    public OtokoZukanArrowAnimation() : base("OtokoZukanArrowAnimation.anim") { }
}
