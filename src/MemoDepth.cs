/// <summary>
/// Depth slots 0 to 6 for memo elements, with Background lowest at zero.
/// </summary>
public enum MemoDepth
{
    Background = 0,
    MemoText = 1,
    Head = 2,
    HeadName = 3,
    ItemCount = 4,
    BackToStory = 5,
    Label = 6
}
