using LANNEZO.Core;

/// <summary>
/// 心当たりの結末説明のアトラス
/// </summary>
public static class StoryMapDoubtEndExplainAtlas
{
    /// <summary>
    /// 画像リソースアトラス
    /// </summary>
    public static readonly IVFResourceAtlas ResourceAtlas = new VFAtlas("EndExplainAtlas", ResourceDirectory.EndExplainAtlas);

    /// <summary>
    /// 背景のマスク
    /// </summary>
    public static readonly IVFSprite Mask = ResourceAtlas.GetSprite("bg_common_mask_slice");

    /// <summary>
    /// 背景
    /// </summary>
    public static readonly IVFSprite Background = ResourceAtlas.GetSprite("object_storymap_explain_end_popup");

    /// <summary>
    /// ×ボタン
    /// </summary>
    public static readonly IVFSprite CloseButton = ResourceAtlas.GetSprite("button_popup_close");
}
