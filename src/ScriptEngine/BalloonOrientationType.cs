/*
 * Balloon orientations numbered 0 to 4, with NONE at zero and SELF last.
 */
namespace ScriptEngine
{
    public enum BalloonOrientationType
    {
        NONE = 0,
        LEFT = 1,
        CENTER = 2,
        RIGHT = 3,
        SELF = 4
    }
}
