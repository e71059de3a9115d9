using System.Collections.Generic;
using LANNEZO.Core;

/// <summary>
/// 男図鑑ランキングデータ
/// </summary>
public class OtokoZukanRankingDto
{
    /// <summary>
    /// ランキング更新日時の表示文言
    /// </summary>
    public IVFMessage UpdateDate { get; set; }

    /// <summary>
    /// 境目リスト
    /// </summary>
    public IList<OtokoZukanRankingBorderDto> BorderList { get; set; }

    /// <summary>
    /// ユーザーのランキングリスト
    /// </summary>
    public IList<OtokoZukanRankingUserDto> UserRankList { get; set; }

    /// <summary>
    /// 表示する境目ID
    /// </summary>
    public int DisplayBorderId { get; set; }
}
