/*
 * Exposes sprites from the release-hurdle popup atlas, used for story navigation buttons and their
 * background. Each sprite is looked up once, when the class is first initialized.
 */
using LANNEZO.Core;

public class DoubtPartEndInfoAtlas
{
    /// <summary>
    /// Static fields initialize in textual order, so this atlas must stay declared above the
    /// sprites that call GetSprite on it.
    /// </summary>
    private static IVFResourceAtlas ResourceAtlas = new VFAtlas("ReleaseHurdlePopup", ResourceDirectory.ChapterStartPopupAtlas);

    //戻るストーリーチャプター選択ボタン
    public static readonly IVFSprite BackToStoryButton = ResourceAtlas.GetSprite("button_releasehurdle_back_story.png");

    //ストーリチャプター選択ボタン
    public static readonly IVFSprite StartStoryButton = ResourceAtlas.GetSprite("button_releasehurdle_start_story.png");

    //ストーリーマップに戻るボタン
    public static readonly IVFSprite BackToStoryMapButton = ResourceAtlas.GetSprite("button_releasehurdle_back_storymap.png");

    //文字の背景
    public static readonly IVFSprite ButtonBackground = ResourceAtlas.GetSprite("object_releasehurdle_button_base_slice.png");
}
