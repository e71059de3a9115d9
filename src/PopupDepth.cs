/// <summary>
/// Depth values 0 to 10 for popup parts, with Mask first at zero.
/// </summary>
public enum PopupDepth
{
    Mask = 0,
    Background = 1,
    Title = 2,
    Label = 3,
    OKButton = 4,
    NGButton = 5,
    OtherButton = 6,
    ButtonLabel = 7,
    CloseButton = 8,
    CautionIcon = 9,
    Charm = 10
}
