using LANNEZO.Core;

/// <summary>
/// Points the animation base at the PopupRotateAnimation clip in the animation directory.
/// </summary>
public class PopupRotateAnimation : VFAnimation
{
    public PopupRotateAnimation() : base("PopupRotateAnimation.anim") { }
}
