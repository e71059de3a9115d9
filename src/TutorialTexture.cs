/// <summary>
/// Holds the textures used by tutorial screens as shared static read-only fields, each created once
/// when the class is first used and then reused by every caller. Most fields are VFTexture
/// instances that pair a file name with the ResourceDirectory.TutorialTexture directory. The
/// StoryMap doubt-part and end-persuasion entries are DlTexture instances built from a file name
/// alone. The class has no methods or mutable state, so callers only read these fields.
/// </summary>
public static class TutorialTexture
{
    //! チュートリアル他

    public static readonly LANNEZO.Core.IVFTexture ArrowDown = new LANNEZO.Core.VFTexture(
        "object_tutorial_arrow_down.png",
        ResourceDirectory.TutorialTexture);

    /// <summary>
    /// The six arrow fields differ only in file name; each names one pointing direction, and all of
    /// them read from the same tutorial directory.
    /// </summary>
    public static readonly LANNEZO.Core.IVFTexture ArrowLowerRight = new LANNEZO.Core.VFTexture(
        "object_tutorial_arrow_lower_right.png",
        ResourceDirectory.TutorialTexture);

    public static readonly LANNEZO.Core.IVFTexture ArrowRight = new LANNEZO.Core.VFTexture(
        "object_tutorial_arrow_right.png",
        ResourceDirectory.TutorialTexture);

    public static readonly LANNEZO.Core.IVFTexture ArrowUp = new LANNEZO.Core.VFTexture(
        "object_tutorial_arrow_up.png",
        ResourceDirectory.TutorialTexture);

    public static readonly LANNEZO.Core.IVFTexture ArrowUpperLeft = new LANNEZO.Core.VFTexture(
        "object_tutorial_arrow_upper_left.png",
        ResourceDirectory.TutorialTexture);

    public static readonly LANNEZO.Core.IVFTexture ArrowUpperRight = new LANNEZO.Core.VFTexture(
        "object_tutorial_arrow_upper_right.png",
        ResourceDirectory.TutorialTexture);

    public static readonly LANNEZO.Core.IVFTexture MaskBlack = new LANNEZO.Core.VFTexture(
        "bg_tutorial_mask_slice.png",
        ResourceDirectory.TutorialTexture);

    public static readonly LANNEZO.Core.IVFTexture EvidenceBarHilite = new LANNEZO.Core.VFTexture(
        "object_tutorial_evidencebar_hilite.png",
        ResourceDirectory.TutorialTexture);

    //! Story 選択チュートリアル用 ---

    public static readonly LANNEZO.Core.IVFTexture StorySelectionCheckHilite = new LANNEZO.Core.VFTexture(
        "object_tutorial_selection_check.png",
        ResourceDirectory.TutorialTexture);

    /// <summary>
    /// The field name and the file name differ here: StorySelectionMiniPopup loads the doubt-choice
    /// base image, so search by file name when tracing where the asset is used.
    /// </summary>
    public static readonly LANNEZO.Core.IVFTexture StorySelectionMiniPopup = new LANNEZO.Core.VFTexture(
        "object_tutorial_doubt_choice_base.png",
        ResourceDirectory.TutorialTexture);

    //! StoryScroll チュートリアル用 ---
    public static readonly LANNEZO.Core.IVFTexture StoryDrumScrollMiniPopup = new LANNEZO.Core.VFTexture(
        "object_tutorial_drum_scroll.png",
        ResourceDirectory.TutorialTexture);
        
    //! StoryMap 愛パートチュートリアル用 ---
    public static readonly LANNEZO.Core.IVFTexture StoryMapLoveMiniPopup1 = new LANNEZO.Core.VFTexture(
        "object_tutorial_love_part_free.png",
        ResourceDirectory.TutorialTexture);

    /// <summary>
    /// The two love-part mini popups are separate images, numbered 1 and 2 by field order rather
    /// than by any index the class computes.
    /// </summary>
    public static readonly LANNEZO.Core.IVFTexture StoryMapLoveMiniPopup2 = new LANNEZO.Core.VFTexture(
        "object_tutorial_love_part_continue.png",
        ResourceDirectory.TutorialTexture);

    public static readonly LANNEZO.Core.IVFTexture StoryMapLoveButtonHilire = new LANNEZO.Core.VFTexture(
        "object_tutorial_button_hilite_lovepart.png",
        ResourceDirectory.TutorialTexture);

    //! StoryMap 疑惑とパートチュートリアル用　ここから

    public static readonly LANNEZO.Core.IVFTexture StoryMapDoubtGuide =
        new DlTexture("object_tutorial_guide_storymap_doubt.png");

    /// <summary>
    /// Like StoryMapDoubtGuide above, this DlTexture takes only a file name and no
    /// ResourceDirectory, so where the file is loaded from is decided inside DlTexture.
    /// </summary>
    public static readonly LANNEZO.Core.IVFTexture StoryMapDoubtEndReadButtonMask =
        new DlTexture("object_tutorial_button_mask_storymap.png");

    //! StoryMap 疑惑とパートチュートリアル用　ここまで


    //! エンド説得チュートリアル ここから

    public static readonly LANNEZO.Core.IVFTexture EndExplainMask =
        new DlTexture("object_end_explain_tutorial_mask.png");

    public static readonly LANNEZO.Core.IVFTexture EndExplainHilite =
        new DlTexture("object_end_explain_tutorial_effect.png");

    //! エンド説得チュートリアル ここまで

    //! チュートリアル他おわり
}
