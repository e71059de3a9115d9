
/// <summary>
/// Holds one DoubtThreeStoryChatTalkDto in a settable Talk property.
/// </summary>
public class DoubtThreeStoryChatTalkDetailSession
{
    public DoubtThreeStoryChatTalkDto Talk { get; set; }
}
