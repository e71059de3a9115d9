using LANNEZO.Core;

/// <summary>
/// Points the animation base at the EventRankingBalloonEffectAnimation clip in the animation directory.
/// </summary>
public class EventRankingBalloonEffectAnimation : VFAnimation
{
    public EventRankingBalloonEffectAnimation() : base("EventRankingBalloonEffectAnimation.anim") { }
}
