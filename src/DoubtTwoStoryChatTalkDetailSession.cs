
/// <summary>
/// Carries the talk chosen for the detail screen; nothing else is stored here.
/// </summary>
public class DoubtTwoStoryChatTalkDetailSession
{
    public DoubtTwoStoryChatTalkDto Talk { get; set; }
}
