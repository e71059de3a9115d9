/*
 * Scene whose Init only calls StoryPopupBuildHelper.CreateAskUsingTicketPopup.
 */
using LANNEZO.Core;

/// <summary>
/// AskUsingTicket Scene
/// </summary>
public class AskUsingTicketScene : AbstractVFScene
{
    public override void Init()
    {
        StoryPopupBuildHelper.CreateAskUsingTicketPopup();
    }
}
