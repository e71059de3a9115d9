/// <summary>
/// Seven comment placements numbered 1 to 7, not listed in screen order.
/// </summary>
public enum JudgeCommentPosition
{
    UpLeft = 1,
    CenterLeft = 2,
    CenterRight = 3,
    BottomLeft = 4,
    BottomeRight = 5,
    CenterCenter = 6,
    BottomCenter = 7
}
