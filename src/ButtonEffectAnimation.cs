using LANNEZO.Core;

/// <summary>
/// Points the animation base at the ButtonEffectAnimation clip in the animation directory.
/// </summary>
public class ButtonEffectAnimation : VFAnimation
{
    public ButtonEffectAnimation() : base("ButtonEffectAnimation.anim") { }
}
