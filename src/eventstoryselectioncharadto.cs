using System.Collections.Generic;

///
/// キャラ選択画面 DTO.
///
public class EventStorySelectionCharaDto
{
    /// <summary>
    /// コンストラクタ.
    /// </summary>
    public EventStorySelectionCharaDto()
    {
    }

    /// <summary>
    /// 詳細ボタン画像.
    /// </summary>
    public LANNEZO.Core.IVFTexture DetailButtonFile { get; set; }

    /// <summary>
    /// 詳細ボタン背景画像.
    /// </summary>
    public LANNEZO.Core.IVFTexture DetailButtonBackgroundFile { get; set; }

    /// <summary>
    /// OKボタン画像.
    /// </summary>
    public LANNEZO.Core.IVFTexture OkButtonFile { get; set; }

    /// <summary>
    /// 背景画像.
    /// </summary>
    public LANNEZO.Core.IVFTexture BackgroundFile { get; set; }

    /// <summary>
    /// 選択中の枠画像.
    /// </summary>
    public LANNEZO.Core.IVFTexture SelectedFrameFile { get; set; }

    /// <summary>
    /// カミングスーンアイコン画像.
    /// </summary>
    public LANNEZO.Core.IVFTexture ComingSoonIconFile { get; set; }

    /// <summary>
    /// ヘッダーテキスト.
    /// </summary>
    public string HeaderText { get; set; }

    /// <summary>
    /// クリアアイコン画像.
    /// </summary>
    public LANNEZO.Core.IVFTexture ClearedIconFile { get; set; }

    /// <summary>
    /// キャラ選択肢 DTO リスト.
    /// </summary>
    public IList<StorySelectionCharaChoiceDto> SelectionCharaChoiceDtoList { get; set; }
}
