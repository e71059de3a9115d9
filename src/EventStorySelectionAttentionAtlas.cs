/*
 * Declares static handles for the images used by the event story selection confirmation popups:
 * three sprites looked up by name in one atlas, and seven downloadable textures for the popup
 * backgrounds, each referenced by its file name.
 */
using LANNEZO.Core;

/// <summary>
/// イベントストーリー選択の確認ポップアップ用のアトラス
/// </summary>
public class EventStorySelectionAttentionAtlas
{
    /// <summary>
    /// The atlas is built from its name and the ResourceDirectory entry of the same name. The
    /// sprite fields below call GetSprite on it during static initialization, which works because
    /// C# runs static field initializers in textual order, so this field must stay above them.
    /// </summary>
    public static readonly IVFResourceAtlas ResourceAtlas = new VFAtlas(
        "StoryMapDoubtAttentionAtlas",
        ResourceDirectory.StoryMapDoubtAttentionAtlas
    );

    /// <summary> OKボタン(ポップアップ用) </summary>
    public static readonly IVFSprite ButtonOK =
        ResourceAtlas.GetSprite("button_popup_ok");

    /// <summary> NGボタン(ポップアップ用) </summary>
    public static readonly IVFSprite ButtonNG =
        ResourceAtlas.GetSprite("button_popup_no");

    /// <summary> チャームの切り抜き画像</summary>
    public static readonly IVFSprite Charm =
        ResourceAtlas.GetSprite("object_popup_charm_knight_right");

    /// <summary> 通常リプレイ用のポップアップ背景(アトラス画像ではない) </summary>
    public static readonly IVFTexture ReplayConfirm =
        new DlTexture("bg_event_story_selection_replay_confirm.png");

    /// <summary> 続編リプレイ用のポップアップ背景(アトラス画像ではない) </summary>
    public static readonly IVFTexture SequelReplayConfirm =
        new DlTexture("bg_sequel_event_story_selection_replay_confirm.png");

    /// <summary> 導入パート開始ポップアップ背景(アトラス画像ではない) </summary>
    public static readonly IVFTexture PrologueStart =
        new DlTexture("bg_event_story_selection_start_confirm.png");

    /// <summary> キャラ選択確認ポップアップ背景(アトラス画像ではない) </summary>
    public static readonly IVFTexture CharaSelectConfirm =
        new DlTexture("bg_event_story_selection_chara_select_confirm.png");

    /// <summary> キャラ選択リプレイポップアップ背景(アトラス画像ではない) </summary>
    public static readonly IVFTexture ReplayCharaSelectConfirm =
        new DlTexture("bg_event_story_selection_replay_chara_select_confirm.png");

    /// <summary> 続編用のキャラルート選択リプレイポップアップ背景(アトラス画像ではない) </summary>
    public static readonly IVFTexture ReplayConFirmPopupBackgroundSequel =
        new DlTexture("bg_sequel_event_chara_root_selection_replay_confirm.png");

    /// <summary> 通常用キャラルート選択リプレイポップアップ背景(アトラス画像ではない) </summary>
    public static readonly IVFTexture ReplayConFirmPopupBackground =
        new DlTexture("bg_event_chara_root_selection_replay_confirm.png");
}
