/*
 * Holds the downloadable texture for the shortage popup's incentive link button.
 */
using LANNEZO.Core;

public class StoryPopupTexture
{
    
    /// <summary>
    /// インセンティブへのリンク
    /// </summary>
    public static readonly IVFTexture LinkToIncentive = new DlTexture(
        name: "button_popup_ticket_shortage_link_incentive.png");
}
