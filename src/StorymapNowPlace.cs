/// <summary>
/// チャプターの可視状態を表す
/// </summary>
public enum StorymapNowPlace
{
    /// <summary>
    /// StoryMap全体が見える
    /// </summary>
    Top,
    /// <summary>
    /// overview画面が見える
    /// </summary>
    Summary,
    /// <summary>
    /// ラウンド画面が見える
    /// </summary>
    Chapter
}
