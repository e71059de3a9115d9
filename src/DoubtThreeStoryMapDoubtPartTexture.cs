/*
 * Static texture handles for the story-map screen: goal marker, top blur, end-explanation button
 * and popup, free and new icons, the doubt and event tabs in on and off states, the end-set
 * background, the end buttons, the play-status base and the gate and door effects. Each is a
 * static readonly DlTexture created from its file name when the class is initialized, so every
 * reader shares one instance per image.
 */
using LANNEZO.Core;

public static class DoubtThreeStoryMapDoubtPartTexture
{
    public static readonly IVFTexture Goal = new DlTexture("d3_object_storymap_goal.png");
    public static readonly IVFTexture TopBlur = new DlTexture("d3_object_storymap_blur.png");
    public static readonly IVFTexture InvalidEndExplanation = new DlTexture("d3_button_storymap_explain_end_off.png");
    public static readonly IVFTexture FreeIcon = new DlTexture("d3_object_storymap_free_icon.png");

    /// <summary>
    /// The scene gives the selected tab its On texture and the other tab its Off texture; only the
    /// Off one gets a click handler.
    /// </summary>
    public static readonly IVFTexture TabDoubtOn = new DlTexture("d3_button_storymap_tab_doubt_on.png");
    public static readonly IVFTexture TabDoubtOff = new DlTexture("d3_button_storymap_tab_doubt_off.png");
    public static readonly IVFTexture TabEventOn = new DlTexture("d3_button_storymap_tab_event_on.png");
    public static readonly IVFTexture TabEventOff = new DlTexture("d3_button_storymap_tab_event_off.png");

    public static readonly IVFTexture ExplainEnd = new DlTexture("d3_object_storymap_popup_explain_end.png");
    public static readonly IVFTexture BgEndSet = new DlTexture("d3_object_storymap_endpurchase_endset.png");
    public static readonly IVFTexture EndNewIcon = new DlTexture("d3_object_storymap_new_icon.png");

    public static readonly IVFTexture DamemberEndButtonOn = new DlTexture("d3_button_storymap_end_damember_on.png");
    public static readonly IVFTexture DamemberEndButtonOff = new DlTexture("d3_button_storymap_end_damember_off.png");

    public static readonly IVFTexture PlayStatusBase = new DlTexture("d3_object_storymap_playstatus_base.png");
    public static readonly IVFTexture D3StorymapEffectGate = new DlTexture("d3_object_storymap_effect_gate.png");
    public static readonly IVFTexture D3StorymapEffectDoor2 = new DlTexture("d3_object_storymap_effect_door2.png");
    public static readonly IVFTexture D3StorymapEffectDoor3 = new DlTexture("d3_object_storymap_effect_door3.png");
}
