using LANNEZO.Core;

/// <summary>
/// 男図鑑ランキングのユーザー
/// </summary>
public class OtokoZukanRankingUserDto
{
    /// <summary>
    /// 順位
    /// </summary>
    public int Rank { get; set; }

    /// <summary>
    /// ユーザー名
    /// </summary>
    public IVFMessage UserName { get; set; }

    /// <summary>
    /// 男ファイルポイント
    /// </summary>
    public int FilePointAmount { get; set; }

    /// <summary>
    /// 自分のランキングかどうか
    /// </summary>
    public bool IsMyRank { get; set; }

    /// <summary>
    /// マイファイル画像
    /// </summary>
    public IVFTexture MyFile { get; set; }
}
