/*
 * Disable rule whose values match Direction: -1 reverse, 0 none, 1 forward.
 */
namespace AnimationOrTween
{
    public enum DisableCondition
    {
        DisableAfterReverse = -1,
        DoNotDisable = 0,
        DisableAfterForward = 1
    }
}
