/*
 * Three playback directions whose values are the signs -1, 0 and +1.
 */
namespace AnimationOrTween
{
    public enum Direction
    {
        Reverse = -1,
        Toggle = 0,
        Forward = 1
    }
}
