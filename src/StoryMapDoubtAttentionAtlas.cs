/*
 * Loads one sprite atlas and exposes its sprites as static fields for the doubt confirmation
 * popups: three initialization backgrounds, a start background, OK and NO buttons, and a character
 * sprite.
 */
using LANNEZO.Core;

public static class StoryMapDoubtAttentionAtlas
{
    /// <summary>
    /// Static initializers run in textual order, so this field must stay above the GetSprite fields
    /// that read it.
    /// </summary>
    public static readonly IVFResourceAtlas ResourceAtlas = new VFAtlas("StoryMapDoubtAttentionAtlas", ResourceDirectory.StoryMapDoubtAttentionAtlas);

    public static readonly IVFSprite BgInit = ResourceAtlas.GetSprite("bg_storymap_popup_initialize_confirm");

    public static readonly IVFSprite BgInitSequel = ResourceAtlas.GetSprite("bg_storymap_popup_initialize_confirm_sequel");

    public static readonly IVFSprite BgInitSequelNotEntry = ResourceAtlas.GetSprite("bg_storymap_popup_initialize_confirm_sequel_not_entry");

    public static readonly IVFSprite BgStart = ResourceAtlas.GetSprite("bg_storymap_popup_start_confirm");

    public static readonly IVFSprite ButtonOK = ResourceAtlas.GetSprite("button_popup_ok");

    public static readonly IVFSprite ButtonNG = ResourceAtlas.GetSprite("button_popup_no");

    public static readonly IVFSprite Charm = ResourceAtlas.GetSprite("object_popup_charm_knight_right");
}
