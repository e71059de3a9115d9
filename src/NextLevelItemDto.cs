using LANNEZO.Core;

/// <summary>
/// 次の受け渡しアイテムデータ
/// </summary>
public class NextLevelItemDto
{
    /// <summary>
    /// 次の受け渡しアイテムの説明
    /// </summary>
    public IVFMessage Explanation { set; get; }

    /// <summary>
    /// 受け渡しアイテムの画像名
    /// </summary>
    public string ImageName;
}
