using LANNEZO.Core;

/// <summary>
/// 男図鑑ランキングの境目
/// </summary>
public class OtokoZukanRankingBorderDto
{
    /// <summary>
    /// 境目ID（ランキング対象範囲タイプ）
    /// </summary>
    public int BorderId { get; set; }

    /// <summary>
    /// 説明表示文言
    /// </summary>
    public IVFMessage BorderBody { get; set; }

    /// <summary>
    /// 表示順
    /// </summary>
    public int SortNumber { get; set; }

    /// <summary>
    /// スクロールビュー位置
    /// </summary>
    public OtokoZukanScene.BorderPositionType ScrollPosition { get; set; }

    /// <summary>
    /// 選択可能であるならtrue
    /// </summary>
    public bool IsSelectable { get; set; }
}
