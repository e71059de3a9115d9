/// <summary>
/// Two chapter type ids valued 17 and 18, so the default zero matches no member.
/// </summary>
public enum ChapterTypeId
{
    GoodEnd = 17,
    HappyEnd = 18
}
