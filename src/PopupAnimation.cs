using LANNEZO.Core;

/// <summary>
/// Points the animation base at the PopupAnimation clip in the animation directory.
/// </summary>
public class PopupAnimation : VFAnimation
{
    public PopupAnimation() : base("PopupAnimation.anim") { }
}
