/// <summary>
/// Two trigger kinds: Scroll as the zero default and Tap as one.
/// </summary>
public enum StorySnsTriggerType
{
    Scroll = 0,
    Tap = 1
}
