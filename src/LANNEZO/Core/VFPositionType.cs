namespace LANNEZO.Core
{
    /// <summary>
    /// The anchor that VFPosition places a point from.
    /// </summary>
    public enum VFPositionType
    {
        TopLeft,
        Top,
        TopRight,
        Left,
        Center,
        Right,
        BottomLeft,
        Bottom,
        BottomRight
    }
}
