namespace LANNEZO.Core
{
    /// <summary>
    /// The direction of a flick; Center when it stays within the threshold.
    /// </summary>
    public enum VFFlickDirection
    {
        Center,
        Top,
        TopRight,
        Right,
        BottomRight,
        Bottom,
        BottomLeft,
        Left,
        TopLeft
    }
}
