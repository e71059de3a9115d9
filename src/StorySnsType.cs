/// <summary>
/// Four SNS kinds numbered 0 to 3, with Timeline as the zero default.
/// </summary>
public enum StorySnsType
{
    Timeline = 0,
    Comment = 1,
    TimelineLink = 2,
    Profile = 3
}
