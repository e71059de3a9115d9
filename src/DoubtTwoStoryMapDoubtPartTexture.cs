/*
 * Static catalogue of downloadable textures for the second story map. Each read-only field wraps
 * one file name in a DlTexture, created once when the class is initialised and shared by every
 * caller.
 */
using LANNEZO.Core;

public static class DoubtTwoStoryMapDoubtPartTexture
{
    public static readonly IVFTexture ChessShadow = new DlTexture("d2_object_storymap_chess_shadow.png");

    public static readonly IVFTexture DarkMask = new DlTexture("d2_object_storymap_dark.png");

    public static readonly IVFTexture Goal = new DlTexture("d2_object_storymap_goal.png");

    public static readonly IVFTexture GoToDoubtOne = new DlTexture("d2_button_storymap_back_doubt_one.png");

    public static readonly IVFTexture TopBlur = new DlTexture("d2_object_storymap_blur.png");

    public static readonly IVFTexture InvalidEndExplanation = new DlTexture("d2_button_storymap_explain_end_off.png");

    public static readonly IVFTexture FreeIcon = new DlTexture("d2_object_storymap_free_icon.png");

    /// <summary>
    /// On and off textures for the doubt and event tabs: the scene shows On for the selected tab
    /// and the clickable Off image for the other.
    /// </summary>
    public static readonly IVFTexture TabDoubtOn = new DlTexture("d2_button_storymap_tab_doubt_on.png");

    public static readonly IVFTexture TabDoubtOff = new DlTexture("d2_button_storymap_tab_doubt_off.png");

    public static readonly IVFTexture TabEventOn = new DlTexture("d2_button_storymap_tab_event_on.png");

    public static readonly IVFTexture TabEventOff = new DlTexture("d2_button_storymap_tab_event_off.png");

    public static readonly IVFTexture ExplainEnd = new DlTexture("d2_object_storymap_popup_explain_end.png");

    public static readonly IVFTexture BgEndSet = new DlTexture("d2_object_storymap_endpurchase_endset.png");

    public static readonly IVFTexture EndNewIcon = new DlTexture("d2_object_storymap_new_icon.png");

    /// <summary>
    /// Badge the scene adds to an unselected tab when the common data reports new information for
    /// it.
    /// </summary>
    public static readonly IVFTexture TabNewIcon = new DlTexture("d2_object_storymap_tab_new_icon.png");

    public static readonly IVFTexture DamemberEndButtonOn = new DlTexture("d2_button_storymap_end_damember_on.png");

    public static readonly IVFTexture DamemberEndButtonOff = new DlTexture("d2_button_storymap_end_damember_off.png");
    
    public static readonly IVFTexture PlayStatusBase = new DlTexture("d2_object_storymap_playstatus_base.png");
}
